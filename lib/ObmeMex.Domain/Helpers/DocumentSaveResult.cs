using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using ObmeMex.Domain.Data;

namespace ObmeMex.Domain.Helpers
{
    /// <summary>
    /// Ответ сервера на отправленный документ.
    /// </summary>
    public class DocumentSaveResult
    {
        public DocumentSaveResult()
        {
            Validations = new List<Validation>();
            Params = new NameValueCollection();
        }

        /// <summary>Замечания сервера по документу.</summary>
        public IEnumerable<Validation> Validations { get; set; }

        /// <summary>Код документа в учётной системе.</summary>
        public string ExternalCode { get; set; }

        /// <summary>Дополнительные значения ответа (например, "number", "row_id:&lt;id&gt;").</summary>
        public NameValueCollection Params { get; set; }

        public bool ValidationHasErrors
        {
            get { return Validations != null && Validations.Any(v => v.Level == ValidationLevel.Error); }
        }
    }
}

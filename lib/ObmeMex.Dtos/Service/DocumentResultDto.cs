using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ObmeMex.Dtos.Service
{
    /// <summary>Ответ службы на документ: код документа в учётной системе, замечания, прочие значения.</summary>
    [DataContract(Namespace = DeviceServiceBinding.Namespace)]
    public class DocumentResultDto
    {
        [DataMember]
        public string ExternalCode { get; set; }

        [DataMember]
        public List<ValidationDto> Validations { get; set; }

        /// <summary>Например "number" (номер чека), "row_id:&lt;id строки&gt;" (код строки).</summary>
        [DataMember]
        public Dictionary<string, string> Params { get; set; }
    }

    /// <summary>Замечание по документу; Level - значение ObmeMex.Domain.Data.ValidationLevel (0 полезное, 1 предупреждение, 2 ошибка).</summary>
    [DataContract(Namespace = DeviceServiceBinding.Namespace)]
    public class ValidationDto
    {
        [DataMember]
        public string Text { get; set; }

        [DataMember]
        public string Note { get; set; }

        [DataMember]
        public int Level { get; set; }
    }
}

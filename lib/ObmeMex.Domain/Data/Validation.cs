/*
 * Holds one remark on a document: its text, a note and a severity. CreateError is a shortcut that
 * fills in the error level.
 */
namespace ObmeMex.Domain.Data
{
    /// <summary>
    /// Замечание (ошибка, предупреждение) по документу.
    /// </summary>
    public class Validation
    {
        public string Text { get; set; }

        public string Note { get; set; }

        public ValidationLevel Level { get; set; }

        public static Validation CreateError(string text, string note)
        {
            return new Validation { Text = text, Note = note, Level = ValidationLevel.Error };
        }
    }

    /// <summary>
    /// Уровень замечания.
    /// </summary>
    public enum ValidationLevel
    {
        Useful = 0,
        Warning = 1,
        /// <summary>
        /// Warn, HasError and ErrorPreventingApproval are aliases with the same numeric values as
        /// Warning and Error, so comparing against either name gives the same result.
        /// </summary>
        Warn = Warning,
        Error = 2,
        HasError = Error,
        ErrorPreventingApproval = Error
    }
}

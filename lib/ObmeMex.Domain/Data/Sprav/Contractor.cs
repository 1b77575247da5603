namespace ObmeMex.Domain.Data.Sprav
{
    /// <summary>
    /// Контрагент (поставщик, покупатель).
    /// </summary>
    public class Contractor
    {
        public Key Key { get; set; }

        public string Name { get; set; }

        public string Inn { get; set; }

        public string ExtCode { get; set; }

        /// <summary>Запрещено создавать приход от контрагента вручную на терминале.</summary>
        public bool DenyManualCreate_Type_1 { get; set; }
    }
}

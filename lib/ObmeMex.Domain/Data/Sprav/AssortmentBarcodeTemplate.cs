namespace ObmeMex.Domain.Data.Sprav
{
    /// <summary>
    /// Шаблон штрих-кода поставщика для товара (из справочника).
    /// Template: цифры совпадают буквально, W - цифры веса в граммах, Q - цифры количества штук,
    /// любой другой знак - любая цифра.
    /// </summary>
    public class AssortmentBarcodeTemplate
    {
        public long AssortmentId { get; set; }

        public string Template { get; set; }
    }
}

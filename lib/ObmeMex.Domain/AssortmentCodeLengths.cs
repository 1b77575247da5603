namespace ObmeMex.Domain
{
    /// <summary>
    /// Длина кода товара в весовом штрих-коде. Файлы называют длины по-разному; значения - число цифр.
    /// </summary>
    public enum AssortmentCodeLengths
    {
        FiveDigits = 5,
        FiveSymbolCodes = FiveDigits,
        l5 = FiveDigits,
        SixDigits = 6,
        SixSymbolCodes = SixDigits,
        l6 = SixDigits
    }
}

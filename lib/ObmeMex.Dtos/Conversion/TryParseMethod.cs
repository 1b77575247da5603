namespace ObmeMex.Dtos.Conversion
{
    /// <summary>
    /// Разбор строки в значение типа T.
    /// </summary>
    public delegate bool TryParseMethod<T>(string input, out T value);
}

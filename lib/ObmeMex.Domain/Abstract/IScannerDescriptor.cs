namespace ObmeMex.Domain.Abstract
{
    /// <summary>
    /// Описание драйвера сканера в сборке ScanDriver*.dll (класс с конструктором без параметров).
    /// TypeName - полное имя класса сканера (наследника ObmeMex.Domain.Scanner) в той же сборке.
    /// </summary>
    public interface IScannerDescriptor
    {
        string Name { get; }

        string Note { get; }

        string TypeName { get; }
    }
}

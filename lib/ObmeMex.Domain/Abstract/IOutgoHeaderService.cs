using ObmeMex.Domain.Data.Outgoes;

namespace ObmeMex.Domain.Abstract
{
    /// <summary>
    /// Текст заголовков расходных накладных для списков по включённым в настройках полям.
    /// </summary>
    public interface IOutgoHeaderService
    {
        /// <summary>Заголовок накладной одной строкой.</summary>
        string GetHeaderAsSingleString(Outgo outgo);

        /// <summary>Число выводимых полей (столбцов).</summary>
        int GetHeaderFieldCount();

        /// <summary>Текст поля с номером index (0 — первый столбец).</summary>
        string GetHeaderField(Outgo outgo, int index);

        /// <summary>Описание поля с номером index.</summary>
        OutgoHeaderField GetOutgoHeaderField(int index);
    }
}

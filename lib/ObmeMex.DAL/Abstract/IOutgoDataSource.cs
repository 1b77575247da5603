using System.Collections.Generic;
using ObmeMex.Domain.Data.Outgoes;

namespace ObmeMex.DAL.Abstract
{
    /// <summary>Расходные накладные подразделения (outgo.sqlite).</summary>
    public interface IOutgoDataSource : IDbFileDataSource
    {
        /// <summary>Заголовки всех накладных (без строк).</summary>
        IEnumerable<Outgo> GetOutgoes();

        /// <summary>Загружает строки накладной в outgo.OutgoItems.</summary>
        void LoadOutgo(Outgo outgo);

        /// <summary>Сохраняет новую накладную и даёт ей ключ.</summary>
        void CreateOutgo(Outgo outgo);

        void UpdateOutgo(Outgo outgo);

        /// <summary>Удаляет накладную со строками и штрих-кодами.</summary>
        void DeleteOutgo(long outgoId);

        /// <summary>Сохраняет новую строку накладной (накладная — outgoItem.OutgoId) и даёт ей ключ.</summary>
        void CreateOutgoItem(OutgoItem outgoItem);

        void UpdateOutgoItem(OutgoItem outgoItem);

        void DeleteOutgoItem(long outgoItemId);

        /// <summary>Штрих-код, пришедший с накладной, или null.</summary>
        OutgoBarcode GetBarcode(long outgoId, string barcode);

        /// <summary>Сумма введённых количеств накладной.</summary>
        decimal GetOutgoItemQty(long outgoId);
    }
}

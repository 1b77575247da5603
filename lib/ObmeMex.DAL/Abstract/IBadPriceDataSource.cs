using System.Collections.Generic;
using ObmeMex.Domain.Data;

namespace ObmeMex.DAL.Abstract
{
    /// <summary>
    /// 'Плохие' ценники и пополнение подразделения (badprices.sqlite): создаются на терминале и отправляются на печать.
    /// </summary>
    public interface IBadPriceDataSource : IDbFileDataSource
    {
        IEnumerable<BadPrice> GetBadPrices();

        /// <summary>Ценник товара в данном формате (null - без формата), или null.</summary>
        BadPrice GetBadPrice(long assortmentId, int? reportId);

        /// <summary>Добавляет ценник или обновляет ценник того же товара и формата.</summary>
        void SaveBadPrice(BadPrice badPrice);

        void DeleteBadPrice(long assortmentId, long? reportId);

        void DeleteAllBadPrices();

        /// <summary>Счётчик считанных ценников ("Всего считано ценников").</summary>
        int GetPricesReadTotal();

        void SetPricesReadTotal(int value);

        IEnumerable<BadMobilePrice> GetBadMobilePrices();

        /// <summary>Строка пополнения товара, или null.</summary>
        BadMobilePrice GetBadMobilePrice(long assortmentId);

        /// <summary>Добавляет строку пополнения или обновляет строку того же товара.</summary>
        void SaveBadMobilePrice(BadMobilePrice badMobilePrice);

        void DeleteBadMobilePrice(long assortmentId);

        void DeleteAllBadMobilePrices();

        /// <summary>Отчёт для печати пополнения; 0 - не выбран.</summary>
        int GetSelectedMobilePricesReportId();

        void SetSelectedMobilePricesReportId(int reportId);
    }
}

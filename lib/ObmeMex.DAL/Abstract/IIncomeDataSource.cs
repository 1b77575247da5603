using System;
using System.Collections.Generic;
using System.IO;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Dtos;

namespace ObmeMex.DAL.Abstract
{
    /// <summary>
    /// Приходные накладные подразделения: файл, полученный с сервера (ReferenceFullFileName), и файл введённого
    /// на ТСД (LocalFullFileName). Введённое на ТСД перекрывает полученное.
    /// </summary>
    public interface IIncomeDataSource
    {
        string ReferenceFullFileName { get; }

        string LocalFullFileName { get; }

        void CreateIfNotExists();

        void Upgrade();

        bool IsRefExists();

        bool IsLocalExists();

        Version GetRefSchemaVersion();

        /// <summary>Добавляет накладные полученного файла (те же накладные заменяются), не трогая введённое на ТСД.</summary>
        void Merge(string fileName);

        /// <summary>Заголовки всех накладных (строки не загружаются).</summary>
        IEnumerable<Income> GetIncomes();

        /// <summary>Заполняет строки накладной.</summary>
        void LoadIncome(Income income);

        IEnumerable<long> GetIncomeKeysByIncomeItemBarcode(string barcode);

        IEnumerable<long> GetIncomeKeysByAssortmentKey(long assortmentId);

        void DeleteIncome(long key);

        /// <summary>Сохраняет новую накладную, созданную на ТСД, и выдаёт ей ключ.</summary>
        void CreateIncome(Income income);

        /// <summary>Сохраняет заголовок накладной.</summary>
        void UpdateIncome(Income income);

        /// <summary>Штрих-код, известный в этой накладной, или null.</summary>
        IncomeBarcode GetBarcode(long incomeKey, string barcode);

        /// <summary>Сохраняет новую строку и выдаёт ей ключ.</summary>
        void CreateIncomeItem(IncomeItem incomeItem);

        void UpdateIncomeItem(IncomeItem incomeItem);

        void RemoveIncomeItem(IncomeItem incomeItem);

        /// <summary>Строка накладной с этим ключом или null.</summary>
        IncomeItem GetIncomeItem(Income income, long rowId);

        /// <summary>Фактическая сумма накладной.</summary>
        decimal GetInvoiceItemSum(long incomeKey);

        /// <summary>Фактическое количество товара накладной.</summary>
        decimal GetInvoiceItemCount(long incomeKey);

        /// <summary>Пишет накладную (заголовок и строки) для передачи на сервер.</summary>
        void SerializeIncome(long key, KeyedWriterFilter filter, Stream stream);
    }
}

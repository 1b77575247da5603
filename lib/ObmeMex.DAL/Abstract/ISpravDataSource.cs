using System;
using System.Collections.Generic;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Data.Sprav;

namespace ObmeMex.DAL.Abstract
{
    public interface ISpravDataSource : IDbFileDataSource
    {
        /// <summary>When the back office made the reference books; null when the file holds no date.</summary>
        DateTime? GetSpravDateTime();

        Assortment GetAssortmentById(long assortmentId);

        Assortment GetAssortmentByExtCode(string extCode);

        /// <summary>The goods' barcode, or null.</summary>
        AssortmentBarcode GetAssortmentBarcode(string barcode);

        IEnumerable<AssortmentBarcodeTemplate> GetAssortmentBarcodeTemplates();

        AssortmentGroup GetAssortmentGroup(long assortmentGroupId);

        /// <summary>The groups under the parent; the roots for null.</summary>
        IEnumerable<AssortmentGroup> GetAssortmentGroupsOf(long? parentId);

        /// <summary>Contractors whose name or INN contains the filter (all for an empty one) and that supply the goods.</summary>
        IEnumerable<Contractor> GetContractors(string nameOrInnFilter, long assortmentId);

        /// <summary>Contractors whose name or INN contains the first filter and that supply goods with that barcode or ext code (any goods for an empty one).</summary>
        IEnumerable<Contractor> GetContractors(string nameOrInnFilter, string barcodeOrExtCodeFilter);

        /// <summary>The contractor's price of the goods, or null.</summary>
        ContractorPrice GetContractorPrice(long assortmentId, long contractorId);

        IEnumerable<Vat> GetVats();

        IEnumerable<BadPricesReport> GetBadPricesReports();

        IEnumerable<BadPricesReport> GetBadPricesReportsByAssortmentId(long assortmentId);

        BadPricesReport GetBadPricesReport(long reportId);

        IEnumerable<BadMobilePricesReport> GetBadMobilePricesReports();

        BadMobilePricesReport GetBadMobilePricesReport(int reportId);
    }
}

/*
 * Works out what a scanned barcode text means for one division. Each lookup returns barcode data,
 * or null when it does not apply, and subclasses call the lookups in their own order. One lookup
 * reads the division's reference data source. The others match the text against templates and the
 * price-ticket prefix read from the settings.
 */
using System.Linq;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Settings;

namespace ObmeMex.Helpers
{
    /// <summary>
    /// Основа помощников разбора штрих-кодов документов: поиск в справочнике подразделения,
    /// по шаблонам поставщиков (справочник), по шаблонам весовых штрих-кодов и ценников (настройки).
    /// </summary>
    public class BarcodeHelper
    {
        /// <summary>
        /// This is the division whose reference data source FindSpravBarcode queries. The
        /// constructor sets it once.
        /// </summary>
        private readonly Division _division;

        public BarcodeHelper(Division division)
        {
            _division = division;
        }

        protected Division Division
        {
            get { return _division; }
        }

        /// <summary>
        /// Every read goes through the container and calls the settings factory's Create, so each
        /// lookup below works with whatever settings the factory gives at that moment.
        /// </summary>
        private static SettingsObject Settings
        {
            get { return ContainerKernel.GetContainer<IDomainContainer>().ResolveSettingsFactory().Create(); }
        }

        /// <summary>Штрих-код товара из справочника подразделения.</summary>
        protected SpravBarcodeData FindSpravBarcode(string barcodeText)
        {
            var barcode = ContainerKernel.GetContainer<IDalContainer>().ResolveSpravDataSource(_division).GetAssortmentBarcode(barcodeText);
            // The found record supplies the multiplier and the assortment id, and the scanned text
            // is kept as the barcode.
            return barcode != null ? new SpravBarcodeData(barcodeText, barcode.Multiplier, barcode.AssortmentId) : null;
        }

        /// <summary>Штрих-код поставщика с количеством штук (шаблоны поставщиков из справочника).</summary>
        protected BarcodeData FindSupplierBarcode(string barcodeText)
        {
            return FindSupplierTemplated(barcodeText, false);
        }

        /// <summary>Весовой штрих-код поставщика (шаблоны поставщиков из справочника).</summary>
        protected BarcodeData FindSupplierTemplatedWeightBarcode(string barcodeText)
        {
            return FindSupplierTemplated(barcodeText, true);
        }

        private static BarcodeData FindSupplierTemplated(string barcodeText, bool weight)
        {
            decimal qty = 0;
            // IsWeight is tested first, so TryMatch runs only on templates of the requested kind.
            // FirstOrDefault stops at the first match, so qty holds that template's value, and the
            // result always carries a multiplier of 1.
            var template = Settings.SupplierBarcodeTemplates
                .FirstOrDefault(t => t.IsWeight == weight && t.TryMatch(barcodeText, out qty));
            return template != null ? new SupplierBarcodeData(barcodeText, 1m, template.AssortmentId, qty) : null;
        }

        /// <summary>Весовой штрих-код по шаблонам настроек.</summary>
        protected BarcodeData FindWeightBarcode(string barcodeText)
        {
            // The first template, in settings order, that matches decides the code and the weight.
            foreach (var template in Settings.BarcodeTemplates)
            {
                string code;
                decimal weight;
                if (template.TryMatch(barcodeText, out code, out weight))
                    return new WeightBarcodeData(barcodeText, 1m, code, weight);
            }
            return null;
        }

        /// <summary>Штрих-код ценника, если в настройках задан префикс ценников.</summary>
        protected BarcodeData FindTicketBarcode(string barcodeText)
        {
            var prefix = Settings.PriceTicketPrefix;
            TicketBarcodeData data;
            // If no prefix is set in the settings, the text is not parsed at all and the method
            // returns null.
            return prefix.HasValue && TicketBarcodeData.TryParse(barcodeText, prefix.Value, out data) ? data : null;
        }
    }
}

/*
 * Reads every program setting once, in the constructor, from an ISettingsRepository and exposes
 * the results as properties with private setters, substituting a built-in default wherever the
 * repository returns nothing usable. Settings are grouped by work area (incomes, inventory,
 * outgoes, orders, price checks, pay checks), and the nested enums supply the shared values for
 * quantity mode, quantity control and price display. Font defaults depend on the screen
 * resolution, and directory defaults depend on currentDir. The IsDisallowed…ManualBarcode methods
 * combine one area's manual-entry flag with the time the barcode took to enter, to decide whether
 * to reject it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Domain.Extensions;

namespace ObmeMex.Domain.Settings
{
    /// <summary>
    /// Настройки программы, прочитанные из хранилища в момент создания (значения по умолчанию - для отсутствующих).
    /// </summary>
    public class SettingsObject
    {
        /// <summary>Ввод штрих-кода дольше этого (мс) считается ручным (сканер вводит строку почти мгновенно).</summary>
        public const long ManualInputMinPeriodMilliseconds = 500;

        /// <summary>Режим количества при сканировании товара.</summary>
        public enum DefaultQtyMode
        {
            /// <summary>Замена.</summary>
            Replace = 0,
            /// <summary>
            /// Each alias has the same value as the member above it, so Insert and Replace are one
            /// value and cannot be told apart once stored or compared; the same holds for Add,
            /// Subtract and SubtractContinuously.
            /// </summary>
            Insert = Replace,
            /// <summary>Сложение.</summary>
            Addition = 1,
            Add = Addition,
            /// <summary>Однократное вычитание.</summary>
            Substruction = 2,
            Subtract = Substruction,
            /// <summary>Постоянное вычитание.</summary>
            ContinuousSubstruction = 3,
            SubtractContinuously = ContinuousSubstruction,
            /// <summary>Быстрое сложение.</summary>
            FastAddition = 4
        }

        /// <summary>Контроль количества: выключен, предупреждение, запрет.</summary>
        public enum OnOffmodes
        {
            /// <summary>
            /// Off is 0, so default(OnOffmodes) and any unset field of this type mean no quantity
            /// control.
            /// </summary>
            Off = 0,
            /// <summary>Предупреждение.</summary>
            On = 1,
            /// <summary>
            /// UseWarning and AlertExceedingQtyNeed are the same value 1 as On, and OnStrict,
            /// UseRestriction and DenyExceedingQtyNeed below are all the same value 2, so there are
            /// only three distinct modes.
            /// </summary>
            UseWarning = On,
            AlertExceedingQtyNeed = On,
            /// <summary>Запрет (с сообщением об ошибке).</summary>
            OnAndShowErrorMessage = 2,
            OnStrict = OnAndShowErrorMessage,
            UseRestriction = OnAndShowErrorMessage,
            DenyExceedingQtyNeed = OnAndShowErrorMessage
        }

        /// <summary>Показ цены с возможностью правки: не показывать, показывать без правки, показывать и править.</summary>
        public enum PriceDisplayModesWithEdit
        {
            Hide = 0,
            /// <summary>
            /// Every Mask… name is an alias of a value above it, so for example MaskSumOnly,
            /// ReadOnly and Show are all 1 and compare equal.
            /// </summary>
            MaskPriceAndSum = Hide,
            Show = 1,
            ReadOnly = Show,
            MaskSumOnly = Show,
            Editable = 2,
            ShowWithEdit = Editable,
            MaskPriceOnly = Editable
        }

        /// <summary>Показ цены без правки.</summary>
        public enum PriceDisplayModesWithNoEdit
        {
            Hide = 0,
            /// <summary>
            /// Only two distinct values exist, 0 and 1; the aliases add no third mode.
            /// </summary>
            NotShown = Hide,
            Show = 1,
            OnlyShown = Show
        }

        /// <summary>Количество новой строки: 1 или 0.</summary>
        public enum DefaultNewQty
        {
            /// <summary>
            /// One is 0, so default(DefaultNewQty) is One, while the numeric value 1 means Zero.
            /// </summary>
            One = 0,
            Zero = 1
        }

        /// <summary>
        /// Only repository is required; currentDir and supplierBarcodeTemplates may be null. Each
        /// setting is read once here, so values written to the repository later are not seen by
        /// this instance. A non-null supplierBarcodeTemplates is kept as the same collection, so
        /// later changes to it by the caller show through, and null becomes a new empty list.
        /// </summary>
        public SettingsObject(ISettingsRepository repository, string currentDir,
                              ScreenResolution screenResolution, ICollection<SupplierBarcodeTemplate> supplierBarcodeTemplates)
        {
            if (repository == null) throw new ArgumentNullException("repository");
            var r = repository;
            CurrentDir = currentDir;
            SupplierBarcodeTemplates = supplierBarcodeTemplates ?? new List<SupplierBarcodeTemplate>();

            // Only Resolution480 gets the larger defaults 14/12/10; every other resolution gets
            // 12/10/9. Stored values override both.
            var big = screenResolution == ScreenResolution.Resolution480;
            TitleFontSize = r.GetSetting(SettingName.TitleFontSize, big ? 14f : 12f);
            RegularFontSize = r.GetSetting(SettingName.RegularFontSize, big ? 12f : 10f);
            SmallFontSize = r.GetSetting(SettingName.SmallFontSize, big ? 10f : 9f);

            // Reading with a null default and passing the result through NotEmpty also replaces a
            // stored empty string. With currentDir null, Path.Combine(string.Empty, "Db") gives
            // the relative path "Db".
            DatabaseDirectoryPath = NotEmpty(r.GetSetting<string>(SettingName.DatabaseDirectoryPath, null), Path.Combine(currentDir ?? string.Empty, "Db"));
            TempDirectoryPath = NotEmpty(r.GetSetting<string>(SettingName.TempDirectoryPath, null), Path.Combine(currentDir ?? string.Empty, "Temp"));
            DeviceServiceIpAddress = NotEmpty(r.GetSetting<string>(SettingName.DeviceServiceIpAddress, null), "127.0.0.1");
            // Because the type is nullable, a repository that turns empty text into null, as
            // SettingsXmlRepository does through DataConversion, yields null here instead of 8733.
            // Consumers must therefore handle null ports and timeouts, while unparsable text still
            // gives the default.
            ControlPort = r.GetSetting<int?>(SettingName.ControlPort, 8733);
            ConnectionOpenTimeout = r.GetSetting<int?>(SettingName.ConnectionOpenTimeout, 30);
            ConnectionCloseTimeout = r.GetSetting<int?>(SettingName.ConnectionCloseTimeout, 30);
            TransmitTimeout = r.GetSetting<int?>(SettingName.TransmitTimeout, 600);
            DeviceId = NotEmpty(r.GetSetting<string>(SettingName.DeviceId, null), Environment.MachineName);
            // Not passed through NotEmpty, so an empty stored password stays empty.
            SettingsPassword = r.GetSetting(SettingName.SettingsPassword, string.Empty);
            PasswordForExit = r.GetSetting(SettingName.PasswordForExit, false);
            UsePasswordForDbList = r.GetSetting(SettingName.UsePasswordForDbList, false);
            DeleteDocumentsAfterTransmit = r.GetSetting(SettingName.DeleteDocumentsAfterTransmit, false);
            // Types other than string, bool, int, long, decimal, float and their nullable forms
            // get a stored value from SettingsXmlRepository only if a parser was registered
            // through DataConversion.AddParser; otherwise the default written here is used.
            DocumentRetentionIntervals = r.GetSetting(SettingName.DocumentRetentionIntervals, DocumentRetentionIntervals.Never);

            UseScanner = r.GetSetting(SettingName.UseScanner, false);
            // A missing definition stays null; unlike BarcodeTemplates below, it gets no empty
            // fallback.
            ScannerDefinition = r.GetSetting<ScannerDefinition>(SettingName.ScannerDefinition, null);
            ScannerTimeout = r.GetSetting(SettingName.ScannerTimeout, TimeSpan.FromSeconds(5));
            // Null from the repository becomes an empty list, so BarcodeTemplates can be
            // enumerated without a null check.
            BarcodeTemplates = r.GetSetting<List<BarcodeTemplate>>(SettingName.BarcodeTemplates, null) ?? new List<BarcodeTemplate>();

            AllowIncomeManualInputBarcode = r.GetSetting(SettingName.AllowIncomeManualInputBarcode, true);
            AllowIncomeManualInputExtCode = r.GetSetting(SettingName.AllowIncomeManualInputExtCode, true);
            AllowManualIncomeCreate = r.GetSetting(SettingName.AllowManualIncomeCreate, true);
            HighlightIncomePrice = r.GetSetting(SettingName.HighlightIncomePrice, false);
            HighlightIncomeCountTotal = r.GetSetting(SettingName.HighlightIncomeCountTotal, false);
            MaximimQuantityForIncoming = r.GetSetting(SettingName.MaximimQuantityForIncoming, 0m);
            // Incomes and outgoes default to Addition, while inventory defaults to Replace.
            IncomeDefaultQtyMode = r.GetSetting(SettingName.IncomeDefaultQtyMode, DefaultQtyMode.Addition);
            IncomeItemDefaultNewQty = r.GetSetting(SettingName.IncomeItemDefaultNewQty, DefaultNewQty.One);
            IncomeItemsShowMode = r.GetSetting(SettingName.IncomeItemsShowMode, IncomeItemsShowMode.ListView);
            PriceDisplayIncomeWithAdd = r.GetSetting(SettingName.PriceDisplayIncomeWithAdd, PriceDisplayModesWithEdit.Editable);
            PriceDisplayIncomeWithNoAdd = r.GetSetting(SettingName.PriceDisplayIncomeWithNoAdd, PriceDisplayModesWithEdit.Show);

            AllowInventoryManualInputBarcode = r.GetSetting(SettingName.AllowInventoryManualInputBarcode, true);
            AllowInventoryManualInputExtCode = r.GetSetting(SettingName.AllowInventoryManualInputExtCode, true);
            MaximumQuantityForInventory = r.GetSetting(SettingName.MaximumQuantityForInventory, 0m);
            InventoryDefaultQtyMode = r.GetSetting(SettingName.InventoryDefaultQtyMode, DefaultQtyMode.Replace);
            InventoryItemsShowMode = r.GetSetting(SettingName.InventoryItemsShowMode, InventoryItemsShowMode.ListView);
            PriceDisplayInventory = r.GetSetting(SettingName.PriceDisplayInventory, PriceDisplayModesWithNoEdit.Show);

            AllowOutgoManualInputBarcode = r.GetSetting(SettingName.AllowOutgoManualInputBarcode, true);
            AllowOutgoManualInputExtCode = r.GetSetting(SettingName.AllowOutgoManualInputExtCode, true);
            MaximimQuantityForOutgoing = r.GetSetting(SettingName.MaximimQuantityForOutgoing, 0m);
            OutgoDefaultQtyMode = r.GetSetting(SettingName.OutgoDefaultQtyMode, DefaultQtyMode.Addition);
            OutgoItemDefaultNewQty = r.GetSetting(SettingName.OutgoItemDefaultNewQty, DefaultNewQty.One);
            OutgoItemsShowMode = r.GetSetting(SettingName.OutgoItemsShowMode, OutgoItemsShowMode.ListView);
            // default(OutgoesShowMode) is the member whose value is 0.
            OutgoesShowMode = r.GetSetting(SettingName.OutgoesShowMode, default(OutgoesShowMode));
            // Builds one OutgoHeaderField per OutgoHeaderFields value, in the order Enum.GetValues
            // returns them (ascending underlying value). Each field is read under names built from
            // the member's name, e.g. OutgoHeader_X_IsUsed and OutgoHeader_X_SortOrder for a
            // member X. An unset field is used and takes its position index as sort order, so the
            // third value gets 2. ToList makes these reads happen now rather than on every
            // enumeration.
            OutgoHeaderFields = ((OutgoHeaderFields[])Enum.GetValues(typeof(OutgoHeaderFields)))
                .Select((field, index) => new OutgoHeaderField(field,
                    r.GetSetting(string.Format("OutgoHeader_{0}_IsUsed", field), true),
                    r.GetSetting(string.Format("OutgoHeader_{0}_SortOrder", field), index)))
                .ToList();

            AllowOrderManualInputBarcode = r.GetSetting(SettingName.AllowOrderManualInputBarcode, true);
            AllowOrderManualInputExtCode = r.GetSetting(SettingName.AllowOrderManualInputExtCode, true);
            MaximimQuantityForOrder = r.GetSetting(SettingName.MaximimQuantityForOrder, 0m);
            OrderItemsShowMode = r.GetSetting(SettingName.OrderItemsShowMode, OrderItemsShowMode.ListView);
            RoundToMpp = r.GetSetting(SettingName.RoundToMpp, false);

            AllowCheckPricesManualInputBarcode = r.GetSetting(SettingName.AllowCheckPricesManualInputBarcode, true);
            AllowCheckPricesManualInputExtCode = r.GetSetting(SettingName.AllowCheckPricesManualInputExtCode, true);
            // All three price-ticket settings default to null; the property comments say what null
            // means for each.
            PriceTicketPrefix = r.GetSetting<int?>(SettingName.PriceTicketPrefix, null);
            PriceTicketMaxDays = r.GetSetting<int?>(SettingName.PriceTicketMaxDays, null);
            PriceTicketWarnDays = r.GetSetting<int?>(SettingName.PriceTicketWarnDays, null);

            AllowPayCheckManualInputBarcode = r.GetSetting(SettingName.AllowPayCheckManualInputBarcode, true);
            AllowPayCheckManualInputExtCode = r.GetSetting(SettingName.AllowPayCheckManualInputExtCode, true);
            AskPayCheckBarcode = r.GetSetting(SettingName.AskPayCheckBarcode, false);

            // Both kinds of control default to Off, so quantity control stays disabled unless a
            // value is stored.
            QuantityControlCountable = r.GetSetting(SettingName.QuantityControlIndividual, OnOffmodes.Off);
            QuantityControlWeight = r.GetSetting(SettingName.QuantityControlWeight, OnOffmodes.Off);
        }

        /// <summary>
        /// Treats null and "" alike as missing, but whitespace-only text is kept: "" for DeviceId
        /// gives Environment.MachineName, while " " stays " ".
        /// </summary>
        private static string NotEmpty(string value, string defaultValue)
        {
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>Папка программы.</summary>
        public string CurrentDir { get; private set; }

        /// <summary>
        /// The font sizes are the only settings whose defaults depend on screenResolution.
        /// </summary>
        public float TitleFontSize { get; private set; }
        public float RegularFontSize { get; private set; }
        public float SmallFontSize { get; private set; }

        public string DatabaseDirectoryPath { get; private set; }
        public string TempDirectoryPath { get; private set; }
        public string DeviceServiceIpAddress { get; private set; }
        /// <summary>
        /// May be null even though the constructor supplies a default (see the constructor).
        /// </summary>
        public int? ControlPort { get; private set; }
        /// <summary>Таймауты обмена, секунды.</summary>
        public int? ConnectionOpenTimeout { get; private set; }
        public int? ConnectionCloseTimeout { get; private set; }
        public int? TransmitTimeout { get; private set; }
        public string DeviceId { get; private set; }
        public string SettingsPassword { get; private set; }
        public bool PasswordForExit { get; private set; }
        public bool UsePasswordForDbList { get; private set; }
        public bool DeleteDocumentsAfterTransmit { get; private set; }
        public DocumentRetentionIntervals DocumentRetentionIntervals { get; private set; }

        public bool UseScanner { get; private set; }
        public ScannerDefinition ScannerDefinition { get; private set; }
        public TimeSpan ScannerTimeout { get; private set; }
        /// <summary>Шаблоны весовых штрих-кодов.</summary>
        public IEnumerable<BarcodeTemplate> BarcodeTemplates { get; private set; }
        /// <summary>Шаблоны штрих-кодов поставщиков из справочников (в памяти, общие).</summary>
        public ICollection<SupplierBarcodeTemplate> SupplierBarcodeTemplates { get; private set; }

        public bool AllowIncomeManualInputBarcode { get; private set; }
        public bool AllowIncomeManualInputExtCode { get; private set; }
        public bool AllowManualIncomeCreate { get; private set; }
        public bool HighlightIncomePrice { get; private set; }
        public bool HighlightIncomeCountTotal { get; private set; }
        /// <summary>Предельное количество ввода (0 - без ограничения). Так и называется: Maximim.</summary>
        public decimal MaximimQuantityForIncoming { get; private set; }
        public DefaultQtyMode IncomeDefaultQtyMode { get; private set; }
        public DefaultNewQty IncomeItemDefaultNewQty { get; private set; }
        public IncomeItemsShowMode IncomeItemsShowMode { get; private set; }
        public PriceDisplayModesWithEdit PriceDisplayIncomeWithAdd { get; private set; }
        public PriceDisplayModesWithEdit PriceDisplayIncomeWithNoAdd { get; private set; }

        public bool AllowInventoryManualInputBarcode { get; private set; }
        public bool AllowInventoryManualInputExtCode { get; private set; }
        public decimal MaximumQuantityForInventory { get; private set; }
        public DefaultQtyMode InventoryDefaultQtyMode { get; private set; }
        public InventoryItemsShowMode InventoryItemsShowMode { get; private set; }
        public PriceDisplayModesWithNoEdit PriceDisplayInventory { get; private set; }

        public bool AllowOutgoManualInputBarcode { get; private set; }
        public bool AllowOutgoManualInputExtCode { get; private set; }
        public decimal MaximimQuantityForOutgoing { get; private set; }
        public DefaultQtyMode OutgoDefaultQtyMode { get; private set; }
        public DefaultNewQty OutgoItemDefaultNewQty { get; private set; }
        public OutgoItemsShowMode OutgoItemsShowMode { get; private set; }
        public OutgoesShowMode OutgoesShowMode { get; private set; }
        public IEnumerable<OutgoHeaderField> OutgoHeaderFields { get; private set; }

        public bool AllowOrderManualInputBarcode { get; private set; }
        public bool AllowOrderManualInputExtCode { get; private set; }
        public decimal MaximimQuantityForOrder { get; private set; }
        public OrderItemsShowMode OrderItemsShowMode { get; private set; }
        /// <summary>Округлять количество заказа до минимальной партии поставки.</summary>
        public bool RoundToMpp { get; private set; }

        public bool AllowCheckPricesManualInputBarcode { get; private set; }
        public bool AllowCheckPricesManualInputExtCode { get; private set; }
        /// <summary>Префикс штрих-кода ценника; null - ценники не распознаются.</summary>
        public int? PriceTicketPrefix { get; private set; }
        /// <summary>Срок действия ценника, дней; null - не контролируется.</summary>
        public int? PriceTicketMaxDays { get; private set; }
        /// <summary>За сколько дней до истечения предупреждать; null - не предупреждать.</summary>
        public int? PriceTicketWarnDays { get; private set; }

        public bool AllowPayCheckManualInputBarcode { get; private set; }
        public bool AllowPayCheckManualInputExtCode { get; private set; }
        public bool AskPayCheckBarcode { get; private set; }

        /// <summary>Контроль количества штучного товара (хранится под именем QuantityControlIndividual).</summary>
        public OnOffmodes QuantityControlCountable { get; private set; }
        public OnOffmodes QuantityControlWeight { get; private set; }

        /// <summary>
        /// Each of the six area methods passes only its own Allow…ManualInputBarcode flag to the
        /// shared check; the ExtCode flags are not consulted here.
        /// </summary>
        public bool IsDisallowedIncomeManualBarcode(BarcodeData barcode, long enterPeriodTotalMilliseconds)
        {
            return IsDisallowedManualBarcode(AllowIncomeManualInputBarcode, barcode, enterPeriodTotalMilliseconds);
        }

        public bool IsDisallowedInventoryManualBarcode(BarcodeData barcode, long enterPeriodTotalMilliseconds)
        {
            return IsDisallowedManualBarcode(AllowInventoryManualInputBarcode, barcode, enterPeriodTotalMilliseconds);
        }

        public bool IsDisallowedOutgoManualBarcode(BarcodeData barcode, long enterPeriodTotalMilliseconds)
        {
            return IsDisallowedManualBarcode(AllowOutgoManualInputBarcode, barcode, enterPeriodTotalMilliseconds);
        }

        public bool IsDisallowedOrderManualBarcode(BarcodeData barcode, long enterPeriodTotalMilliseconds)
        {
            return IsDisallowedManualBarcode(AllowOrderManualInputBarcode, barcode, enterPeriodTotalMilliseconds);
        }

        public bool IsDisallowedCheckPricesManualBarcode(BarcodeData barcode, long enterPeriodTotalMilliseconds)
        {
            return IsDisallowedManualBarcode(AllowCheckPricesManualInputBarcode, barcode, enterPeriodTotalMilliseconds);
        }

        public bool IsDisallowedPayCheckManualBarcode(BarcodeData barcode, long enterPeriodTotalMilliseconds)
        {
            return IsDisallowedManualBarcode(AllowPayCheckManualInputBarcode, barcode, enterPeriodTotalMilliseconds);
        }

        /// <summary>
        /// Штрих-код введён вручную (дольше, чем вводит сканер), а ручной ввод штрих-кодов запрещён.
        /// Введённый локальный код (не найденный штрих-код) проверяется отдельно, по праву ручного ввода кода.
        /// </summary>
        private static bool IsDisallowedManualBarcode(bool allowManualInput, BarcodeData barcode, long enterPeriodTotalMilliseconds)
        {
            // Checked before the flag, so a null barcode throws even in areas that allow manual
            // input.
            if (barcode == null) throw new ArgumentNullException("barcode");
            if (allowManualInput) return false;
            // Data that carries only an external code is never rejected here, however long it took
            // to enter.
            if (barcode.IsOnlyExtCodeData()) return false;
            // The comparison is strictly greater: with manual input disallowed, 750 ms gives true
            // but exactly 500 ms gives false, so input as fast as the threshold counts as scanner
            // input.
            return enterPeriodTotalMilliseconds > ManualInputMinPeriodMilliseconds;
        }
    }
}

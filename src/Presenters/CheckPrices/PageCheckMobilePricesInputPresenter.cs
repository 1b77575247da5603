/*
 * Screen for adding items to the replenishment list. A scan or typed barcode is resolved to an
 * assortment, shown with a default quantity, and saved as a BadMobilePrice whose label count grows
 * with each add. Activate must run first: it builds the division context and barcode helper that
 * every lookup and data-source access depends on. After each add or failed lookup, the item is
 * cleared and the list total is refreshed.
 */
using System;
using System.Globalization;
using System.Linq;
using log4net;
using ObmeMex.Ambient;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Extensions;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.CheckPrice;

namespace ObmeMex.Presenters.CheckPrices
{
    /// <summary>
    /// Ввод товаров в список пополнения: ШК товара или ценника и количество.
    /// </summary>
    public class PageCheckMobilePricesInputPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageCheckMobilePricesInputPresenter));

        private readonly IPageCheckMobilePricesInputView _currentView;
        private Assortment _currentAssortment;
        private DivisionContext _context;
        private CheckPriceBarcodeHelper _barcodeHelper;

        /// <summary>
        /// Resolved anew on every access from the current division, so it needs _context set by
        /// Activate.
        /// </summary>
        private IBadPriceDataSource BadPriceDataSource
        {
            get { return Container.ResolveBadPriceDataSource(_context.Division); }
        }

        private ISpravDataSource SpravDataSource
        {
            get { return Container.ResolveSpravDataSource(_context.Division); }
        }

        public override string PageTitle
        {
            get { return "Пополнение"; }
        }

        public override ViewState ViewState
        {
            get { return ViewState.PageCheckMobilePricesInput; }
        }

        public PageCheckMobilePricesInputPresenter(IPageCheckMobilePricesInputView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            BindViewEvents();
        }

        public override void Activate(ViewState viewState)
        {
            try
            {
                // Missing division in state throws here; the page reports it and goes back without
                // touching the view.
                _context = DivisionContext.Create(State);
                _barcodeHelper = new CheckPriceBarcodeHelper(_context.Division);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            // This null call binds to the Assortment overload, so it only clears the shown item
            // and refocuses the barcode field.
            SelectAssortment(null, null);
            SetTotal();
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => MoveBack();
            _currentView.AddEvent += (s, e) => AddItem();
            _currentView.BarcodeEntered += (s, e) =>
                {
                    // The typing duration in milliseconds goes to the manual-entry check, and
                    // Handled reports whether an item was found.
                    e.Handled = SelectAssortment(e.Barcode, (long)e.EnterPeriod.TotalMilliseconds);
                };
        }

        public override bool CanScan()
        {
            return true;
        }

        public override bool UsesScanner()
        {
            return true;
        }

        public override void Deactivate(ViewState viewState)
        {
            _currentView.ClearView();
            _context = null;
            _currentAssortment = null;
        }

        protected override void OnScanEvent(ScanArgs e)
        {
            if (string.IsNullOrEmpty(e.ScanData.Text))
                return;
            _currentView.Barcode = e.ScanData.Text;
            // Scanner input passes 0 ms as its entry period to the manual-entry check in Settings.
            SelectAssortment(e.ScanData.Text, 0L);
        }

        /// <summary>
        /// Saves the current item with the entered quantity, merging into an existing record for
        /// the same assortment.
        /// </summary>
        private void AddItem()
        {
            if (_currentAssortment == null)
                return;

            var qty = _currentView.QtyToPrint;
            if (qty == null || qty <= 0)
            {
                DialogPresenter.ShowInfoMessage("Не указано количество товара для пополнения.");
                _currentView.FocusOnQuantity();
                return;
            }

            try
            {
                using (new WaitCursor())
                {
                    var assortmentId = _currentAssortment.Key.GetLongValue();
                    // Reuses the stored record if one exists, so quantities accumulate: a stored
                    // count of 2 plus qty 3 gives 5 labels.
                    var dbItem = BadPriceDataSource.GetBadMobilePrice(assortmentId) ?? new BadMobilePrice { AssortmentId = assortmentId };
                    dbItem.AssortmentExtCode = _currentAssortment.ExtCode;
                    dbItem.AssortmentName = _currentAssortment.Name;
                    dbItem.Price = _currentAssortment.Price;
                    // Name, code, price and time are refreshed from the current assortment on
                    // every add, not only on creation.
                    dbItem.Datetime = TimeProvider.Current.Now;
                    dbItem.LabelsToPrint += qty.Value;
                    BadPriceDataSource.SaveBadMobilePrice(dbItem);
                }
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка сохранения товара в список пополнения.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка сохранения товара в список пополнения.");
            }
            // Runs even after a save error, so the user always returns to an empty barcode field
            // with an updated total.
            ClearAssortment();
            SetTotal();
        }

        private void ClearAssortment()
        {
            _currentAssortment = null;
            _currentView.SetItem(null, null);
            _currentView.QtyToPrint = null;
            _currentView.Barcode = string.Empty;
            _currentView.FocusOnBarcode();
        }

        /// <summary>
        /// Picks the lookup by barcode kind: a directory barcode by id, a price ticket by its
        /// numeric code, otherwise an ext code. A weight barcode's ext code is always used, but
        /// other ext-code data only when manual ext-code input is allowed. Anything else gives
        /// null.
        /// </summary>
        private Assortment FindItem(BarcodeData barcode, bool allowManualInputExtCode)
        {
            var spravBarcode = barcode as SpravBarcodeData;
            if (spravBarcode != null)
                return SpravDataSource.GetAssortmentById(spravBarcode.AssortmentId);

            var ticketBarcode = barcode as TicketBarcodeData;
            if (ticketBarcode != null)
                return SpravDataSource.GetAssortmentByExtCode(ticketBarcode.Code.ToString(CultureInfo.InvariantCulture));

            var extCodeBarcode = barcode as ExtCodeBarcodeData;
            if (extCodeBarcode != null && (barcode is WeightBarcodeData || allowManualInputExtCode))
                return SpravDataSource.GetAssortmentByExtCode(extCodeBarcode.ExtCode);

            return null;
        }

        private void MoveBack()
        {
            MoveNext(Command.Back);
        }

        /// <summary>
        /// Resolves a barcode to an assortment and shows it, returning false and clearing the
        /// screen on any rejection or error.
        /// </summary>
        private bool SelectAssortment(string barcodeText, long enterPeriodTotalMilliseconds)
        {
            try
            {
                BarcodeData barcode;
                bool manualBarcode;
                Assortment assortment = null;
                using (new WaitCursor())
                {
                    barcode = _barcodeHelper.FindBarcode(barcodeText);
                    // The manual-entry verdict is taken first; when it rejects, no assortment
                    // lookup is made.
                    manualBarcode = Settings.IsDisallowedCheckPricesManualBarcode(barcode, enterPeriodTotalMilliseconds);
                    if (!manualBarcode)
                        assortment = FindItem(barcode, Settings.AllowCheckPricesManualInputExtCode);
                }

                // Checked before the manual-entry rule, so an unresolved code with manual ext
                // codes disallowed gets this message even if typed by hand.
                if (barcode.IsOnlyExtCodeData() && !Settings.AllowCheckPricesManualInputExtCode)
                {
                    DialogPresenter.ShowErrorMessage("Товар не найден по ШК, а ручной ввод локального кода запрещён.");
                    ClearAssortment();
                    return false;
                }

                if (manualBarcode)
                {
                    DialogPresenter.ShowErrorMessage("Ручной ввод ШК запрещён.");
                    ClearAssortment();
                    return false;
                }

                if (assortment == null)
                {
                    DialogPresenter.ShowInfoMessage(string.Format("Для строки '{0}' не удалось подобрать товар в списке ассортимента.", barcode.Barcode));
                    ClearAssortment();
                    return false;
                }

                var ticketBarcode = barcode as TicketBarcodeData;
                // Only price-ticket barcodes carry a print date for the view; other kinds pass
                // null.
                SelectAssortment(assortment, ticketBarcode != null ? (DateTime?)ticketBarcode.PrintDate : null);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка поиска товара.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка поиска товара.", "Внутренняя ошибка.");
                ClearAssortment();
                return false;
            }
        }

        private void SelectAssortment(Assortment assortment, DateTime? ticketDate)
        {
            _currentAssortment = assortment;
            _currentView.SetItem(_currentAssortment, ticketDate);
            // A quantity already typed is kept; only an empty field gets the default of 1.
            if (_currentAssortment != null && _currentView.QtyToPrint == null)
                _currentView.QtyToPrint = 1;
            _currentView.FocusOnBarcode();
        }

        /// <summary>Показывает, сколько товаров уже в списке пополнения.</summary>
        private void SetTotal()
        {
            try
            {
                // Failures here are only logged, so a broken total never blocks adding items.
                _currentView.SetTotalPricesRead(BadPriceDataSource.GetBadMobilePrices().Count());
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка чтения списка пополнения.", ex);
            }
        }
    }
}

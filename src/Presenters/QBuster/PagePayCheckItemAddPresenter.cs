/*
 * Lets the user add items to the pay check held in the current PayCheckContext, by barcode entered
 * in the view or read by the scanner. SelectAssortment resolves the text to BarcodeData. It first
 * reuses an item already in the pay check, and otherwise looks the product up in the division's
 * directory. It then fills the quantity, multiplier and sum fields. In Auto quantity mode the item
 * is saved right away through SaveItem. In Manual mode the user edits the quantity and presses
 * Add. Activate must run before any event handler, because the handlers depend on the context and
 * barcode helper it creates.
 */
using System;
using System.Linq;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data.QBuster;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Extensions;
using ObmeMex.Domain.Settings;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.QBuster;
using log4net;

namespace ObmeMex.Presenters.QBuster
{
    public class PagePayCheckItemAddPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof (PagePayCheckPresenter));
        private readonly IPayCheckItemAddView _currentView;

        /// <summary>
        /// Created in Activate and set to null in Deactivate. SpravDataSource, SaveItem,
        /// SelectAssortment and SetTotalQty all read it, so they work only while the page is
        /// active.
        /// </summary>
        private PayCheckContext _context;
        /// <summary>
        /// The product currently selected. Null means nothing is selected, and SaveItem then
        /// refuses to add anything.
        /// </summary>
        private Assortment _assortment;
        /// <summary>
        /// Read from settings in Activate. ChangeQtyMode only flips it in memory, so each
        /// activation starts again from the stored setting.
        /// </summary>
        private PayCheckQtyMode _payCheckQtyMode;
        /// <summary>
        /// While true, QtyChanged does nothing. This stops the handler from recomputing the sum
        /// when code sets the quantity, since the sum is then set explicitly right after.
        /// </summary>
        private bool _ignoreQtyChanged;
        private QBusterBarcodeHelper _barcodeHelper;

        public override string PageTitle
        {
            get { return @"Добавление позиции"; }
        }

        /// <summary>
        /// Resolved again on every access for the division of the current context.
        /// </summary>
        private ISpravDataSource SpravDataSource
        {
            get { return Container.ResolveSpravDataSource(_context.Division); }
        }

        public override ViewState ViewState
        {
            get { return ViewState.PagePayCheckItemAdd; }
        }

        public PagePayCheckItemAddPresenter(IPayCheckItemAddView currentView) : base(currentView)
        {
            if (currentView == null)
                throw new ArgumentNullException(@"currentView");

            _currentView = currentView;

            BindViewEvents();
        }

        public override void Activate(ViewState viewState)
        {
            try
            {
                // If building the context or the barcode helper throws, the error is shown and the
                // page goes back. The early return keeps the rest of Activate from running without
                // a context.
                _context = PayCheckContext.Create(State);
                _barcodeHelper = new QBusterBarcodeHelper(_context.Division);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            var repository = Container.ResolveSettingsRepository();

            // Falls back to Auto when the setting has no stored value.
            _payCheckQtyMode = repository.GetSetting(SettingName.PayCheckQtyMode, PayCheckQtyMode.Auto);

            if(_payCheckQtyMode == PayCheckQtyMode.Auto)
                _currentView.SetAutoQtyMode();
            else
                _currentView.SetManualQtyMode();

            
            ClearAssortment();
        }


        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => MoveBack();

            // On Add, the item is saved first, and the form is reset only if that succeeds. After
            // the reset, the running total for the product just added is shown again.
            _currentView.AddEvent += (s, e) =>
            {
                if (!SaveItem(_currentView.Barcode))
                    return;

                _currentView.FocusOnBarcode();

                // The ext code is captured before _assortment is cleared, so SetTotalQty can still
                // show how much of that product the pay check now holds.
                var extCode = _assortment != null ? _assortment.ExtCode : null;

                _assortment = null;
                _currentView.SetItem(_assortment);
                _ignoreQtyChanged = true;
                try
                {
                    _currentView.SetQty(0M);
                }
                finally
                {
                    _ignoreQtyChanged = false;
                }
                _currentView.SetTotalQty(null);
                _currentView.SetMultiplier(1M);
                _currentView.SetSummQty(0M);

                if (extCode != null)
                    SetTotalQty(extCode);
            };

            // Handled is true only when a product was selected and, in Auto mode, also saved.
            _currentView.BarcodeEntered += (s, e) =>
            {
                e.Handled = SelectAssortment(e.Barcode, (long)e.EnterPeriod.TotalMilliseconds);
            };

            _currentView.ChangeQuantityModeEvent += (s, e) => ChangeQtyMode();

            // Keeps the sum field equal to quantity times multiplier. For example, 3 × 2 shows 6.
            // If either field does not parse as a number, the sum shows 0.
            _currentView.QtyChanged += (s, e) =>
            {
                if(_ignoreQtyChanged)
                    return;

                if(_currentView.Qty == null || _currentView.Multiplier == null)
                {
                    _currentView.SetSummQty(0M);
                    return;
                }

                _currentView.SetSummQty((_currentView.Qty * _currentView.Multiplier) ?? Decimal.Zero);
            };

            _currentView.ChangeQuantityModeEvent += (s, e) => { };

        }

        /// <summary>
        /// A countable product always allows quantity editing. Otherwise a weight barcode locks the
        /// quantity to the encoded weight, and any other barcode leaves it editable.
        /// </summary>
        private bool CanEditQty(Assortment assortment, BarcodeData barcode)
        {
            if (assortment != null)
            {
                if (assortment.IsCountable)
                    return true;
            }

            if (barcode is WeightBarcodeData)
                return false;
            
            return true;
        }

        public override bool CanScan()
        {
            return true;
        }

        private void ChangeQtyMode()
        {
            if(_payCheckQtyMode == PayCheckQtyMode.Auto)
            {
                _payCheckQtyMode = PayCheckQtyMode.Manual;
                _currentView.SetManualQtyMode();
            }
            else
            {
                _payCheckQtyMode = PayCheckQtyMode.Auto;
                _currentView.SetAutoQtyMode();
            }
        }

        /// <summary>
        /// Resets the selection and fields to the empty state: no item, multiplier 1, quantity 0.
        /// Focus then returns to the barcode field.
        /// </summary>
        private void ClearAssortment()
        {
            _assortment = null;
            _currentView.SetItem(_assortment);
            _currentView.SetTotalQty(null);
            _currentView.SetMultiplier(1);
            _currentView.SetQty(0M);
            _currentView.ClearView();
            _currentView.FocusOnBarcode();
        }


        /// <summary>
        /// Only the view and the context are dropped. Activate rebuilds the context on the next
        /// visit.
        /// </summary>
        public override void Deactivate(ViewState viewState)
        {
            _currentView.ClearView();
            _context = null;
        }

        /// <summary>
        /// Tries the lookups in order: directory barcode by assortment id, then weight barcode by
        /// its ext code, then plain ext code. The last step runs only when manual ext code input is
        /// allowed. Each overload returns null when the barcode is not of its type, so the chain
        /// falls through.
        /// </summary>
        private Assortment FindAssortment(BarcodeData barcode)
        {
            if(barcode == null)
                return null;

            Assortment assortment = FindAssortment(barcode as SpravBarcodeData);
            if(assortment != null)
                return assortment;


            assortment = FindAssortment(barcode as WeightBarcodeData);
            if(assortment != null)
                return assortment;

            if(!Settings.AllowPayCheckManualInputExtCode)
                return null;

            return FindAssortment(barcode as ExtCodeBarcodeData);
        }

        private Assortment FindAssortment(SpravBarcodeData barcode)
        {
            if(barcode == null)
                return null;

            return SpravDataSource.GetAssortmentById(barcode.AssortmentId);
        }

        /// <summary>
        /// Weight barcodes are looked up through their ext code even when manual ext code input is
        /// disallowed, because this path does not check that setting.
        /// </summary>
        private Assortment FindAssortment(WeightBarcodeData barcode)
        {
            if(barcode == null)
                return null;

            return FindAssortment((ExtCodeBarcodeData) barcode);
        }

        private Assortment FindAssortment(ExtCodeBarcodeData barcode)
        {
            if(barcode == null)
                return null;

            return SpravDataSource.GetAssortmentByExtCode(barcode.ExtCode);
        }


        private void MoveBack()
        {
            MoveNext(Command.Back);
        }

        /// <summary>
        /// Scanned text also gets a zero enter period, which is the value
        /// Settings.IsDisallowedPayCheckManualBarcode receives for scans.
        /// </summary>
        protected override void OnScanEvent(ScanArgs e)
        {
            if (!String.IsNullOrEmpty(e.ScanData.Text))
            {
                _currentView.Barcode = e.ScanData.Text;
                SelectAssortment(e.ScanData.Text, 0);
            }
        }


        /// <summary>
        /// Adds _assortment with quantity × multiplier to the pay check. On any failed check it
        /// shows a message, moves focus and returns false, leaving the form untouched.
        /// </summary>
        private bool SaveItem(string barcode)
        {
            if(_assortment == null)
            {
                DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код).");
                _currentView.FocusOnBarcode();
                return false;
            }

            decimal? qty = _currentView.Qty;
            decimal? multiplier = _currentView.Multiplier;

            if(qty == null)
            {
                DialogPresenter.ShowInfoMessage(@"В поле количества указано не число.");
                _currentView.FocusOnQty();
                return false;
            }
            if(multiplier == null)
            {
                DialogPresenter.ShowInfoMessage(@"В поле мультипликатора указано не число.");
                _currentView.FocusOnQty();
                return false;
            }

            try
            {
                var totalQty = qty.Value*multiplier.Value;

                if(totalQty <= 0)
                {
                    DialogPresenter.ShowInfoMessage("Суммарное количество должно быть числом больше нуля.");
                    _currentView.FocusOnQty();
                    return false;
                }

                // For countable goods the total must be a whole number of at least 1. For example,
                // 2.5 × 2 = 5 passes, but 1.5 × 1 fails.
                if(_assortment.IsCountable && (totalQty % 1 > 0 || totalQty < 1))
                {
                    DialogPresenter.ShowInfoMessage("Суммарное количество штучного товара должно быть целым числом.");
                    _currentView.FocusOnQty();
                    return false;
                }

                _context.PayCheck.AddPayCheck(_assortment, totalQty, barcode);
                _currentView.SetAllowQtyEdit();
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(string.Format("Не удалось получить произведение '{0}' и '{1}'.", qty.Value, multiplier.Value), ex);
                DialogPresenter.ShowErrorMessage(string.Format("Не удалось получить произведение '{0}' и '{1}'.",
                    qty.Value, multiplier.Value), ex);
                _currentView.FocusOnQty();
                return false;
            }
        }

        /// <summary>
        /// Returns true only when a product was found and either the mode is Manual or SaveItem
        /// succeeded. Every failure path clears the selection.
        /// </summary>
        private bool SelectAssortment(string barcodeText, long enterPeriodTotalMilliseconds)
        {
            try
            {
                Assortment assortment = null;

                BarcodeData barcode;
                bool isDisallowedManualBarcode;

                using (new WaitCursor())
                {
                    // The enter period in milliseconds lets Settings decide whether this barcode
                    // counts as typed by hand and is forbidden.
                    barcode = _barcodeHelper.FindBarcode(barcodeText);
                    isDisallowedManualBarcode = Settings.IsDisallowedPayCheckManualBarcode(barcode,
                        enterPeriodTotalMilliseconds);

                    if (!isDisallowedManualBarcode)
                    {
                        // An item already in the pay check is preferred over a directory lookup,
                        // so repeated scans reuse the same product.
                        PayCheckItem payCheckItem = _context.PayCheck.FindItems(barcode, Settings.AllowPayCheckManualInputExtCode).FirstOrDefault();
                        assortment = payCheckItem == null ? FindAssortment(barcode) : payCheckItem.Assortment;
                    }
                }


                // This check runs after the lookup. An ext-code-only barcode is rejected whenever
                // manual ext code input is off, even if a product was found.
                if (barcode.IsOnlyExtCodeData() && !Settings.AllowPayCheckManualInputExtCode)
                {
                    DialogPresenter.ShowErrorMessage("Товар не найден по ШК, а ручной ввод локального кода запрещён.");

                    ClearAssortment();
                    return false;
                }
                if(isDisallowedManualBarcode)
                {
                    DialogPresenter.ShowErrorMessage("Ручной ввод ШК запрещён.");

                    ClearAssortment();
                    return false;
                }

                if(assortment != null)
                {
                    _assortment = assortment;

                    // The quantity defaults to 1 and becomes the encoded weight for weight or
                    // supplier barcodes. For example, a weight of 0.75 with multiplier 1 gives a
                    // sum of 0.75.
                    decimal qty = 1;

                    decimal multiplier = barcode.Multiplier;

                    if(barcode is WeightBarcodeData)
                    {
                        qty = ((WeightBarcodeData)barcode).Weight;
                    }

                    if (barcode is SupplierBarcodeData)
                    {
                        qty = ((SupplierBarcodeData)barcode).Weight;
                    }


                    _currentView.SetItem(_assortment);
                    _ignoreQtyChanged = true;
                    try
                    {
                        _currentView.SetQty(qty);
                    }
                    finally
                    {
                        _ignoreQtyChanged = false;
                    }
                    _currentView.SetMultiplier(multiplier);
                    _currentView.SetSummQty(qty * multiplier);

                    if (!CanEditQty(_assortment, barcode))
                        _currentView.SetDisallowQtyEdit();
                    else
                        _currentView.SetAllowQtyEdit();

                    // In Manual mode focus goes to Add when the quantity is locked, and to the
                    // quantity field otherwise. In Auto mode the item is saved at once, and focus
                    // goes back to the barcode field for the next scan.
                    if (_payCheckQtyMode == PayCheckQtyMode.Manual)
                    {
                        if (!CanEditQty(_assortment, barcode))
                            _currentView.FocusOnAdd();
                        else
                            _currentView.FocusOnQty();
                    }
                    else
                    {
                        if(!SaveItem(barcode.Barcode))
                            return false;

                        _currentView.FocusOnBarcode();
                    }

                    SetTotalQty(_assortment.ExtCode);
                    return true;
                }

                DialogPresenter.ShowInfoMessage("Для указанного ШК товарная позиция не найдена.");
                ClearAssortment();
            }
            catch(Exception ex)
            {
                Log.Error("Ошибка поиска товара.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка поиска товара.", "Внутренняя ошибка.");
                ClearAssortment();
            }
            return false;
        }


        /// <summary>
        /// Shows the sum of Qty over every pay check item with this ext code. It shows null when
        /// there is none.
        /// </summary>
        private void SetTotalQty(string extCode)
        {
            decimal? totalQty = null;
            if (_context.PayCheck.IsPayСheckItemExists(extCode))
                totalQty = _context.PayCheck.GetPayCheckItems(extCode).Sum(payCheck => payCheck.Qty);

            _currentView.SetTotalQty(totalQty);
        }

        public override bool UsesScanner()
        {
            return true;
        }
    }
}

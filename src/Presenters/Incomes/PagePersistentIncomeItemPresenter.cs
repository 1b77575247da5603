/*
 * Runs the goods-receiving screen for one receiving document. A scanned or typed barcode is
 * resolved to a line of the document. That line's actual quantity is then changed by adding,
 * subtracting or replacing the entered quantity times the multiplier, and price, sum and VAT edits
 * are written back to the line. The view handlers bound in the constructor depend on the context
 * and barcode helper that Activate builds from shared state. Selecting a line stores its quantity
 * in _baseQty, and an add or subtract is computed from that base rather than piled up, so retyping
 * the quantity recalculates one addition. Each change is persisted through SaveItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObmeMex.Ambient;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Extensions;
using ObmeMex.Domain.Helpers;
using ObmeMex.Domain.Settings;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Incomes;
using log4net;

namespace ObmeMex.Presenters.Incomes
{
	public class PagePersistentIncomeItemPresenter : Presenter
	{
		/// <summary>
		/// VAT rate shown in the view while no line is selected.
		/// </summary>
		private const decimal VatDefaultValue = 18;
		private static readonly ILog Log = LogManager.GetLogger(typeof (PagePersistentIncomeItemPresenter));
		private readonly IPagePersistentIncomeItemView _currentView;
		/// <summary>
		/// Raised while the presenter writes quantities into the view itself, so the QtyChanged
		/// handler does not treat those writes as user input and add again.
		/// </summary>
		private bool _ignoreQtyChanged;
		private Income _income;
		private IncomeItem _incomeItem;
		private IncomeContext _context;
		private IList<IListItem<Vat>> _vats;
		private Action _onFocus;
		private IncomeBarcodeHelper _barcodeHelper;
		/// <summary>
		/// Actual quantity of the selected line at the moment it was selected, replaced or
		/// subtracted from. Add, subtract and the limit checks all combine the entered amount with
		/// this value.
		/// </summary>
		private decimal _baseQty;
		/// <summary>
		/// These four nullable values are display caches pushed to the view by SetItemView: entered
		/// quantity, quantity times multiplier, this line's total, and the total over all lines of
		/// the same assortment.
		/// </summary>
		private decimal? _qty;
		private decimal? _summQty;
		private decimal? _positionQty;
		private decimal? _totalQty;
		/// <summary>
		/// Set by ValidateIncomeItem when a quantity-control mode only warns. SetItemView turns the
		/// quantity warning on or off from it.
		/// </summary>
		private bool _incorrectQty;

		public Command BackCommand { get; private set; }

		/// <summary>
		/// Resolved on each access from the current context's division, so this needs an active
		/// context (it is null after Deactivate).
		/// </summary>
		private IIncomeDataSource IncomeDataSource
		{
			get { return Container.ResolveIncomeDataSource(_context.Division); }
		}

		public override string PageTitle
		{
			get { return "Ввод товаров"; }
		}

		private ISpravDataSource SpravDataSource
		{
			get { return Container.ResolveSpravDataSource(_context.Division); }
		}

		public override ViewState ViewState
		{
			get { return ViewState.PagePersistentIncomeItem; }
		}

		public PagePersistentIncomeItemPresenter(IPagePersistentIncomeItemView currentView)
			: base(currentView)
		{
			if (currentView == null)
			{
				throw new ArgumentNullException("currentView");
			}
			_currentView = currentView;
			_baseQty = 0;
			_qty = 0;
			_summQty = 0;
			_positionQty = 0;
			_totalQty = 0;
			_incorrectQty = false;
			// Handlers are attached once here and live as long as the presenter, so they read
			// whatever the fields hold after the latest Activate.
			BindViewEvents();
		}

		/// <summary>
		/// Chooses the back command and focus target from the view state, then loads the document
		/// and the optional preselected line from State. It also restores the quantity figures and
		/// applies the price-display mode. If the context cannot be built, it reports the error and
		/// goes back using the command chosen above.
		/// </summary>
		public override void Activate(ViewState viewState)
		{
			_ignoreQtyChanged = false;
			var changePrice = false;
			switch (viewState)
			{
				case ViewState.PagePersistentIncomeItemNoBack:
					BackCommand = Command.None;
					break;
				case ViewState.PagePersistentIncomeItemChangePrice:
					changePrice = true;
					BackCommand = Command.Back;
					break;
				default:
					BackCommand = Command.None;
					break;
			}
			try
			{
				_context = IncomeContext.Create(State);
				_barcodeHelper = new IncomeBarcodeHelper(_context.Division);
			}
			catch (Exception ex)
			{
				Log.Error(ex.Message, ex);
				DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
				MoveBack();
				return;
			}
			_income = State.Get<Income>("Income");
			_incomeItem = State.GetOrDefault("IncomeItem", (IncomeItem) null);
			_baseQty = 0;
			_qty = null;
			_summQty = null;
			_positionQty = null;
			_totalQty = null;
			// The view is cleared and refilled under the guard so that its quantity changes do not
			// count as an addition.
			_ignoreQtyChanged = true;
			_currentView.ClearView();
			_currentView.SetItem(_incomeItem);
			_currentView.Barcode = string.Empty;
			_ignoreQtyChanged = false;
			// Focus goes to the quantity only in change-price mode with a line already selected;
			// otherwise it goes to the search field.
			if (!changePrice || _incomeItem == null)
			{
				_onFocus = () => _currentView.FocusOnSearchField();
			}
			else
			{
				_onFocus = () => _currentView.FocusOnQty();
			}
			_currentView.SetMultiplier(1);
			if (_incomeItem == null)
			{
				_currentView.SetPositionQtyInvisible();
			}
			else
			{
				_qty = _incomeItem.QtyFact;
				_summQty = _qty;
				_positionQty = _summQty;
				var qtyExceptCurrent = GetTotalQtyExceptCurrent(_incomeItem);
				_totalQty = qtyExceptCurrent + _positionQty;
				// The per-position quantity is only worth showing when the document holds more
				// than one line with this assortment.
				if (_context.Income.IncomeItems.Count(obj => obj.AssortmentId == _incomeItem.AssortmentId) > 1)
				{
					_currentView.SetPositionQtyVisible();
				}
				else
				{
					_currentView.SetPositionQtyInvisible();
				}
			}
			SetItemView();
			// Documents that accept extra assortments use a different price-display setting from
			// those that do not. Any mode other than the two masking ones leaves price and sum
			// editable.
			switch (CanAddAssortments()
						? Settings.PriceDisplayIncomeWithAdd
						: Settings.PriceDisplayIncomeWithNoAdd)
			{
				case SettingsObject.PriceDisplayModesWithEdit.MaskPriceAndSum:
					_currentView.SetSumDisabled();
					_currentView.SetPriceDisabled();
					_currentView.SetPriceInvisible();
					break;
				case SettingsObject.PriceDisplayModesWithEdit.MaskSumOnly:
					_currentView.SetSumDisabled();
					_currentView.SetPriceDisabled();
					_currentView.SetPriceVisible();
					break;
				case SettingsObject.PriceDisplayModesWithEdit.MaskPriceOnly:
					_currentView.SetSumEnabled();
					_currentView.SetPriceEnabled();
					_currentView.SetPriceVisible();
					break;
				default:
					_currentView.SetSumEnabled();
					_currentView.SetPriceEnabled();
					_currentView.SetPriceVisible();
					break;
			}
			HighlightView();
		}

		/// <summary>
		/// Sets the line's quantity to the base plus the entered quantity times the multiplier. For
		/// example, base 5, quantity 2 and multiplier 3 give 11. Typing 4 afterwards gives 5 + 12 =
		/// 17, not 23, because _baseQty is not moved here.
		/// </summary>
		private bool AddToIncomeItem()
		{
			if (_incomeItem == null)
			{
				DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
				return false;
			}
			decimal? qty;
			decimal? multiplier;
			decimal totalQty;
			if (!TryGetItemParts(out qty, out multiplier, out totalQty))
			{
				return false;
			}
			// The combiner passed here models the add, so the limits are checked against base plus
			// entered amount.
			if (!ValidateIncomeItem(qty, multiplier, totalQty, (arg1, arg2) => (arg1 + arg2)))
			{
				return false;
			}
			if (_incomeItem.QtyFact == null)
			{
				_incomeItem.QtyFact = 0;
			}
			_incomeItem.QtyFact = _baseQty + totalQty;
			return SaveItem();
		}

		/// <summary>
		/// Each action that needs a line shows a hint and stops when none is selected. Price, sum
		/// and quantity edits with no line are ignored silently.
		/// </summary>
		private void BindViewEvents()
		{
			// Raising the guard first keeps the view clean-up on leaving from being taken as a
			// quantity edit.
			_currentView.BackEvent += (s, e) =>
			{
				_ignoreQtyChanged = true;
				MoveBack();
			};
			_currentView.Substruct += (s, e) =>
			{
				if (_incomeItem == null)
				{
					DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
					return;
				}
				TrySubstructFromIncomeItem();
				_currentView.FocusOnSearchField();
			};
			_currentView.Replace += (s, e) =>
			{
				if (_incomeItem == null)
				{
					DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
					return;
				}
				TryReplaceAtIncomeItem();
				_currentView.FocusOnSearchField();
			};
			// The typing time in milliseconds is passed on so the settings can tell a manual entry
			// from a scanner. The search field is cleared whether or not a line was found.
			_currentView.BarcodeEntered += (s, e) =>
			{
				if (SelectIncomeItem(e.Barcode, (long) e.EnterPeriod.TotalMilliseconds))
				{
					TryAddToIncomeItem();
					_currentView.FocusOnQty();
				}
				_currentView.ClearSearchField();
			};
			// Each real edit recomputes the line as base plus new quantity times multiplier and
			// saves it.
			_currentView.QtyChanged += (s, e) =>
			{
				if (_ignoreQtyChanged)
				{
					return;
				}
				TryAddToIncomeItem();
				HighlightView();
			};
			// The sum is recalculated from the new unit price and the line's quantity, then saved.
			_currentView.PriceChanged += (s, e) =>
			{
				if (_incomeItem == null)
				{
					return;
				}
				_incomeItem.PriceFact = _currentView.Price;
				SetPriceTotal();
				_currentView.SetSumm(_incomeItem.PriceFactTotal);
				SaveItem();
				HighlightView();
			};
			// The unit price is derived from the typed sum and the quantity. SaveItem then
			// recomputes the total as price times quantity, so the stored total comes from the
			// derived price.
			_currentView.SumChanged += (s, e) =>
			{
				if (_incomeItem == null)
				{
					return;
				}
				_incomeItem.PriceFactTotal = _currentView.Sum;
				_incomeItem.PriceFact = BuhHelper.GetDiv(_incomeItem.PriceFactTotal, _incomeItem.QtyFact);
				_currentView.SetPrice(_incomeItem.PriceFact);
				SaveItem();
				HighlightView();
			};
			_currentView.ChooseVatEvent += (s, e) => ChangeVat();
		}

		private bool CanAddAssortments()
		{
			return _context.Income.Content().CanAddAssortments();
		}

		public override bool CanScan()
		{
			return true;
		}

		/// <summary>
		/// The VAT list is loaded once and cached for the presenter's lifetime. The line's current
		/// rate is preselected, an empty choice is rejected by the validator, and cancelling leaves
		/// the rate unchanged.
		/// </summary>
		private void ChangeVat()
		{
			if (_incomeItem == null)
			{
				return;
			}
			if (_vats == null)
			{
				_vats = GenerateVats();
			}
			var selected = _vats.FirstOrDefault(obj => obj.Value.VatRate == _incomeItem.VatFact);
			var result = DialogPresenter.ShowSelect("Выберите НДС.", _vats, item =>
				{
					if (item == null)
					{
						return "Вы не выбрали конкретное значение НДС.";
					}
					return null;
				}, selected);
			if (result.Result == false)
			{
				return;
			}
			_incomeItem.VatFact = result.Value.VatRate;
			_currentView.SetVat(_incomeItem.VatFact);
			SaveItem();
		}

		private void ClearIncomeItem()
		{
			_incomeItem = null;
			_currentView.SetItem(_incomeItem);
			_currentView.SetMultiplier(1);
			_currentView.ClearView();
			_currentView.FocusOnSearchField();
		}

		/// <summary>
		/// Builds a new line for a barcode that matched no line in the document. It tries a
		/// reference-data barcode (by assortment id), then a weight barcode (through the ext-code
		/// lookup). A plain ext code is tried only when manual ext-code input is allowed. It
		/// returns null when nothing matches.
		/// </summary>
		private IncomeItem CreateIncomeItem(BarcodeData barcode)
		{
			if (barcode == null)
			{
				return null;
			}
			var item = CreateIncomeItem(barcode as SpravBarcodeData);
			if (item != null)
			{
				return item;
			}
			item = CreateIncomeItem(barcode as WeightBarcodeData);
			if (item != null)
			{
				return item;
			}
			if (!Settings.AllowIncomeManualInputExtCode)
			{
				return null;
			}
			return CreateIncomeItem(barcode as ExtCodeBarcodeData);
		}

		private IncomeItem CreateIncomeItem(SpravBarcodeData barcode)
		{
			if (barcode == null)
			{
				return null;
			}
			var assortment = SpravDataSource.GetAssortmentById(barcode.AssortmentId);
			return CreateIncomeItem(assortment);
		}

		private IncomeItem CreateIncomeItem(WeightBarcodeData barcode)
		{
			if (barcode == null)
			{
				return null;
			}
			return CreateIncomeItem((ExtCodeBarcodeData) barcode);
		}

		private IncomeItem CreateIncomeItem(ExtCodeBarcodeData barcode)
		{
			if (barcode == null)
			{
				return null;
			}
			var assortment = SpravDataSource.GetAssortmentByExtCode(barcode.ExtCode);
			return CreateIncomeItem(assortment);
		}

		/// <summary>
		/// The new line's price is the contractor's price for this assortment when one exists,
		/// otherwise null.
		/// </summary>
		private IncomeItem CreateIncomeItem(Assortment assortment)
		{
			if (assortment == null)
			{
				return null;
			}
			decimal? price = null;
			var contractorPrice = SpravDataSource.GetContractorPrice(assortment.Key.GetLongValue(), _context.Income.ContractorId);
			if (contractorPrice != null)
			{
				price = contractorPrice.Price;
			}
			return _context.Income.CreateIncomeItem(assortment, price);
		}

		/// <summary>
		/// The guard stays raised so that clearing the view does not trigger an addition; _income
		/// itself is kept.
		/// </summary>
		public override void Deactivate(ViewState viewState)
		{
			_ignoreQtyChanged = true;
			_currentView.ClearView();
			_context = null;
			_incomeItem = null;
		}

		/// <summary>
		/// Wraps each candidate line as a table row for the dialog that picks among several
		/// matches.
		/// </summary>
		private IList<IIncomeTableListItem<IncomeItem>> GenerateListItemsFromIncomeItems(List<IncomeItem> incomeItems)
		{
			return
				incomeItems.Select(
					item => new IncomeTableListItem<IncomeItem>(GetnerateStingListFromIncomeItem(item), item)).Cast
					<IIncomeTableListItem<IncomeItem>>().ToList();
		}

		/// <summary>
		/// Each option reads "НДС" followed by the rate, padded to six characters with two
		/// decimals, for example 18 becoming " 18.00" and ending with "%".
		/// </summary>
		private IList<IListItem<Vat>> GenerateVats()
		{
			return
				SpravDataSource.GetVats().Select(
					obj => new ListItem<Vat>(string.Format("НДС {0,6:N2}%", obj.VatRate), obj)).Cast<IListItem<Vat>>().ToList();
		}

		/// <summary>
		/// Row columns are dPost, expected quantity, expected price and expected VAT.
		/// Convert.ToString gives an empty string for a null value.
		/// </summary>
		private IList<string> GetnerateStingListFromIncomeItem(IncomeItem incomeItem)
		{
			return new List<string>
			{
				incomeItem.dPost, Convert.ToString(incomeItem.QtyNeed), Convert.ToString(incomeItem.PriceNeed),
				Convert.ToString(incomeItem.VatNeed)
			};
		}

		/// <summary>
		/// Sums the actual quantities of the other lines with the same assortment, skipping the
		/// given object by reference and counting null as 0. For example, with other lines at 3 and
		/// null, the result is 3, so a current line at 5 gives a total of 8.
		/// </summary>
		private decimal GetTotalQtyExceptCurrent(IncomeItem item)
		{
			if (item == null)
			{
				return 0;
			}
			var result = (decimal) 0;
			foreach (var obj in _context.Income.IncomeItems)
			{
				if (ReferenceEquals(obj, item) || obj.AssortmentId != item.AssortmentId)
				{
					continue;
				}
				result = result + (obj.QtyFact ?? 0);
			}
			return result;
		}

		/// <summary>
		/// Both indicators are reset to "equal" first, so they stay neutral when no line is
		/// selected, a value is missing, or highlighting is off.
		/// </summary>
		private void HighlightView()
		{
			_currentView.SetExpectedPriceEquals();
			_currentView.SetTotalQtyEquals();
			if (_incomeItem == null)
			{
				return;
			}
			// Actual price above expected selects the "expected smaller" state, equal selects
			// "equal", and below selects "expected bigger".
			if (Settings.HighlightIncomePrice && _incomeItem.PriceNeed != null && _incomeItem.PriceFact != null)
			{
				if (_incomeItem.PriceFact.Value > _incomeItem.PriceNeed.Value)
				{
					_currentView.SetExpectedPriceSmaller();
				}
				else if (_incomeItem.PriceFact.Value >= _incomeItem.PriceNeed.Value)
				{
					_currentView.SetExpectedPriceEquals();
				}
				else
				{
					_currentView.SetExpectedPriceBigger();
				}
			}
			// Quantity follows the same pattern: actual above expected is "smaller", actual below
			// is "bigger", otherwise "equal".
			if (Settings.HighlightIncomeCountTotal && _incomeItem.QtyNeed != null && _incomeItem.QtyFact != null)
			{
				if (_incomeItem.QtyFact.Value > _incomeItem.QtyNeed.Value)
				{
					_currentView.SetTotalQtySmaller();
				}
				else if (_incomeItem.QtyFact.Value < _incomeItem.QtyNeed.Value)
				{
					_currentView.SetTotalQtyBigger();
				}
				else
					_currentView.SetTotalQtyEquals();
			}
		}

		private void MoveBack()
		{
			MoveNext(BackCommand);
		}

		/// <summary>
		/// A hardware scan passes 0 as the typing time. Unlike BarcodeEntered it does not clear the
		/// search field, and a found line gets the default quantity added at once.
		/// </summary>
		protected override void OnScanEvent(ScanArgs e)
		{
			if (string.IsNullOrEmpty(e.ScanData.Text))
			{
				return;
			}
			_currentView.Barcode = e.ScanData.Text;
			if (SelectIncomeItem(e.ScanData.Text, 0))
			{
				TryAddToIncomeItem();
				_currentView.FocusOnQty();
			}
		}

		/// <summary>
		/// Overwrites the line's quantity with the entered quantity times the multiplier, ignoring
		/// the base. The combiner given to validation therefore returns only the entered amount.
		/// </summary>
		private bool ReplaceAtIncomeItem()
		{
			if (_incomeItem == null)
			{
				DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
				return false;
			}
			decimal? qty;
			decimal? multiplier;
			decimal totalQty;
			if (!TryGetItemParts(out qty, out multiplier, out totalQty))
			{
				return false;
			}
			if (!ValidateIncomeItem(qty, multiplier, totalQty, (arg1, arg2) => arg2))
			{
				return false;
			}
			if (_incomeItem.QtyFact == null)
			{
				_incomeItem.QtyFact = 0;
			}
			_incomeItem.QtyFact = totalQty;
			return SaveItem();
		}

		/// <summary>
		/// Recomputes the line total, then stamps times. The first-change fields Fdm and Fds are
		/// set only once, while Ldm and Lds are set on every save. A line without a key is created
		/// and appended to the in-memory list; otherwise it is updated. The document is updated
		/// after the line. Any failure is logged and reported, and false is returned.
		/// </summary>
		private bool SaveItem()
		{
			if (_incomeItem == null)
			{
				DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
				_currentView.FocusOnSearchField();
				return false;
			}
			SetPriceTotal();
			var now = TimeProvider.Current.Now;
			if (_incomeItem.Fdm == null)
			{
				_incomeItem.Fdm = now;
			}
			_incomeItem.Ldm = now;
			if (_income != null)
			{
				if (_income.Fds == null)
				{
					_income.Fds = now;
				}
				_income.Lds = now;
			}
			try
			{
				if ((_incomeItem.Key) != null)
				{
					IncomeDataSource.UpdateIncomeItem(_incomeItem);
				}
				else
				{
					IncomeDataSource.CreateIncomeItem(_incomeItem);
					_context.Income.IncomeItems.Add(_incomeItem);
				}
				if (_income != null)
				{
					IncomeDataSource.UpdateIncome(_income);
				}
			}
			catch (Exception ex)
			{
				Log.Error("Ошибка сохранения товарной позиции.", ex);
				DialogPresenter.ShowErrorMessage("Ошибка сохранения товарной позиции.", "Внутренняя ошибка.");
				return false;
			}
			return true;
		}

		/// <summary>
		/// Clears the quantity figures, then resolves the text to a barcode and a line.
		/// Manual-entry and ext-code rules are checked before any line is used, and several matches
		/// are settled in a picker. It returns true only when a line ends up selected, with
		/// _baseQty set to that line's quantity.
		/// </summary>
		private bool SelectIncomeItem(string barcodeText, long enterPeriodTotalMilliseconds)
		{
			try
			{
				_baseQty = 0;
				_qty = null;
				_summQty = null;
				_positionQty = null;
				_totalQty = null;
				IncomeItem item = null;
				List<IncomeItem> incomeItems = null;
				BarcodeData barcode;
				bool isDisallowedIncomeManualBarcode;
				using (new WaitCursor())
				{
					// Barcode lookup is limited to the current document's key.
					barcode =
						_barcodeHelper.FindBarcode(barcodeText,
							str => IncomeDataSource.GetBarcode(_context.Income.Key.GetLongValue(), str));
					isDisallowedIncomeManualBarcode = Settings.IsDisallowedIncomeManualBarcode(barcode,
						enterPeriodTotalMilliseconds);
					if (!isDisallowedIncomeManualBarcode)
					{
						item = _context.Income.FindItem(barcode, Settings.AllowIncomeManualInputExtCode);
						// When no line matches, a new one is built only if the document accepts
						// extra assortments.
						if (item == null && CanAddAssortments())
						{
							item = CreateIncomeItem(barcode);
						}
						incomeItems = _context.Income.FindItems(barcode, Settings.AllowIncomeManualInputExtCode);
					}
				}
				// The checks run in this order, and each failure clears the selection:
				// ext-code-only input while manual ext codes are off, then manual entry forbidden,
				// then no line when new lines are not allowed.
				if (barcode.IsOnlyExtCodeData() && !Settings.AllowIncomeManualInputExtCode)
				{
					DialogPresenter.ShowErrorMessage("Товар не найден по ШК, а ручной ввод локального кода запрещён.");
					ClearIncomeItem();
					return false;
				}
				if (isDisallowedIncomeManualBarcode)
				{
					DialogPresenter.ShowErrorMessage("Ручной ввод ШК запрещён.");
					ClearIncomeItem();
					return false;
				}
				if (item == null && !CanAddAssortments())
				{
					DialogPresenter.ShowInfoMessage(string.Format("Для строки '{0}' не удалось подобрать товар в этой накладной, а добавление других товаров в эту накладную запрещено.", barcode.Barcode));
					ClearIncomeItem();
					return false;
				}
				if (item != null)
				{
					// A line not yet in the document is refused when its assortment is marked as
					// denied for receiving.
					if (!_context.Income.IncomeItems.Contains(item))
					{
						var assortment = SpravDataSource.GetAssortmentById(item.AssortmentId);
						if (assortment != null && assortment.IsDenyIncome)
						{
							DialogPresenter.ShowInfoMessage(string.Format("Товар '{0}' запрещён к приёмке.", assortment.Name));
							ClearIncomeItem();
							return false;
						}
					}
					// Several lines match: the user picks one from a table with the first row
					// preselected. A null result ends the selection without clearing the view.
					if (incomeItems != null && incomeItems.Count > 1)
					{
						var assortment = SpravDataSource.GetAssortmentById(item.AssortmentId);
						if (assortment != null)
						{
							var options = GenerateListItemsFromIncomeItems(incomeItems);
							var result = DialogPresenter.ShowIncomeTableSelect(assortment.ExtCode, assortment.Name, assortment.MeasureName, options, itemSelect =>
							{
								if (itemSelect == null)
								{
									return "Вы не выбрали конкретный товар.";
								}
								return null;
							}, options[0]);
							if (result != null)
							{
								item = result.Value;
							}
							else
							{
								return false;
							}
						}
					}
					SetIncomeItem(barcode, item);
					if (_incomeItem != null)
					{
						_baseQty = _incomeItem.QtyFact ?? 0;
						return true;
					}
					return false;
				}
				DialogPresenter.ShowInfoMessage(string.Format("Не удалось найти товар по ШК '{0}'.", barcode.Barcode));
				ClearIncomeItem();
				return false;
			}
			catch (Exception ex)
			{
				Log.Error("Ошибка поиска товара.", ex);
				DialogPresenter.ShowErrorMessage("Ошибка поиска товара.", "Внутренняя ошибка.");
				ClearIncomeItem();
				return false;
			}
		}

		public override void SetFocus()
		{
			if (_onFocus != null)
			{
				_onFocus();
			}
		}

		/// <summary>
		/// The default quantity is 0 or 1 depending on the setting, and a weight or supplier-box
		/// barcode supplies its own weight instead. The multiplier comes from the barcode. The
		/// quantity is written under the guard, reset in finally so the flag cannot stay raised if
		/// the view throws.
		/// </summary>
		private void SetIncomeItem(BarcodeData barcode, IncomeItem item)
		{
			_incomeItem = item;
			if (_incomeItem == null)
			{
				ClearIncomeItem();
				return;
			}
			if (_context.Income.IncomeItems.Count(obj => obj.AssortmentId == _incomeItem.AssortmentId) > 1)
			{
				_currentView.SetPositionQtyVisible();
			}
			else
			{
				_currentView.SetPositionQtyInvisible();
			}
			_baseQty = _incomeItem.QtyFact ?? 0;
			var qty = (decimal)(Settings.IncomeItemDefaultNewQty == SettingsObject.DefaultNewQty.Zero ? 0 : 1);
			var multiplier = barcode.Multiplier;
			var weightBarcode = barcode as WeightBarcodeData;
			if (weightBarcode != null)
			{
				qty = weightBarcode.Weight;
			}
			var boxBarcode = barcode as SupplierBarcodeData;
			if (boxBarcode != null)
			{
				qty = boxBarcode.Weight;
			}
			_currentView.SetItem(_incomeItem);
			_currentView.Barcode = barcode.Barcode;
			_ignoreQtyChanged = true;
			try
			{
				//после этого метода значения _currentView.Qty НЕ соответствуют значениям хранящимся в локальной переменной qty!
				_currentView.SetQty(qty);
			}
			finally
			{
				_ignoreQtyChanged = false;
			}
			_currentView.SetMultiplier(multiplier);
			// The quantity is read back from the view rather than taken from the local value. For
			// example, multiplier 6 and quantity 1 give a quantity-times-multiplier of 6.
			_qty = _currentView.Qty;
			_summQty = multiplier*(_qty ?? 0);
			_positionQty = _incomeItem.QtyFact ?? 0; // the scan counts once it is added: the maximum may refuse it
			var qtyExceptCurrent = GetTotalQtyExceptCurrent(_incomeItem);
			_totalQty = qtyExceptCurrent + _positionQty;
			SetItemView();
			_currentView.SetPrice(_incomeItem.PriceFact);
			// The displayed sum is the price times the total over all lines of this assortment,
			// not over this line alone.
			_currentView.SetSumm(BuhHelper.GetSumm(_currentView.Price, _totalQty));
			_currentView.SetVat(_incomeItem.VatFact);
			HighlightView();
		}

		/// <summary>
		/// Pushes the cached figures to the view under the guard. Price, expected price and
		/// expected quantity are cleared when no line is selected, and the warning reflects the
		/// last validation.
		/// </summary>
		private void SetItemView()
		{
			_ignoreQtyChanged = true;
			_currentView.SetQty(_qty);
			_currentView.SetSummQty(_summQty);
			_currentView.SetPositionQty(_positionQty);
			_currentView.SetTotalQty(_totalQty);
			_ignoreQtyChanged = false;
			var price = _incomeItem != null ? _incomeItem.PriceFact : null;
			var vat = _incomeItem != null ? _incomeItem.VatFact : VatDefaultValue;
			_currentView.SetPrice(_incomeItem != null ? price : null);
			_currentView.SetSumm(BuhHelper.GetSumm(price, _totalQty));
			_currentView.SetVat(vat);
			_currentView.SetExpectedPrice(_incomeItem != null ? _incomeItem.PriceNeed : null);
			_currentView.SetQtyNeed(_incomeItem != null ? _incomeItem.QtyNeed : null);
			if (_incorrectQty)
			{
				_currentView.SetQtyWarningOn();
			}
			else
				_currentView.SetQtyWarningOff();
		}

		/// <summary>
		/// The total is null when either the price or the quantity is null. The highlight is
		/// refreshed because the price or quantity may have changed.
		/// </summary>
		private void SetPriceTotal()
		{
			if (_incomeItem == null)
			{
				return;
			}
			_incomeItem.PriceFactTotal =
				(_incomeItem.PriceFact == null
				|| _incomeItem.QtyFact == null) ?
				(decimal?)null :
				BuhHelper.GetSumm(_incomeItem.PriceFact, _incomeItem.QtyFact);
			HighlightView();
		}

		/// <summary>
		/// Sets the line to base minus the entered quantity times the multiplier. If that would go
		/// below zero, the user is told, the box is set to 0, and the add is recomputed, which
		/// restores the base value. The figures are refreshed and false is returned.
		/// </summary>
		private bool SubstructFromIncomeItem()
		{
			if (_incomeItem == null)
			{
				DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать товар (ввести его код или штрих-код или выбрать его из списка).");
				return false;
			}
			decimal? qty;
			decimal? multiplier;
			decimal totalQty;
			if (!TryGetItemParts(out qty, out multiplier, out totalQty))
			{
				return false;
			}
			if (!ValidateIncomeItem(qty, multiplier, totalQty, (arg1, arg2) => (arg1 - arg2)))
			{
				return false;
			}
			if (_baseQty - totalQty < 0)
			{
				DialogPresenter.ShowErrorMessage(
					string.Format("Введённое количество {0} с учётом множителя {1} будучи вычтенным из уже имеющегося количества {2} меньше нуля. Выставлен ноль.", qty, multiplier, _baseQty), "Нарушение ограничения");
				_currentView.SetQty(0);
				AddToIncomeItem(); // the box's new value is taken as if typed: the view's own writes are not reported
				UpdateQties();
				SetItemView();
				return false;
			}
			if (_incomeItem.QtyFact == null)
			{
				_incomeItem.QtyFact = 0;
			}
			_incomeItem.QtyFact = _baseQty - totalQty;
			return SaveItem();
		}

		/// <summary>
		/// Quantity figures are refreshed only after a successful save, but the view is redrawn
		/// either way so it also shows any warning flag.
		/// </summary>
		private void TryAddToIncomeItem()
		{
			if (AddToIncomeItem())
			{
				UpdateQties();
			}
			SetItemView();
		}

		/// <summary>
		/// Null quantity or multiplier counts as 0. A negative product is refused. A product too
		/// large for decimal throws and is reported like any other failure, with focus returned to
		/// the quantity box.
		/// </summary>
		private bool TryGetItemParts(out decimal? qty, out decimal? multiplier, out decimal totalQty)
		{
			qty = _currentView.Qty ?? 0;
			multiplier = _currentView.Multiplier ?? 0;
			totalQty = 0;
			try
			{
				totalQty = qty.Value*multiplier.Value;
				if (totalQty >= 0)
				{
					return true;
				}
				DialogPresenter.ShowInfoMessage("Суммарное количество должно быть числом больше или равным нулю.");
				_currentView.FocusOnQty();
				return false;
			}
			catch (Exception ex)
			{
				Log.Error(string.Format("Не удалось получить произведение '{0}' и '{1}'.", qty.Value, multiplier.Value), ex);
				DialogPresenter.ShowErrorMessage(string.Format("Не удалось получить произведение '{0}' и '{1}'.", qty.Value, multiplier.Value), ex);
				_currentView.FocusOnQty();
				return false;
			}
		}

		/// <summary>
		/// After a replace the new quantity becomes the base, so later adds build on it.
		/// </summary>
		private void TryReplaceAtIncomeItem()
		{
			if (ReplaceAtIncomeItem())
			{
				_baseQty = _incomeItem.QtyFact ?? 0;
				UpdateQties();
			}
			SetItemView();
		}

		private void TrySubstructFromIncomeItem()
		{
			if (SubstructFromIncomeItem())
			{
				_baseQty = _incomeItem.QtyFact ?? 0;
				UpdateQties();
			}
			SetItemView();
		}

		/// <summary>
		/// Expects a selected line. The quantity-times-multiplier becomes null when either view
		/// value is null, because nullable decimal arithmetic propagates null.
		/// </summary>
		private void UpdateQties()
		{
			_qty = _currentView.Qty;
			_summQty = _currentView.Multiplier*_qty;
			_positionQty = _incomeItem.QtyFact;
			var qtyExceptCurrent = GetTotalQtyExceptCurrent(_incomeItem);
			_totalQty = qtyExceptCurrent + _positionQty;
		}

		public override bool UsesScanner()
		{
			return true;
		}

		/// <summary>
		/// The combiner merges _baseQty with the entered amount for the chosen action. The global
		/// maximum applies only when it is above zero: for example, maximum 100, base 90 and an add
		/// of 15 give 105, which is refused. Over-expectation checks run separately for countable
		/// and weight items. A mode of On only sets the warning flag, OnAndShowErrorMessage
		/// refuses, and any other mode skips the check.
		/// </summary>
		private bool ValidateIncomeItem(decimal? qty, decimal? multiplier, decimal sumQty,
									   Func<decimal, decimal, decimal> additionFunc)
		{
			_incorrectQty = false;
			if (Settings.MaximimQuantityForIncoming > 0 && additionFunc(_baseQty, sumQty) > Settings.MaximimQuantityForIncoming)
			{
				DialogPresenter.ShowErrorMessage(string.Format("Введённое количество {0} с учётом множителя {1} будучи скомпонованным с уже имеющимся количеством {2} больше максимально разрешённого к вводу {3}. Введите корректное значение.",
					qty, multiplier, _incomeItem.QtyFact, Settings.MaximimQuantityForIncoming), "Нарушение ограничения");
				return false;
			}
			if (_incomeItem.IsCountable)
			{
				switch (Settings.QuantityControlCountable)
				{
					case SettingsObject.OnOffmodes.On:
						if (_incomeItem.QtyNeed != null && additionFunc(_baseQty, sumQty) > _incomeItem.QtyNeed.Value)
						{
							_incorrectQty = true;
							break;
						}
						break;
					case SettingsObject.OnOffmodes.OnAndShowErrorMessage:
						if (_incomeItem.QtyNeed != null && additionFunc(_baseQty, sumQty) > _incomeItem.QtyNeed.Value)
						{
							DialogPresenter.ShowErrorMessage(string.Format("Введённое количество {0} с учётом множителя {1} больше максимально ожидаемого количества товара {2}.",
								qty, multiplier, _incomeItem.QtyNeed.Value), "Нарушение ограничения");
							return false;
						}
						break;
				}
			}
			if (!_incomeItem.IsCountable)
			{
				switch (Settings.QuantityControlWeight)
				{
					case SettingsObject.OnOffmodes.On:
						if (_incomeItem.QtyNeed != null && additionFunc(_baseQty, sumQty) > _incomeItem.QtyNeed.Value)
						{
							_incorrectQty = true;
							break;
						}
						break;
					case SettingsObject.OnOffmodes.OnAndShowErrorMessage:
						if (_incomeItem.QtyNeed != null && additionFunc(_baseQty, sumQty) > _incomeItem.QtyNeed.Value)
						{
							DialogPresenter.ShowErrorMessage(string.Format("Введённое количество {0} с учётом множителя {1} больше максимально ожидаемого количества товара {2}.",
								qty, multiplier, _incomeItem.QtyNeed.Value), "Нарушение ограничения");
							return false;
						}
						break;
				}
			}
			return true;
		}
	}
}

/*
 * Edits one line of a receipt. Activate builds the context from State, keeps that line as the
 * selection and shows its quantity. A scanned barcode can move the selection to another matching
 * line of the same receipt. Saving checks the quantity, then deletes the line (zero, after
 * confirmation), rejects the value or stores it, and moves to another page. Activate must run
 * before any barcode or save event, because it creates _context and _barcodeHelper; Deactivate
 * sets _context back to null.
 */
using System;
using System.Linq;
using log4net;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.QBuster;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.QBuster;

namespace ObmeMex.Presenters.QBuster
{
	public class PagePayCheckItemPresenter : Presenter
	{
		#region Fields

		private static readonly ILog Log = LogManager.GetLogger(typeof(PagePayCheckPresenter));

		private readonly IPayCheckItemView _currentView;
		private PayCheckItemContext _context;

		/// <summary>
		/// SelectedCode is the assortment code of the last chosen line, and SelectedCodeStep is its
		/// index in the last match list. Together they let repeated scans of one non-weight barcode
		/// step through several lines.
		/// </summary>
		private int SelectedCode;
		private int SelectedCodeStep;		
		private PayCheckItem SelectedPayCheckItem;

		private QBusterBarcodeHelper _barcodeHelper;

		#endregion

		#region Properties

		public override string PageTitle
		{
			get { return "Изменение позиции"; }
		}		

		/// <summary>
		/// Resolved again on each access from the context's division, so it throws once Deactivate
		/// has nulled _context.
		/// </summary>
		private ISpravDataSource SpravDataSource
		{
			get { return Container.ResolveSpravDataSource(_context.Division); }
		}

		public override ViewState ViewState
		{
			get { return ViewState.PagePayCheckItem; }
		}

		#endregion

		#region Constructors

		public PagePayCheckItemPresenter(IPayCheckItemView currentView)
			: base(currentView)
		{
			if (currentView == null)
				throw new ArgumentNullException("currentView");

			_currentView = currentView;
			BindViewEvents();
		}

		#endregion

		#region Methods

		public override void Activate(ViewState viewState)
		{
			try
			{
				_context = PayCheckItemContext.Create(State);
				_barcodeHelper = new QBusterBarcodeHelper(_context.Division);

				SelectedPayCheckItem = _context.PayCheckItem;
				// Only SelectedCode is set here. SelectedCodeStep keeps whatever value it had from
				// earlier scans.
				SelectedCode = SelectedPayCheckItem.Assortment.Code;
			}
			catch (Exception ex)
			{
				// Any failure while building the context or reading the line's assortment is
				// logged and shown, then the page goes back without filling the view.
				Log.Error(ex.Message, ex);
				DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
				MoveBack();
				return;
			}

			_currentView.SetItem(SelectedPayCheckItem);

			_currentView.SetQty(SelectedPayCheckItem.Qty);
			_currentView.FocusOnQty();
		}

		private void BindViewEvents()
		{
			_currentView.BackEvent += (s, e) => MoveBack();
			_currentView.SaveEvent += (s, e) => SaveItem();
			// The handler's result becomes e.Handled. SelectAssortment returns false only when the
			// lookup threw.
			_currentView.BarcodeEntered +=
				(s, e) => e.Handled = SelectAssortment(e.Barcode, (long) e.EnterPeriod.TotalMilliseconds);
		}

		private void ClearAssortment()
		{
			_currentView.ClearView();
		}

		public override void Deactivate(ViewState viewState)
		{
			_currentView.ClearView();
			_context = null;
		}

		/// <summary>
		/// Tries each barcode kind in turn. `as` gives null for the wrong type, and each overload
		/// returns null on null, so only the matching overload queries the data source. Ext-code
		/// lookup runs only when the setting allows manual ext-code input.
		/// </summary>
		private Assortment FindAssortment(BarcodeData barcode)
		{
			if (barcode == null)
				return null;

			Assortment assortment;

			assortment = FindAssortment(barcode as SpravBarcodeData);
			if (assortment != null)
				return assortment;
			assortment = FindAssortment(barcode as WeightBarcodeData);
			if (assortment != null)
				return assortment;

			if (!Settings.AllowPayCheckManualInputExtCode)
			{
				return null;
			}

			assortment = FindAssortment(barcode as ExtCodeBarcodeData);
			if (assortment != null)
				return assortment;

			return null;
		}

		private Assortment FindAssortment(SpravBarcodeData barcode)
		{
			if (barcode == null)
				return null;
			return SpravDataSource.GetAssortmentById(barcode.AssortmentId);
		}

		private Assortment FindAssortment(WeightBarcodeData barcode)
		{
			if (barcode == null)
				return null;
			// A weight barcode is resolved by its ext code through the ExtCodeBarcodeData
			// overload.
			return FindAssortment((ExtCodeBarcodeData) barcode);
		}

		private Assortment FindAssortment(ExtCodeBarcodeData barcode)
		{
			if (barcode == null)
				return null;
			return SpravDataSource.GetAssortmentByExtCode(barcode.ExtCode);
		}

		private void MoveBack()
		{
			MoveNext(Command.ShowPage);
		}

		private void SaveItem()
		{
			decimal? qty = _currentView.Qty;

			// Checks run in order, so zero and negative values never reach the countable check
			// below.
			if (SelectedPayCheckItem == null)
			{
				DialogPresenter.ShowInfoMessage("Должна быть выбрана строка документа.");
			}
			else if (qty == null)
			{
				DialogPresenter.ShowInfoMessage("В поле количества указано не число.");
				_currentView.FocusOnQty();
			} 
			else if (qty < 0)
			{
				DialogPresenter.ShowInfoMessage("Количество товара должно быть числом больше или равным нулю.");
				_currentView.FocusOnQty();
			}
			else if (qty == 0)
			{
				// Zero means delete. Declining the question just returns focus to the quantity
				// field.
				if (!DialogPresenter.ShowQuestion(
					String.Format("Вы уверены, что желаете удалить товар '{0}, {1}'?", SelectedPayCheckItem.Assortment.ExtCode,
					SelectedPayCheckItem.Assortment.Name), "Необратимая операция", false))
				{
					_currentView.FocusOnQty();
				}
				else
				{
					using (var waitCursor = new WaitCursor())
					{
						try
						{
							// On success the return skips the ShowAssortmentSearch move at the
							// end. On failure the error is shown, and once the wait cursor is
							// disposed the flow falls through to that move.
							_context.PayCheck.DeletePayCheckItem(SelectedPayCheckItem);
							MoveNext(Command.ShowPage);
							return;
						}
						catch (Exception ex)
						{
							// The wait cursor is stopped before the error dialog opens; the using
							// block still disposes it afterwards.
							waitCursor.Stop();
							Log.Error("Ошибка удаления товара из визуального представления.", ex);
							DialogPresenter.ShowErrorMessage(
								"Ошибка удаления товара из визуального представления. На работоспособность приложения это не повлияет, но сообщить разработчикам об этом факте надо.",
								ex);
						}
					}
					MoveNext(Command.ShowAssortmentSearch);
				}
			}
			else if (SelectedPayCheckItem.Assortment.IsCountable)
			{
				// A countable item needs a whole number of at least 1. For example, 2.5 % 1 = 0.5
				// is rejected, while 3 is stored.
				if (qty % 1 == 0 && (qty >= 1 || qty == null))
				{
					SelectedPayCheckItem.Qty = qty.Value;
					MoveNext(Command.ShowAssortmentSearch);
				}
				else
				{
					DialogPresenter.ShowInfoMessage("Суммарное количество штучного товара должно быть целым числом.");
					_currentView.FocusOnQty();
				}
			}
			else
			{
				// Any positive non-countable quantity, fractional or not, is stored as entered.
				SelectedPayCheckItem.Qty = qty.Value;
				MoveNext(Command.ShowAssortmentSearch);
			}
		}

		private bool SelectAssortment(string barcodeText, long enterPeriodTotalMilliseconds)
		{
			try
			{
				using (new WaitCursor())
				{
					BarcodeData barcode = _barcodeHelper.FindBarcode(barcodeText);
					PayCheckItem payCheckItem = null;

					// An unrecognised barcode leaves the selection and the view unchanged.
					if (barcode != null)
					{
						var items =
							_context.PayCheck.FindItems(barcode, Settings.AllowPayCheckManualInputExtCode).ToList();

						if (items.Count > 0 && items[0].Assortment != null)
						{
							if (!(barcode is WeightBarcodeData))
							{
								// Cycling: with three lines matching the current code, successive
								// scans pick index 0, 1, 2, then 0 again. A different code or a
								// single match restarts at index 0.
								if (items[0].Assortment.Code != SelectedCode || items.Count <= 1)
								{
									SelectedCode = items[0].Assortment.Code;
									SelectedCodeStep = 0;
								}
								else
								{
									SelectedCodeStep++;

									if (SelectedCodeStep > items.Count - 1)
									{
										SelectedCodeStep = 0;
									}
								}

								payCheckItem = items[SelectedCodeStep];
							}
							else
							{
								// For weight barcodes, the line chosen is the first whose stored
								// barcode text equals the scanned text exactly.
								for (var i = 0; i < items.Count; i++)
								{
									if (items[i].Barcode != null && items[i].Barcode == barcodeText)
									{
										SelectedCodeStep = i;
										SelectedCode = items[i].Assortment.Code;
										payCheckItem = items[SelectedCodeStep];
										break;
									}
								}
							}
						}

						// With no matching line the selection is cleared, so a later save only
						// reports that a line must be chosen.
						if (payCheckItem == null)
						{
							SelectedPayCheckItem = null;

							_currentView.SetItem(SelectedPayCheckItem);
							ClearAssortment();
						}
						else
						{
							SelectedPayCheckItem = payCheckItem;

							_currentView.SetItem(SelectedPayCheckItem);
							_currentView.SetQty(SelectedPayCheckItem.Qty);
							_currentView.FocusOnQty();
						}
					}
				}

				// Returns true even when no line matched.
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

		#endregion
	}
}

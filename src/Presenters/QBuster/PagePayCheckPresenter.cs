/*
 * Runs the page where a pay check is built and sent, driving an IPayCheckView from the shared
 * State and from stored settings. Activate rebuilds _context from the "PayCheck" entry in State
 * and a barcode helper for its division, then shows the items using the saved sort settings and
 * quantity mode. View events and scans change the check, save settings or hand the chosen item to
 * other pages through the "PayCheckItem" entry in State. TransmitPayCheck serializes the check to
 * the external data source and moves on only when the server reports no errors. MoveBack is the
 * common exit: it disposes the check and clears both State entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using ObmeMex.Contexts;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.QBuster;
using ObmeMex.Domain.Helpers;
using ObmeMex.Domain.Settings;
using ObmeMex.DAL;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Ui.Logic.Views.QBuster;
using ObmeMex.WcfClient;
using log4net;

namespace ObmeMex.Presenters.QBuster
{
	public class PagePayCheckPresenter : Presenter
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(PagePayCheckPresenter));
		private readonly IPayCheckView _currentView;

		/// <summary>
		/// Rebuilt from State by Activate and ClearPayCheck and set to null by Deactivate, so every
		/// handler that reads it relies on a successful Activate.
		/// </summary>
		private PayCheckContext _context;

		/// <summary>
		/// In-memory copy of the quantity mode, loaded in Activate and flipped by the QtyModeEvent
		/// handler; the stored setting remains the value that decides the next toggle.
		/// </summary>
		private PayCheckQtyMode _payCheckQtyMode;

		/// <summary>
		/// Created on each activation from the context's division; FindItem uses it to turn scanned
		/// text into BarcodeData.
		/// </summary>
		private QBusterBarcodeHelper _barcodeHelper;

		public override string PageTitle
		{
			get
			{
				return "Создание чека";
			}
		}

		public override ViewState ViewState
		{
			get
			{
				return ViewState.CreatePayCheck;
			}
		}

		/// <summary>
		/// Events are bound once here, while Activate and Deactivate may run many times over the
		/// presenter's life.
		/// </summary>
		public PagePayCheckPresenter(IPayCheckView currentView) : base(currentView)
		{
			if (currentView == null) {
				throw new ArgumentNullException("currentView");
			}
			_currentView = currentView;
			BindViewEvents();
		}
		/// <summary>
		/// If the context cannot be built, the error is shown and MoveBack leaves the page; the
		/// early return keeps the view from being filled with a missing context.
		/// </summary>
		public override void Activate(ViewState viewState)
		{
			try {
				_context = PayCheckContext.Create(base.State);
				_barcodeHelper = new QBusterBarcodeHelper(_context.Division);
			}
			catch (Exception ex) {
				Log.Error(ex.Message, ex);
                base.DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
				MoveBack();
				return;
			}
			using (new WaitCursor()) {
				ISettingsRepository settingsRepository = base.Container.ResolveSettingsRepository();
				// The sort object only drives the view's sort controls; GetPayCheckSortedItems
				// reads just the sort parameter and direction.
				PayCheckItemSortOrderObject sortObject = settingsRepository.GetSetting<PayCheckItemSortOrderObject>(SettingName.PayCheckItemSortOrderObject, PayCheckItemSortOrderObject.Article);
				PayCheckItemSortOrderParam sortParam = settingsRepository.GetSetting<PayCheckItemSortOrderParam>(SettingName.PayCheckItemSortOrderParam, PayCheckItemSortOrderParam.StateOfItems);
				SortOrder sortOrder = settingsRepository.GetSetting<SortOrder>(SettingName.PayCheckItemSortOrder, SortOrder.Ascending);
				_currentView.SetSortView(sortObject, sortParam, sortOrder);
				// The sort controls are set before the items, so the list appears under the
				// settings it was sorted by.
				_currentView.SetPayCheck(_context.PayCheck, GetPayCheckSortedItems());
				_payCheckQtyMode = settingsRepository.GetSetting<PayCheckQtyMode>(SettingName.PayCheckQtyMode, PayCheckQtyMode.Auto);
			}
			// A missing setting falls back to Auto, so a fresh install starts in automatic
			// quantity mode.
			if (_payCheckQtyMode == PayCheckQtyMode.Auto) {
				_currentView.SetAutoQtyMode();
				return;
			}
			_currentView.SetManualQtyMode();
		}
		private void BindViewEvents()
		{
			_currentView.DeleteEvent += delegate(object s, EventArgs e)
			{
				DeleteItem();
			};
			_currentView.BackEvent += delegate(object s, EventArgs e)
			{
                if (!base.DialogPresenter.ShowQuestion("Вы уверены, что желаете выйти из режима QBuster? Введённые данные будут удалены.", "Вопрос", false))
                {
                    return;
                }
				// Confirmation comes first, because dropping the check from State throws away
				// everything entered.
				base.State.Remove("PayCheck");
				MoveBack();
			};
			_currentView.EditEvent += delegate(object s, EventArgs e)
			{
				PayCheckItem selectedPayCheckItem = _currentView.GetSelectedPayCheckItem();
				if (selectedPayCheckItem == null) {
                    base.DialogPresenter.ShowInfoMessage("Сначала необходимо выбрать строку чека для редактирования её количества.");
					return;
				}
				// The edit page reads the chosen row from State under this key.
				base.State.AddOrReplaceState<PayCheckItem>("PayCheckItem", selectedPayCheckItem);
				MoveNext(Command.EditPayCheckItem);
			};
			_currentView.QtyModeEvent += delegate(object s, EventArgs e)
			{
				var settingsRepository = base.Container.ResolveSettingsRepository();
				// The toggle starts from the stored setting, not the field; if that setting is
				// neither Auto nor Manual, the field keeps its value and is written back
				// unchanged.
				switch (settingsRepository.GetSetting(SettingName.PayCheckQtyMode, PayCheckQtyMode.Auto)) {
				case PayCheckQtyMode.Auto:
					_payCheckQtyMode = PayCheckQtyMode.Manual;
					_currentView.SetManualQtyMode();
					break;
				case PayCheckQtyMode.Manual:
					_payCheckQtyMode = PayCheckQtyMode.Auto;
					_currentView.SetAutoQtyMode();
					break;
				}
				// The mode is stored as its enum name, while SaveSortOrder stores the sort
				// settings as numbers.
				settingsRepository.SetSetting(SettingName.PayCheckQtyMode, _payCheckQtyMode.ToString(CultureInfo.InvariantCulture));
			};
			_currentView.ClearEvent += delegate(object s, EventArgs e)
			{
				ClearPayCheck();
			};
			_currentView.SortEvent += delegate(object s, PayCheckItemSortEventArgs e)
			{
				using (new WaitCursor()) {
					// The sort must be saved before the list is rebuilt, because
					// GetPayCheckSortedItems reads the order back from the repository; in the
					// other order the list would be sorted by the previous choice.
					SaveSortOrder(e.SortObject, e.SortParam, e.SortOrder);
					_currentView.SetSortView(e.SortObject, e.SortParam, e.SortOrder);
					_currentView.SetPayCheck(_context.PayCheck, GetPayCheckSortedItems());
				}
			};
			_currentView.NextEvent += delegate(object s, EventArgs e)
			{
				PayCheckItem selectedPayCheckItem = _currentView.GetSelectedPayCheckItem();
				if (selectedPayCheckItem == null) {
					// With no row selected the key is removed, so the next page cannot pick up an
					// item left over from an earlier selection.
					base.State.Remove("PayCheckItem");
				}
				else {
					base.State.AddOrReplaceState<PayCheckItem>("PayCheckItem", selectedPayCheckItem);
				}
				MoveNext(Command.OpenPayCheckItemCreateMethodPage);
			};
			_currentView.TransmitEvent += delegate(object s, EventArgs e)
			{
				TransmitPayCheck();
			};
		}
		public override bool CanScan()
		{
			return true;
		}
		/// <summary>
		/// An empty PayCheck replaces the one in State, and the context is rebuilt from it; a
		/// failure here leaves the page just as a failed Activate does.
		/// </summary>
		private void ClearPayCheck()
		{
            if (!base.DialogPresenter.ShowQuestion("Вы уверены, что желаете начать ввод нового чека? Введённые данные будут удалены.", "Необратимая операция", false))
            {
                return;
            }
			try {
                base.State.AddOrReplaceState<PayCheck>("PayCheck", new PayCheck());
				_context = PayCheckContext.Create(base.State);
			}
			catch (Exception ex) {
				Log.Error(ex.Message, ex);
                base.DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
				MoveBack();
				return;
			}
			_currentView.SetPayCheck(_context.PayCheck, GetPayCheckSortedItems());
		}
		/// <summary>
		/// Returns null for a valid barcode and an error message otherwise. The layout is 15
		/// characters: the prefix "RRQ" in any case, a 3-character store code, a 2-character year,
		/// a 3-character day of year and a 4-character check code. For example, "RRQ012240351234"
		/// splits into 012, 24, 035 and 1234. Each part only has to pass DataConversion.TryConvert;
		/// the values are not range-checked.
		/// </summary>
		private static string Code128Validator(string s)
		{
			if (string.IsNullOrEmpty(s)) {
				return "ШК не должен быть пустой строкой.";
			}
			
			// The length is checked before any Substring call, so the fixed offsets below cannot
			// run past the end of the string.
			if (s.Length != 15) {
				return "ШК должен быть длиной ровно 15 символов.";
			}
			if (s.Substring(0, 3).ToUpper() != "RRQ") {
				return "Неправильный префикс ШК:" + s.Substring(0, 3).ToUpper() + ".";
			}
	
			int storeCode;
			if (!DataConversion.TryConvert(s.Substring(3, 3), out storeCode)) {
				return "Не удалось выделить из ШК код репликации магазина.";
			}
			
			int year;
			if (!DataConversion.TryConvert(s.Substring(6, 2), out year)) {
				return "Не удалось выделить из ШК год.";
			}
			int dayOfYear;
			if (!DataConversion.TryConvert(s.Substring(8, 3), out dayOfYear)) {
				return "Не удалось выделить из ШК день в году.";
			}
			int checkCode;
			if (!DataConversion.TryConvert(s.Substring(11, 4), out checkCode)) {
				return "Не удалось выделить из ШК код чека.";
			}
			return null;
		}
		/// <summary>
		/// Dropping the context means handlers that fire before the next Activate have no check to
		/// work on.
		/// </summary>
		public override void Deactivate(ViewState viewState)
		{
			((IView)_currentView).ClearView();
			_context = null;
		}
		/// <summary>
		/// The item is removed from the model first and then from the view. If either step throws,
		/// the list is rebuilt from the model, so the screen matches the check again.
		/// </summary>
		private void DeleteItem()
		{
			PayCheckItem selectedPayCheckItem = _currentView.GetSelectedPayCheckItem();
			if (selectedPayCheckItem == null) {
                base.DialogPresenter.ShowInfoMessage("Сначала укажите товар, который следует удалить.", "Операция невозможна.");
				return;
			}
			if (!base.DialogPresenter.ShowQuestion(string.Format("Вы уверены, что желаете удалить товар '{0}, {1}'?", selectedPayCheckItem.Assortment.ExtCode, selectedPayCheckItem.Assortment.Name), "Необратимая операция", false))
                {
                return;
            }
			using (WaitCursor waitCursor = new WaitCursor()) {
				try {
					_context.PayCheck.DeletePayCheckItem(selectedPayCheckItem);
					_currentView.DeletePayCheckItem(selectedPayCheckItem);
				}
				catch (Exception ex) {
					// The wait cursor is stopped before the error dialog so the user is not left
					// with a busy cursor while reading it.
					waitCursor.Stop();
					Log.Error("Ошибка удаления товара из визуального представления.", ex);
					base.DialogPresenter.ShowErrorMessage("Ошибка удаления товара из визуального представления. На работоспособность приложения это не повлияет, но сообщить разработчикам об этом факте надо.", ex);
					using (new WaitCursor()) {
						_currentView.SetPayCheck(_context.PayCheck, GetPayCheckSortedItems());
					}
				}
			}
		}
		/// <summary>
		/// Empty text gets the not-found message and focus goes back to the view. Otherwise the
		/// first item that matches the resolved barcode is selected, and
		/// Settings.AllowPayCheckManualInputExtCode decides what counts as a match.
		/// </summary>
		private void FindItem(string barcodeText)
		{
			if (string.IsNullOrEmpty(barcodeText)) {
                base.DialogPresenter.ShowInfoMessage(string.Format("Товар со ШК '{0}' не найден.", barcodeText));
				((IView)_currentView).SetFocus();
				return;
			}
			
			try {
				PayCheckItem payCheckItem;
				using (new WaitCursor()) {
					BarcodeData barcodeData = _barcodeHelper.FindBarcode(barcodeText);
					payCheckItem = _context.PayCheck.FindItems(barcodeData, Settings.AllowPayCheckManualInputExtCode).FirstOrDefault<PayCheckItem>();
					if (payCheckItem != null) {
						_currentView.SetSelectedPayCheckItem(payCheckItem);
					}
				}
				// The not-found message is shown only after the wait cursor is disposed.
				if (payCheckItem == null) {
                    base.DialogPresenter.ShowInfoMessage(string.Format("Товар со штрихкодом '{0}' не найден среди товаров чека.", barcodeText));
				}
			}
			catch (Exception ex) {
				Log.Error("Ошибка поиска товара по штрих-коду.", ex);
                base.DialogPresenter.ShowErrorMessage("Ошибка поиска товара по штрих-коду.", "Внутренняя ошибка.");
			}
		}
		/// <summary>
		/// The settings are read fresh on every call, so any list refresh follows the most recently
		/// saved sort.
		/// </summary>
		private IList<PayCheckItem> GetPayCheckSortedItems()
		{
			ISettingsRepository settingsRepository = base.Container.ResolveSettingsRepository();
			PayCheckItemSortOrderParam sortParam = settingsRepository.GetSetting<PayCheckItemSortOrderParam>(SettingName.PayCheckItemSortOrderParam, PayCheckItemSortOrderParam.StateOfItems);
			SortOrder sortOrder = settingsRepository.GetSetting<SortOrder>(SettingName.PayCheckItemSortOrder, SortOrder.Ascending);
			return _context.PayCheck.GetSortedItems(sortParam, sortOrder);
		}
		/// <summary>
		/// Disposes the check held in State, clears both State keys that other pages read, then
		/// navigates back.
		/// </summary>
		private void MoveBack()
		{
			RemovePayCheck();
			base.State.Remove("PayCheck");
			base.State.Remove("PayCheckItem");
			MoveNext(Command.Back);
		}
		protected override void OnScanEvent(ScanArgs e)
		{
			// Scans with no text are ignored here, so FindItem's empty-text branch is not reached
			// from a scan.
			if (string.IsNullOrEmpty(e.ScanData.Text)) {
				return;
			}
			FindItem(e.ScanData.Text);
		}
		private void RemovePayCheck()
		{
			PayCheck payCheck = base.State.GetOrDefault<PayCheck>("PayCheck");
			if (payCheck == null) {
				return;
			}
			payCheck.Dispose();
		}
		/// <summary>
		/// Each value is stored as its numeric byte value, formatted with the invariant culture.
		/// </summary>
		private void SaveSortOrder(PayCheckItemSortOrderObject sortObject, PayCheckItemSortOrderParam sortParam, SortOrder sortOrder)
		{
			ISettingsRepository settingsRepository = base.Container.ResolveSettingsRepository();
			settingsRepository.SetSetting(SettingName.PayCheckItemSortOrderObject, ((byte)sortObject).ToString(CultureInfo.InvariantCulture));
			settingsRepository.SetSetting(SettingName.PayCheckItemSortOrderParam, ((byte)sortParam).ToString(CultureInfo.InvariantCulture));
			settingsRepository.SetSetting(SettingName.PayCheckItemSortOrder, ((byte)sortOrder).ToString(CultureInfo.InvariantCulture));
		}
        /// <summary>
        /// Sending requires at least one item and a confirmation. It may also require a valid
        /// barcode for the check, and without the license it requires a small check. The send runs
        /// inside ShowTransmit, and the page moves on only when the server reports no errors.
        /// </summary>
        private void TransmitPayCheck()
        {
            if (_context.PayCheck.ItemsCount < 1)
            {
                DialogPresenter.ShowInfoMessage(
                    "Для того, чтобы зафиксировать чек, в нём должен быть хотя бы один товар.");
                return;
            }
            if (!DialogPresenter.ShowQuestion(
                "Вы уверены, что желаете зафиксировать предварительный чек на сервере?.", "Передача пред. чеков."))
            {
                return;
            }

            // A null barcode means no barcode was asked for, and the send below then uses the call
            // without extra parameters.
            string payCheckBarcode = null;
            int payCheckCode = -1;

            if (Settings.AskPayCheckBarcode)
            {
                // The input is checked with Code128Validator; an empty or null result stops the
                // send.
                payCheckBarcode = DialogPresenter.ShowInput("Введите ШК чека:", "ШК чека", false, null, Code128Validator);
                if (string.IsNullOrEmpty(payCheckBarcode))
                {
                    DialogPresenter.ShowInfoMessage("Вы указали не верный ШК чека. Чек не зафиксирован.");
                    return;
                }
                try
                {
                    // The check code is read from the same offset the validator checked, for
                    // example "1234" from "RRQ012240351234"; the try block also covers a string
                    // too short for Substring.
                    if (!DataConversion.TryConvert(payCheckBarcode.Substring(11, 4), out payCheckCode))
                    {
                        DialogPresenter.ShowErrorMessage(
                            String.Format("Не удалось выделить из ШК '{0}' код чека. Чек не зафиксирован.", payCheckBarcode));
                        return;
                    }
                }
                catch (Exception ex)
                {
                    Log.Error(String.Format("Не удалось выделить из ШК '{0}' код чека. Чек не зафиксирован.", payCheckBarcode), ex);
                    DialogPresenter.ShowErrorMessage(String.Format("Не удалось выделить из ШК '{0}' код чека. Чек не зафиксирован.", payCheckBarcode));
                    return;
                }
                _currentView.ToString();
            }

            // Without the license only small checks may be sent. A check totalling 150 with 3
            // items is refused, and so is one totalling 80 with 11 items.
            if (NoLicense(LicensedFunctions.TransmitPayChecks))
            {
                var totalSum = _context.PayCheck.TotalSum;
                var itemsCount = _context.PayCheck.ItemsCount;
                if (totalSum > 100 || itemsCount > 10)
                {
                    DialogPresenter.ShowErrorMessage(
                       "Данная функция не лицензирована. По-этому передача данных ограничена суммой не более 100р или 10ед.");
                    return;
                }
            }
            _currentView.Refresh();
            try
            {
                var externalDataSource = Container.ResolveExternalDataSource();
                var validations = new List<Validation>();

                // A one-element array lets the transmit callback report failure back to this
                // method.
                var succeeded = new [] { true };
                DialogPresenter.ShowTransmit("Передаю пред. чек.",
                    externalDataSource,
                    () =>
                    {
                        // The serialized stream is disposed as soon as the send returns.
                        using (var payCheckStream =
                            new DataSerializer((stream) =>
                                Serializer.SerializePayCheck(_context.PayCheck, stream))
                            )
                        {
                            DocumentSaveResult saveResult;
                            if (string.IsNullOrEmpty(payCheckBarcode))
                            {
                                saveResult = externalDataSource.SendPayCheck(payCheckStream);
                            }
                            else
                            {
                                saveResult = externalDataSource.SendPayCheck(
                                    payCheckStream,
                                    new KeyValuePair<string, string>("payCheckBarcode", payCheckBarcode),
                                    new KeyValuePair<string, string>("payCheckCode", payCheckCode.ToString(CultureInfo.InvariantCulture)
                                ));
                            }
                            // Validations are collected even when the send partly fails, so they
                            // can be shown after the transmit dialog closes.
                            validations.AddRange(saveResult.Validations);
                            var number = saveResult.Params["number"];
                            int numericPayCheckNumber;
                            // A numeric number is padded to four digits, so "42" becomes "0042";
                            // any other text is kept as it is.
                            if (DataConversion.TryConvert(number, out numericPayCheckNumber))
                            {
                                number = numericPayCheckNumber.ToString("0000");
                            }
                            _context.PayCheck.Number = number;

                            //Обработка старых сервисов...
                            try
                            {
                                // A missing number with no validation errors is treated as an
                                // outdated server and raised as an error. The catch marks the send
                                // as failed and rethrows, so the error leaves the callback.
                                if (number == null && !saveResult.ValidationHasErrors)
                                {
                                    throw new InvalidOperationException(
                                        "Установлен старый сервис обслуживания Mobile2015. Чтобы QBuster корректно работал, нужно обновить сервис до более поздней версии (не менее 2.25.0.0).");
                                }

                                if (saveResult.ValidationHasErrors)
                                {
                                    succeeded[0] = false;
                                }
                            }
                            catch (Exception)
                            {
                                succeeded[0] = false;
                                throw;
                            }
                        }
                    });
                // Server validations are shown whether or not the send succeeded.
                if (validations.Count > 0)
                {
                    DialogPresenter.ShowValidations("Пред. чеки.", validations);
                }
                // Only a send with no validation errors and no exceptions leaves the page.
                if (succeeded[0])
                {
                    MoveNext(Command.TransmittedSuccessfully);
                }
            }
            catch (MobileCommException ex)
            {
                Log.Error(String.Format("Ошибка отправки предварительного чека: {0}.", ex.Message), ex);
                DialogPresenter.ShowErrorMessage(String.Format("Ошибка отправки предварительного чека: {0}.", ex.Message), ex);
            }
            catch (ObmeMex.Domain.Helpers.OperationCanceledException)
            {
                // A cancelled transmit only shows a notice; the check stays on the page and can be
                // sent again.
                DialogPresenter.ShowInfoMessage(
                    "Предварительный чек не отправлен, т.к. операция отменена.", "Операция отменена.");
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка отправки предварительного чека.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка отправки предварительного чека.", ex);
            }
        }
		public override bool UsesScanner()
		{
			return true;
		}
	}
}

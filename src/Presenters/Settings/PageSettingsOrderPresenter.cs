/*
 * Backs the order-settings page. Activate loads the maximum order quantity, the item show mode and
 * three flags from Settings into the view. Save validates the view, writes each value as a string
 * through the settings repository, rebuilds the view state machine and moves to the root. Back
 * compares the view against Settings and asks for confirmation only when something differs.
 * Deactivate keeps no state to release, because Activate reloads every field.
 */
namespace ObmeMex.Presenters.Settings {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using ObmeMex.Domain.Settings;
    using ObmeMex.Dtos.Conversion;
    using ObmeMex.Presenters;
    using ObmeMex.Ui.Logic;
    using ObmeMex.Ui.Logic.Views.Settings;
    using log4net;

    using ObmeMex.Ui.Logic.ViewStates;

    /// <summary>
    /// Представлениие страницы "Настройки"
    /// </summary>
    public class PageSettingsOrderPresenter : Presenter
    {
        /// <summary>
        /// One logger is shared by every instance of this presenter.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageSettingsOrderPresenter));

        /// <summary>
        /// Режимы отображения количества товара для заказа
        /// </summary>
        private readonly List<DropDownListElement> _orderItemsShowModeElements;

        private readonly IPageSettingsOrderView _currentView;

        /// <summary>
        /// Compares view text with invariant-formatted Settings text, not numbers. So if the stored
        /// maximum formats as "5", a view value of "5.0" still counts as a change. A missing
        /// show-mode selection also counts as a change.
        /// </summary>
        private bool HaveSettingsChanged
        {
            get
            {
                return _currentView.MaximumQuantityForOrder != Settings.MaximimQuantityForOrder.ToString(CultureInfo.InvariantCulture) ||
                    _currentView.OrderItemsShowMode == null || _currentView.OrderItemsShowMode.Id != (int)Settings.OrderItemsShowMode ||
                    _currentView.AllowManualInputBarcode != Settings.AllowOrderManualInputBarcode ||
                    _currentView.AllowManualInputExtCode != Settings.AllowOrderManualInputExtCode ||
                    _currentView.RoundToMpp != Settings.RoundToMpp;
            }
        }

#region IPresenter implementation

        /// <summary>
        /// Заголовок страницы
        /// </summary>
        public override string PageTitle
        {
            get { return "Настройки заказов"; }
        }

        /// <summary>
        /// Страница соответствующая данному представлению презентора
        /// </summary>
        public override ViewState ViewState
        {
            get { return ViewState.PageContinueSettingsRetulenOrder; }
        }

#endregion

        public PageSettingsOrderPresenter(IPageSettingsOrderView currentView)
            : base(currentView)
        {
            _currentView = currentView;

            // Each element's Id is the enum value cast to int. That is what Activate and
            // HaveSettingsChanged match against Settings and what Save stores.
            _orderItemsShowModeElements = new List<DropDownListElement>
            {
                new DropDownListElement((int)OrderItemShowMode.List, "Список"),
                new DropDownListElement((int)OrderItemShowMode.Table, "Таблица"),
            };

            // Привязываем полученные события
            BindViewEvents();
        }

#region IPresenter implementation

        /// <summary>
        /// При показе страницы
        /// </summary>
        public override void Activate(ViewState viewState)
        {
            // Invariant formatting produces the same text HaveSettingsChanged builds, so an
            // untouched field is not reported as changed.
            _currentView.MaximumQuantityForOrder = Settings.MaximimQuantityForOrder.ToString(CultureInfo.InvariantCulture);
            // The list is filled before the selection is set, so the selected value is one of its
            // elements.
            _currentView.SetOrderItemsShowMode(_orderItemsShowModeElements);
            // Becomes null when the stored mode matches neither element; ValidateView then blocks
            // saving until a mode is picked.
            _currentView.OrderItemsShowMode = _orderItemsShowModeElements.FirstOrDefault(obj => obj.Id == (int)Settings.OrderItemsShowMode);
            _currentView.AllowManualInputBarcode = Settings.AllowOrderManualInputBarcode;
            _currentView.AllowManualInputExtCode = Settings.AllowOrderManualInputExtCode;
            _currentView.RoundToMpp = Settings.RoundToMpp;
        }

#endregion

        /// <summary>
        /// Привязка представления к событиям
        /// </summary>
        private void BindViewEvents()
        {
            // При сохранении настроек
            _currentView.SaveEvent += (s, e) =>
            {
                var settings = Container.ResolveSettingsRepository();

                // Validation failures have already shown a message, so the page stays open and
                // nothing is written.
                if (!ValidateView())
                {
                    return;
                }

                try
                {
                    // The return value is not checked here, because ValidateView has just
                    // converted the same text successfully.
                    DataConversion.TryConvert(_currentView.MaximumQuantityForOrder, out decimal maximum);
                    settings.SetSetting(SettingName.MaximimQuantityForOrder, maximum.ToString(CultureInfo.InvariantCulture));
                    settings.SetSetting(SettingName.OrderItemsShowMode, (_currentView.OrderItemsShowMode.Id).ToString(CultureInfo.InvariantCulture));
                    settings.SetSetting(SettingName.AllowOrderManualInputBarcode, _currentView.AllowManualInputBarcode.ToString(CultureInfo.InvariantCulture));
                    settings.SetSetting(SettingName.AllowOrderManualInputExtCode, _currentView.AllowManualInputExtCode.ToString(CultureInfo.InvariantCulture));
                    // Boolean ToString gives "True" or "False" in every culture, so no culture
                    // argument is needed.
                    settings.SetSetting(SettingName.RoundToMpp, _currentView.RoundToMpp.ToString());
                }
                catch (Exception ex)
                {
                    DialogPresenter.ShowErrorMessage("Ошибка сохранения настроек.");
                    Log.Error("Ошибка сохранения настроек.", ex);
                }

                Container.ResolveViewStateMachine().Rebuild();

                MoveNext(Command.MoveRoot);
            };

            // При отмене
            _currentView.BackEvent += (s, e) =>
            {
                // Answering no to the question keeps the user on the page with the unsaved values.
                if (HaveSettingsChanged && !DialogPresenter.ShowQuestion("Выйти без сохранения настроек?", "Вопрос"))
                {
                    return;
                }

                MoveNext(Command.MoveBack);
            };
        }

        /// <summary>
        /// При уходе со страницы
        /// </summary>
        public override void Deactivate(ViewState viewState)
        {
        }

        /// <summary>
        /// Проверка представления на корректность введённых данных
        /// </summary>
        /// <returns>Результат проверки</returns>
        private bool ValidateView()
        {
            try
            {
                if (!DataConversion.TryConvert(_currentView.MaximumQuantityForOrder, out decimal maximum) || maximum < 0)
                {
                    DialogPresenter.ShowInfoMessage("Максимальное количество товара в заказе должно быть положительным числом, либо нулём.", "Ошибка");
                    return false;
                }

                if (_currentView.OrderItemsShowMode == null)
                {
                    DialogPresenter.ShowInfoMessage("Не указан режим отображения товарных частей заказов.", "Ошибка");
                    return false;
                }
            }
            catch
            {
                DialogPresenter.ShowInfoMessage("Максимальное количество товара в заказе должно быть положительным числом, либо нулём.", "Ошибка");
                return false;
            }

            return true;
        }
    }
}

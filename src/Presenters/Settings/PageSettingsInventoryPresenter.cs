/*
 * Presents the inventory settings page: fills the view from the current Settings values, saves
 * edited values to the settings repository, and guards leaving with unsaved edits. Activate first
 * loads each fixed option list and then selects the item whose id equals the stored setting's
 * integer value. The constructor wires the Save and Back handlers once. Save validates, writes
 * each value as an invariant-culture string, rebuilds the view state machine and moves on with the
 * System command. Back compares the view with Settings and asks for confirmation before moving on
 * with Cancel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using log4net;
using ObmeMex.Domain.Settings;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Views.Settings;
using ObmeMex.Ui.Logic.ViewStates;

namespace ObmeMex.Presenters.Settings
{
    public class PageSettingsInventoryPresenter : Presenter
    {
        #region Поля

        private static readonly ILog Log = LogManager.GetLogger(typeof(PageSettingsInventoryPresenter));
        /// <summary>
        /// Options for the price display mode; the selected id is stored directly as the setting
        /// value.
        /// </summary>
        private readonly List<DropDownListElement> _inventoryElements;
        private readonly List<DropDownListElement> _inventoryItemsShowModeElements;
        private readonly List<DropDownListElement> _defaultQtyModeElements;
        private readonly IPageSettingsInventoryView _currentView;

        /// <summary>
        /// Compares every edited value with the stored one. The maximum quantity is compared as
        /// text, so entering "10.0" when the stored value formats as "10" counts as a change. A
        /// missing selection in either drop-down also counts as a change.
        /// </summary>
        private bool HaveSettingsChanged
        {
            get
            {
                if ((_currentView.PriceDisplayModeInventorySelected != (int)Settings.PriceDisplayInventory) ||
                    (_currentView.MaximumQuantityForInventory != Settings.MaximumQuantityForInventory.ToString(CultureInfo.InvariantCulture)) ||
                   ((_currentView.InventoryItemsShowMode == null) || (_currentView.InventoryItemsShowMode.Id != (int)Settings.InventoryItemsShowMode)) ||
                   ((_currentView.DefaultQtyMode == null) || (_currentView.DefaultQtyMode.Id != (int)Settings.InventoryDefaultQtyMode)) ||
                    (_currentView.AllowManualInputBarcode != Settings.AllowInventoryManualInputBarcode) ||
                    (_currentView.AllowManualInputExtCode != Settings.AllowInventoryManualInputExtCode))
                {
                    return true;
                }
                return false;
            }
        }
        #endregion
        
        #region Свойства

        /// <summary>
        /// Заголовок страницы.
        /// </summary>
        public override string PageTitle
        {
            get { return "Настройки инвентаризаций"; }
        }

        /// <summary>
        /// Экранное состояние презентера.
        /// </summary>
        public override ViewState ViewState
        {
            get { return ViewState.PageSettingsInventory; }
        }

        #endregion
        #region Конструктор

        /// <summary>
        /// Конструктор презентера настроек инвентаризаций.
        /// </summary>
        /// <param name="currentView">Экранная форма.</param>
        public PageSettingsInventoryPresenter(IPageSettingsInventoryView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            // The ids in these lists must match the integer values of the matching settings,
            // because Activate and HaveSettingsChanged look items up by id; a stored value with no
            // matching id leaves that drop-down without a selection.
            _inventoryElements = new List<DropDownListElement>
                {
                    new DropDownListElement(0, "Не показывать"),
                    new DropDownListElement(1, "Показывать")
                };
            _inventoryItemsShowModeElements = new List<DropDownListElement>
                {
                    new DropDownListElement(0, "Список"),
                    new DropDownListElement(1, "Таблица")
                };
            _defaultQtyModeElements = new List<DropDownListElement>
                {
                    new DropDownListElement(0, "Замена"),
                    new DropDownListElement(1, "Сложение"),
                    new DropDownListElement(2, "Однократное вычитание"),
                    new DropDownListElement(3, "Постоянное вычитание")
                };

            // Handlers are attached only here, so each presenter instance subscribes once, however
            // many times it is activated.
            BindViewEvents();
        }

        #endregion
        #region Методы

        /// <summary>
        /// Перейти на активное экранное представление.
        /// </summary>
        /// <param name="viewState">Предыдущее экранное представление.</param>
        public override void Activate(ViewState viewState)
        {
            // Each option list is set before its selection, so the selected item is one of the
            // list's own instances.
            _currentView.SetPriceDisplayModeInventoryElements(_inventoryElements);
            _currentView.MaximumQuantityForInventory = Settings.MaximumQuantityForInventory.ToString(CultureInfo.InvariantCulture);
            _currentView.PriceDisplayModeInventorySelected = (int)Settings.PriceDisplayInventory;
            _currentView.SetInventoryItemsShowMode(_inventoryItemsShowModeElements);
            // FirstOrDefault gives null when no id matches, leaving the drop-down empty;
            // ValidateView then blocks saving until a mode is picked.
            _currentView.InventoryItemsShowMode = _inventoryItemsShowModeElements.FirstOrDefault(obj => obj.Id == (int)Settings.InventoryItemsShowMode);
            _currentView.SetDefaultQtyModes(_defaultQtyModeElements);
            _currentView.DefaultQtyMode = _defaultQtyModeElements.FirstOrDefault(obj => obj.Id == (int)Settings.InventoryDefaultQtyMode);
            _currentView.AllowManualInputBarcode = Settings.AllowInventoryManualInputBarcode;
            _currentView.AllowManualInputExtCode = Settings.AllowInventoryManualInputExtCode;
        }

        /// <summary>
        /// Привязка обработчиков событий экранной формы.
        /// </summary>
        private void BindViewEvents()
        {
            _currentView.SaveEvent +=
                (sender, args) =>
                    {
                        var repository = Container.ResolveSettingsRepository();
                        // ValidateView shows its own message; on failure nothing is saved and the
                        // page stays open.
                        if (!ValidateView())
                        {
                            return;
                        }
                        try
                        {
                            // The conversion result is not checked again because ValidateView has
                            // just accepted the same text; rewriting the parsed decimal stores it
                            // in invariant format whatever separator the user typed.
                            DataConversion.TryConvert(_currentView.MaximumQuantityForInventory, out decimal maximum);
                            // Settings are written one at a time; if a later write throws, the
                            // earlier ones have already been passed to the repository and are not
                            // undone here.
                            repository.SetSetting(
                                SettingName.PriceDisplayInventory,
                                _currentView.PriceDisplayModeInventorySelected.ToString(CultureInfo.InvariantCulture));
                            repository.SetSetting(
                                SettingName.MaximumQuantityForInventory,
                                maximum.ToString(CultureInfo.InvariantCulture));
                            repository.SetSetting(
                                SettingName.InventoryItemsShowMode,
                                _currentView.InventoryItemsShowMode.Id.ToString(CultureInfo.InvariantCulture));
                            repository.SetSetting(
                                SettingName.InventoryDefaultQtyMode,
                                _currentView.DefaultQtyMode.Id.ToString(CultureInfo.InvariantCulture));
                            // Boolean flags are stored as their invariant text, "True" or "False".
                            repository.SetSetting(
                                SettingName.AllowInventoryManualInputBarcode,
                                _currentView.AllowManualInputBarcode.ToString(CultureInfo.InvariantCulture));
                            repository.SetSetting(
                                SettingName.AllowInventoryManualInputExtCode,
                                _currentView.AllowManualInputExtCode.ToString(CultureInfo.InvariantCulture));
                        }
                        catch (Exception ex)
                        {
                            DialogPresenter.ShowErrorMessage("Ошибка сохранения настроек.");
                            Log.Error("Ошибка сохранения настроек.", ex);
                        }
                        // The state machine is rebuilt and the page is left whether the writes
                        // succeeded or failed.
                        Container.ResolveViewStateMachine().Rebuild();
                        MoveNext(Ui.Logic.ViewStates.Command.System);
                    };
            _currentView.BackEvent +=
                (sender, args) =>
                    {
                        // With no changes the page is left at once; with changes, a negative
                        // answer keeps the user on the page.
                        if (HaveSettingsChanged && !DialogPresenter.ShowQuestion("Выйти без сохранения настроек?", "Вопрос"))
                        {
                            return;
                        }
                        MoveNext(Ui.Logic.ViewStates.Command.Cancel);
                    };
        }

        /// <summary>
        /// Покинуть активное экранное представление.
        /// </summary>
        /// <param name="viewState">Следующее экранное представление.</param>
        public override void Deactivate(ViewState viewState)
        {
        }

        /// <summary>
        /// Rules: the maximum quantity must parse as a decimal and be zero or more, so "0" passes
        /// and "-1" fails; a list/table display mode must be selected. Any exception while reading
        /// or converting the view is reported with the quantity message and rejects the input.
        /// </summary>
        private bool ValidateView()
        {
            try
            {
                if (!DataConversion.TryConvert(_currentView.MaximumQuantityForInventory, out decimal maximum) || maximum < 0)
                {
                    DialogPresenter.ShowInfoMessage("Максимальное количество товара в инвентаризационной описи должно быть положительным числом, либо нулём.", "Ошибка");
                    return false;
                }
                if (_currentView.InventoryItemsShowMode == null)
                {
                    DialogPresenter.ShowInfoMessage("Не указан режим отображения товарных частей описей.", "Ошибка");
                    return false;
                }
                return true;
            }
            catch
            {
                DialogPresenter.ShowInfoMessage("Максимальное количество товара в инвентаризационной описи должно быть положительным числом, либо нулём.", "Ошибка");
                return false;
            }
        }
        #endregion
    }
}

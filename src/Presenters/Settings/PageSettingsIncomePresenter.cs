/*
 * Settings page for incomes. Activate copies the current values from Settings into the view,
 * filling each dropdown from the fixed element lists held here. Save runs ValidateView, then
 * writes every value to the settings repository as an invariant-culture string. It then rebuilds
 * the view state machine and moves on with Ok. Back compares the view against Settings through
 * HaveSettingsChanged and asks for confirmation before leaving with unsaved edits.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Settings;
using log4net;
using ObmeMex.Domain.Settings;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Presenters;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Presenters.Settings
{
    public class PageSettingsIncomePresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof (PageSettingsIncomePresenter));

        /// <summary>
        /// Each element's Id is the integer form of the matching price display setting. Activate
        /// selects by that integer, and Save stores the selected integer.
        /// </summary>
        private readonly List<DropDownListElement> _incomeNoAddElements = new List<DropDownListElement>
                                                                              {
                                                                                  new DropDownListElement(0, @"Не показывать"),
                                                                                  new DropDownListElement(1,
                                                                                                          @"Показывать и не редактир."),
                                                                                  new DropDownListElement(2,
                                                                                                          @"Показывать и редактир.")
                                                                              };

        private readonly List<DropDownListElement> _incomeAddElements = new List<DropDownListElement>
                                                                            {
                                                                                new DropDownListElement(0,
                                                                                                        @"Не показывать"),
                                                                                new DropDownListElement(1,
                                                                                                        @"Показывать и не редактир."),
                                                                                new DropDownListElement(2,
                                                                                                        @"Показывать и редактир.")
                                                                            };

        /// <summary>
        /// Ids are compared with the integer value of Settings.IncomeItemsShowMode. If a stored
        /// value has no matching Id, FirstOrDefault leaves the selection null.
        /// </summary>
        private readonly List<DropDownListElement> _incomeItemsShowModeElements = new List<DropDownListElement>
                                                                                      {
                                                                                          new DropDownListElement(0,
                                                                                                                  @"Список"),
                                                                                          new DropDownListElement(1,
                                                                                                                  @"Таблица")
                                                                                      };

        /// <summary>
        /// Ids are compared with the integer value of Settings.IncomeDefaultQtyMode, and only the
        /// Id of the selected element is saved.
        /// </summary>
        private readonly List<DropDownListElement> _defaultQtyModeElements = new List<DropDownListElement>
                                                                                 {
                                                                                     new DropDownListElement(0,
                                                                                                             @"Замена"),
                                                                                     new DropDownListElement(1,
                                                                                                             @"Сложение"),
                                                                                     new DropDownListElement(2,
                                                                                                             @"Однократное вычитание"),
                                                                                     new DropDownListElement(3,
                                                                                                             @"Постоянное вычитание")
                                                                                 };


        /// <summary>
        /// The Ids are not the quantities shown: Id 0 is labelled 1 and Id 1 is labelled 0. Only
        /// the Id is saved and compared with Settings.IncomeItemDefaultNewQty.
        /// </summary>
        private readonly List<DropDownListElement> _defaultNewQtyElements = new List<DropDownListElement>
                                                                                 {
                                                                                     new DropDownListElement(0,
                                                                                                             @"1"),
                                                                                     new DropDownListElement(1,
                                                                                                             @"0"),
                                                                                 };

        private readonly IPageSettingsIncomeView _currentView;

        public override string PageTitle
        {
            get { return @"Настройки приходов"; }
        }

        public override ViewState ViewState
        {
            get { return ViewState.PageSettingsIncome; }
        }

        public PageSettingsIncomePresenter(IPageSettingsIncomeView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            BindViewEvents();
        }

        public override void Activate(ViewState viewState)
        {
            // The maximum is shown as an invariant-culture string. HaveSettingsChanged compares
            // the same form, so the field starts out unchanged.
            _currentView.MaximumQuantityForIncoming = Settings.MaximimQuantityForIncoming.ToString(CultureInfo.InvariantCulture);
            _currentView.SetPriceDisplayModeIncomeWithNoAddElements(_incomeNoAddElements);
            _currentView.PriceDisplayModeIncomeWithNoAddSelected = (int) Settings.PriceDisplayIncomeWithNoAdd;
            _currentView.SetPriceDisplayModeIncomeWithAddElements(_incomeAddElements);
            _currentView.PriceDisplayModeIncomeWithAddSelected = (int) Settings.PriceDisplayIncomeWithAdd;
            _currentView.SetInvoiceItemsShowMode(_incomeItemsShowModeElements);
            // Stays null when no element's Id matches the stored value. ValidateView then blocks
            // saving until one is chosen.
            _currentView.IncomeItemsShowMode =
                _incomeItemsShowModeElements.FirstOrDefault(obj => obj.Id == (int) Settings.IncomeItemsShowMode);

            _currentView.SetDefaultQtyModes(_defaultQtyModeElements);
            _currentView.DefaultQtyMode =
                _defaultQtyModeElements.FirstOrDefault(obj => obj.Id == (int)Settings.IncomeDefaultQtyMode);

            _currentView.SetDefaultNewItemQty(_defaultNewQtyElements);
            _currentView.NewItemQty =
                _defaultNewQtyElements.FirstOrDefault(obj => obj.Id == (int) Settings.IncomeItemDefaultNewQty);


            _currentView.AllowManualInputBarcode = Settings.AllowIncomeManualInputBarcode;
            _currentView.AllowManualInputExtCode = Settings.AllowIncomeManualInputExtCode;
            _currentView.AllowManualIncomeCreate = Settings.AllowManualIncomeCreate;
            _currentView.HighlightIncomePrice = Settings.HighlightIncomePrice;
            _currentView.HighlightIncomeCountTotal = Settings.HighlightIncomeCountTotal;

        }

        private void BindViewEvents()
        {
            // Nothing is written unless ValidateView passes. If a write throws, the error is shown
            // and logged, but the state machine is still rebuilt and the page still moves on with
            // Ok. Settings written before the failure stay stored.
            _currentView.SaveEvent += (s, e) =>
            {
                var repository = Container.ResolveSettingsRepository();

                if (!ValidateView())
                {
                    return;
                }
                try
                {
                    repository.SetSetting(SettingName.PriceDisplayIncomeWithNoAdd,
                        _currentView.PriceDisplayModeIncomeWithNoAddSelected.ToString(CultureInfo.InvariantCulture));

                    repository.SetSetting(SettingName.PriceDisplayIncomeWithAdd,
                        _currentView.PriceDisplayModeIncomeWithAddSelected.ToString(CultureInfo.InvariantCulture));

                    // ValidateView has already checked that this text parses, so the ignored
                    // result of TryConvert is not needed here.
                    DataConversion.TryConvert(_currentView.MaximumQuantityForIncoming, out decimal maximum);
                    repository.SetSetting(SettingName.MaximimQuantityForIncoming,
                        maximum.ToString(CultureInfo.InvariantCulture));

                    repository.SetSetting(SettingName.IncomeItemsShowMode,
                        _currentView.IncomeItemsShowMode.Id.ToString(CultureInfo.InvariantCulture));

                    repository.SetSetting(SettingName.IncomeDefaultQtyMode,
                        _currentView.DefaultQtyMode.Id.ToString(CultureInfo.InvariantCulture));

                    repository.SetSetting(SettingName.AllowIncomeManualInputBarcode,
                        _currentView.AllowManualInputBarcode.ToString(CultureInfo.InvariantCulture));

                    repository.SetSetting(SettingName.AllowIncomeManualInputExtCode,
                        _currentView.AllowManualInputExtCode.ToString(CultureInfo.InvariantCulture));

                    repository.SetSetting(SettingName.AllowManualIncomeCreate,
                        _currentView.AllowManualIncomeCreate.ToString(CultureInfo.InvariantCulture));

                    repository.SetSetting(SettingName.HighlightIncomePrice,
                        _currentView.HighlightIncomePrice.ToString(CultureInfo.InvariantCulture));

                    repository.SetSetting(SettingName.HighlightIncomeCountTotal,
                        _currentView.HighlightIncomeCountTotal.ToString(CultureInfo.InvariantCulture));

                    repository.SetSetting(SettingName.IncomeItemDefaultNewQty,
                        _currentView.NewItemQty.Id.ToString(CultureInfo.InvariantCulture));
                }
                catch (Exception exc)
                {
                    DialogPresenter.ShowErrorMessage("Ошибка сохранения настроек.");
                    Log.Error("Ошибка сохранения настроек.", exc);
                }
                // Rebuilding lets the state machine pick up the newly stored settings before the
                // page moves on.
                Container.ResolveViewStateMachine().Rebuild();
                MoveNext(Command.Ok);
            };

            // Leaves without asking when nothing differs from the stored settings. Otherwise it
            // leaves only if the user confirms exiting without saving.
            _currentView.BackEvent += (s, e) =>
                                          {
                                              if (HaveSettingsChanged)
                                              {
                                                  if (!DialogPresenter.ShowQuestion(@"Выйти без сохранения настроек?", @"Вопрос"))
                                                      return;
                                              }
                                              MoveNext(Command.Back);
                                          };
        }

        /// <summary>
        /// True when any field differs from Settings. A null dropdown selection counts as changed.
        /// The maximum is compared as text, so typing 5.0 where 5 is stored also counts as changed.
        /// </summary>
        private bool HaveSettingsChanged
        {
            get
            {
                if (
                    _currentView.MaximumQuantityForIncoming == Settings.MaximimQuantityForIncoming.ToString(CultureInfo.InvariantCulture) &&
                    _currentView.PriceDisplayModeIncomeWithNoAddSelected == (int) Settings.PriceDisplayIncomeWithNoAdd &&
                    _currentView.PriceDisplayModeIncomeWithAddSelected == (int) Settings.PriceDisplayIncomeWithAdd &&
                    _currentView.IncomeItemsShowMode != null &&
                    _currentView.IncomeItemsShowMode.Id == (int)Settings.IncomeItemsShowMode &&
                    _currentView.DefaultQtyMode != null &&
                    _currentView.DefaultQtyMode.Id == (int) Settings.IncomeDefaultQtyMode &&
                    _currentView.AllowManualInputBarcode == Settings.AllowIncomeManualInputBarcode &&
                    _currentView.AllowManualInputExtCode == Settings.AllowIncomeManualInputExtCode &&
                    _currentView.AllowManualIncomeCreate == Settings.AllowManualIncomeCreate &&
                    _currentView.HighlightIncomePrice == Settings.HighlightIncomePrice &&
                    _currentView.HighlightIncomeCountTotal == Settings.HighlightIncomeCountTotal &&
                    _currentView.NewItemQty != null &&
                    _currentView.NewItemQty.Id == (int)Settings.IncomeItemDefaultNewQty
                    )
                {
                    return false;
                }
                return true;
            }
        }

        public override void Deactivate(ViewState viewState)
        {
          
        }


        /// <summary>
        /// Requires the maximum to parse as a decimal of zero or more. For example, 0 passes and -1
        /// fails. Both the show mode and the default quantity mode must also be selected. The new
        /// item quantity selection is not checked here.
        /// </summary>
        private bool ValidateView()
        {
            try
            {
                if (!DataConversion.TryConvert(_currentView.MaximumQuantityForIncoming, out decimal maximum) || maximum < 0)
                {
                    DialogPresenter.ShowInfoMessage(@"Максимальное количество товара в накладной должно быть положительным числом, либо нулём.",
                        @"Ошибка");
                    return false;
                }
                else
                {
                    if(_currentView.IncomeItemsShowMode == null)
                    {
                        DialogPresenter.ShowInfoMessage(@"Не указан режим отображения товарных частей приходов.",
                        @"Ошибка");
                        return false;
                    }

                    if (_currentView.DefaultQtyMode == null)
                    {
                        DialogPresenter.ShowInfoMessage(@"Не указан режим работы с количеством по-умолчанию.", @"Ошибка");
                        return false;
                    }
                    return true;
                }
            }
            catch
            {
                DialogPresenter.ShowInfoMessage(@"Максимальное количество товара в накладной должно быть положительным числом, либо нулём.",
                        @"Ошибка");
                return false;
            }
        }
    }
}

/*
 * Drives the restrictions settings page, where two drop-down lists choose the quantity-control
 * mode for countable items and for weight items. The constructor subscribes to the view's save and
 * back events once, and each Activate refills both lists and preselects the values held in
 * Settings. Saving writes both selections to the settings repository as invariant-culture integer
 * strings and then leaves with Command.Back. Leaving without saving asks for confirmation only
 * when HaveSettingsChanged reports a difference from Settings.
 */
using System.Collections.Generic;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Presenters.Settings
{
    public class PageSettingsRestrictionsPresenter : Presenter
    {
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(PageSettingsRestrictionsPresenter));
        #region Private vars

        private readonly IPageSettingsRestrictionsView _currentView;

        #endregion Private vars

        #region Private properties

        /// <summary>
        /// True when either drop-down differs from the Settings value it was loaded from; for
        /// example, a changed countable selection makes this true even if the weight list still
        /// matches.
        /// </summary>
        private bool HaveSettingsChanged
        {
            get
            {
                if (_currentView.QuantityControlIndividualSelected == (int)Settings.QuantityControlCountable && _currentView.QuantityControlWeightSelected == (int)Settings.QuantityControlWeight)
                    return false;
                return true;
            }
        }
        #endregion Private properties

        public override string PageTitle
        {
            get
            {
                return "Ограничения";
            }
        }

        public override ViewState ViewState
        {
            get
            {
                return ViewState.PageSettingsRestrictions;
            }
        }

        public PageSettingsRestrictionsPresenter(IPageSettingsRestrictionsView currentView)
            : base(currentView)
        {
            _currentView = currentView;

            // Handlers are attached once in the constructor, not in Activate, so activating the
            // same presenter again does not attach them a second time.
            BindViewEvents();
        }

        public override void Activate(ViewState viewState)
        {
            // The lists are filled before the selections below, so the integers selected next
            // refer to elements already present in each list.
            FillLists();

            _currentView.QuantityControlIndividualSelected = (int)Settings.QuantityControlCountable;
            _currentView.QuantityControlWeightSelected = (int)Settings.QuantityControlWeight;
        }

        private void BindViewEvents()
        {
            _currentView.SaveEvent += (s, e) =>
                {
                    var settingsRepository = Container.ResolveSettingsRepository();

                    if (!ValidateView())
                        return;

                    try
                    {
                        // The countable setting is written first; if it throws, the weight setting
                        // is not written and the catch reports a single error.
                        settingsRepository.SetSetting(Domain.Settings.SettingName.QuantityControlIndividual, _currentView.QuantityControlIndividualSelected.ToString(System.Globalization.CultureInfo.InvariantCulture));
                        settingsRepository.SetSetting(Domain.Settings.SettingName.QuantityControlWeight, _currentView.QuantityControlWeightSelected.ToString(System.Globalization.CultureInfo.InvariantCulture));

                    }
                    catch (System.Exception ex)
                    {
                        // The failure is shown to the user and logged with the exception, but it
                        // is not rethrown.
                        DialogPresenter.ShowErrorMessage("Ошибка сохранения настроек.");
                        Log.Error("Ошибка сохранения настроек.", ex);
                    }


                    // This runs after the try/catch, so the page is left with Command.Back whether
                    // or not saving succeeded.
                    MoveNext(Command.Back);
                };

            _currentView.BackEvent += (s, e) =>
            {
                // The question is asked only when a selection differs from Settings; declining it
                // returns early and keeps the user on the page.
                if (HaveSettingsChanged)
                    if (!DialogPresenter.ShowQuestion("Выйти без сохранения настроек?", "Вопрос"))
                        return;
                // Leaving without saving uses Command.BackToSettingCategories, a different command
                // from the one used after a save.
                MoveNext(Command.BackToSettingCategories);
            };
        }

        public override void Deactivate(ViewState viewState)
        {
        }

        private void FillLists()
        {
            // Each entry pairs an enum value cast to int with its display text; these integers are
            // what the view's selection properties get and set.
            var quantityIndividualElements = new List<DropDownListElement>()
                {
                    new DropDownListElement((int) QuantityBoundaryConstraintMode.DoNotShow, "Выключено"),
                    new DropDownListElement((int) QuantityBoundaryConstraintMode.ShowWarning, "Предупреждение"),
                    new DropDownListElement((int) QuantityBoundaryConstraintMode.DoNotAllow, "Включено")
                };
            _currentView.SetQuantityControlIndividualElements(quantityIndividualElements);

            // The weight list uses its own enum, QuantityWeightBoundaryConstraintMode, with the
            // same three entries and labels as the countable list.
            var quantityWeightElements = new List<DropDownListElement>()
                {
                    new DropDownListElement((int) QuantityWeightBoundaryConstraintMode.DoNotShow, "Выключено"),
                    new DropDownListElement((int) QuantityWeightBoundaryConstraintMode.ShowWarning, "Предупреждение"),
                    new DropDownListElement((int) QuantityWeightBoundaryConstraintMode.DoNotAllow, "Включено")
                };
            _currentView.SetQuantityControlWeightElements(quantityWeightElements);
        }

        private bool ValidateView()
        {
            return true;
        }
    }
}

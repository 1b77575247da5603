/*
 * Runs the inventory page that lists the assortment groups an inventory is limited to, and lets
 * the user add or remove them. Activate builds an InventoryContext from the shared State and picks
 * where Back leads from the view state it was entered from. The constructor binds the view's Back,
 * Delete, Add and Next events once, and those handlers drive the rest. Adding loads a tree of
 * reference-book groups from the sprav data source the first time it is needed, with child levels
 * loaded on demand, and then asks the user to pick one. Add and delete both write to the inventory
 * data source and to the in-memory inventory, and RefreshInventoryGroups then copies the
 * inventory's groups into the view. Deactivate clears the view and drops the context, so the Add
 * and Delete handlers rely on Activate having run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Ui.Logic.Views.Inventories;
using ObmeMex.Ui.Logic.ViewStates;

namespace ObmeMex.Presenters.Inventories
{
    public class PageInventoryGroupPresenter : Presenter
    {
        #region Static

        private static readonly ILog Log = LogManager.GetLogger(typeof (PageInventoryGroupPresenter));
        private readonly IPageInventoryGroupView _currentView;
        /// <summary>
        /// Command that MoveBack issues, reset on every Activate. It is BACK_2 when the page was
        /// entered from InventoryOpenGroup, and RESET from InventoryNewGroup, InventoryCreateGroup
        /// or any other state.
        /// </summary>
        private Command _backCommand;
        /// <summary>
        /// Root level of the group-selection tree. It stays null until CheckGroups succeeds and
        /// then is kept across activations, because Deactivate does not clear it.
        /// </summary>
        private IList<ITreeItem<AssortmentGroup>> _groups;
        /// <summary>
        /// The copy of the inventory's groups last given to the view. RefreshInventoryGroups
        /// rebuilds it, and DeleteGroup edits it before refreshing.
        /// </summary>
        private IList<AssortmentGroup> _inventoryGroups;
        /// <summary>
        /// Set by Activate and null after Deactivate, so the data-source properties below
        /// dereference it and need an active page.
        /// </summary>
        private InventoryContext _context;

        #endregion

        /// <summary>
        /// Resolved from the container on every access for the current context's division, rather
        /// than cached.
        /// </summary>
        private IInventoryDataSource InventoryDataSource
        {
            get { return Container.ResolveInventoryDataSource(_context.Division); }
        }

        public override string PageTitle
        {
            get { return "Опись по группам"; }
        }

        private ISpravDataSource SpravDataSource
        {
            get { return Container.ResolveSpravDataSource(_context.Division); }
        }

        public override ViewState ViewState
        {
            get { return ViewState.InventoryGroup; }
        }

        /// <summary>
        /// The view is required. Event handlers are attached here once per presenter instance, not
        /// on each Activate.
        /// </summary>
        public PageInventoryGroupPresenter(IPageInventoryGroupView currentView)
            : base(currentView)
        {
            if (currentView == null)
            {
                throw new ArgumentNullException("currentView");
            }

            _currentView = currentView;

            BindViewEvents();
        }

        /// <summary>
        /// The switch only decides where Back leads. The default case jumps to the
        /// InventoryCreateGroup case, so any other state also resets.
        /// </summary>
        public override void Activate(ViewState viewState)
        {
            switch (viewState)
            {
                case ViewState.InventoryNewGroup:
                    _backCommand = Command.RESET;
                    break;

                case ViewState.InventoryCreateGroup:
                    _backCommand = Command.RESET;
                    break;

                case ViewState.InventoryOpenGroup:
                    _backCommand = Command.BACK_2;
                    break;

                default:
                    goto case ViewState.InventoryCreateGroup;
            }

            // If the context cannot be built from State, the error is logged and shown, and the
            // page leaves using the back command chosen just above.
            try
            {
                _context = InventoryContext.Create(State);
            }
            catch (Exception exception)
            {
                Log.Error(exception.Message, exception);

                DialogPresenter.ShowErrorMessage(exception.Message, "Внутренняя ошибка.");

                MoveBack();

                return;
            }

            // An inventory that cannot hold assortment groups has nothing to edit on this page, so
            // the page reports an internal error and navigates back instead of showing groups.
            if (_context.Inventory.HasAssortmentGroups)
            {
                RefreshInventoryGroups();
            }
            else
            {
                DialogPresenter.ShowErrorMessage("Полученный объект описи не может содержать товарные группы.",
                                                 "Внутренняя ошибка.");

                MoveBack();
            }
        }

        /// <summary>
        /// Handler for the Add button. It refuses approved inventories, makes sure the selection
        /// tree exists, lets the user pick a group and adds it.
        /// </summary>
        private void AddGroup()
        {
            if (_context.Inventory.IsApproved)
            {
                DialogPresenter.ShowInfoMessage("Нельзя изменить утвержденную инвентаризационную ведомость.", "Сообщение.");

                return;
            }

            CheckGroups();


            // CheckGroups has already shown any loading error, so a null tree just ends the action
            // silently.
            if (_groups == null) return;

            var assortmentGroup = GetGroupToAdd();

            // Null means the user cancelled the picker or it failed. GetGroupToAdd has already
            // reported a failure.
            if (assortmentGroup == null) return;

            AddGroup(assortmentGroup);
        }

        /// <summary>
        /// Adds a chosen group unless the inventory already holds one with the same Key. The data
        /// source is written first and the in-memory inventory second. If either throws, the group
        /// is removed from the in-memory inventory by Key before the error is shown.
        /// </summary>
        private void AddGroup(AssortmentGroup assortmentGroup)
        {
            // проверка, чтобы не было дубликатов
            var dupl = _context.Inventory.GetAssortmentGroups().FirstOrDefault(obj =>
                     obj.Key == assortmentGroup.Key);

            if (dupl != null)
            {
                // если группа уже есть, то просто выделяем её
                _currentView.SetSelectedGroup(dupl);

                return;
            }
            // add assortment group to inventory
            try
            {
                InventoryDataSource.AddAssortmentGroup(_context.Inventory, assortmentGroup);

                _context.Inventory.AddAssortmentGroup(assortmentGroup);
            }
            catch (Exception exception)
            {
                _context.Inventory.RemoveAssortmentGroup(assortmentGroup.Key);

                Log.Error("Ошибка сохранения ассортиментной группы.", exception);

                DialogPresenter.ShowErrorMessage("Ошибка сохранения ассортиментной группы.", exception);
            }

            // update data in form
            RefreshInventoryGroups();

            // The view is refreshed and this group is selected whether or not the save succeeded.
            _currentView.SetSelectedGroup(assortmentGroup);
        }

        /// <summary>
        /// The lambdas read _context only when the events fire, so the same bindings serve every
        /// activation.
        /// </summary>
        private void BindViewEvents()
        {
            // кнопка НАЗАД
            _currentView.BackEvent += (s, e) => MoveBack();

            // кнопка Удалить группу
            _currentView.DeleteEvent += (s, e) => DeleteGroup();

            // кнопка добавить группу
            _currentView.AddEvent += (s, e) => AddGroup();

            // переход к вводу товаров
            _currentView.NextEvent += (s, e) => MoveNext(Command.NAVIGATE_TO_ASSORTMENT_INPUT);
        }

        /// <summary>
        /// Builds _groups under a wait cursor only when it is still null. On failure it logs and
        /// shows the error and leaves _groups null, so the next Add tries again.
        /// </summary>
        private void CheckGroups()
        {
            if (_groups == null)
            {
                try
                {
                    using (new WaitCursor())
                    {
                        _groups = CreateGroups();
                    }
                }
                catch (Exception exception)
                {
                    Log.Error("Ошибка создания списка групп.", exception);

                    DialogPresenter.ShowErrorMessage("Ошибка создания списка групп.", exception);
                }
            }
        }

        /// <summary>
        /// Builds the root level by asking for the groups of a null parent. Each group is wrapped
        /// in a TreeItem that carries its name, its ChildCount, no parent, and GetChildGroups as
        /// the loader for its children.
        /// </summary>
        private IList<ITreeItem<AssortmentGroup>> CreateGroups()
        {
            IEnumerable<AssortmentGroup> assortmentGroups = SpravDataSource.GetAssortmentGroupsOf(null);

            return
                (from assortmentGroup in assortmentGroups
                 select
                     new TreeItem<AssortmentGroup>(assortmentGroup.Name, assortmentGroup, assortmentGroup.ChildCount,
                                                   null, GetChildGroups)).Cast<ITreeItem<AssortmentGroup>>().ToList();
        }

        /// <summary>
        /// Only the view and context are reset. The loaded tree in _groups survives for the next
        /// activation.
        /// </summary>
        public override void Deactivate(ViewState viewState)
        {
            _currentView.ClearView();
            _context = null;
        }

        /// <summary>
        /// Handler for the Delete button. Its guards run in order: an approved inventory, an
        /// inventory that already has items (any Count above zero), and no group selected in the
        /// view. Only after these does it ask for confirmation, and it deletes only on a yes.
        /// </summary>
        private void DeleteGroup()
        {
            if (_context.Inventory.IsApproved)
            {
                DialogPresenter.ShowInfoMessage("Нельзя изменить утвержденную инвентаризационную ведомость.", "Сообщение.");

                return;
            }

            if (_context.Inventory.InventoryItems.Count > 0)
            {
                DialogPresenter.ShowInfoMessage(
                    "Нельзя удалять группы товаров, когда в инвентаризацию уже занесены товары.");

                return;
            }

            var assortmentGroup = _currentView.SelectedAssortmentGroup;

            if (assortmentGroup == null)
            {
                DialogPresenter.ShowInfoMessage("Выберите группу для удаления.");
            }
            else
            {
                if(!DialogPresenter.ShowQuestion(string.Format(
                    "Вы действительно желаете удалить группу '{0}' из ограничений инвентаризации?", 
                    assortmentGroup.Name), "Удаление.", false))
                    return;


                DeleteGroup(assortmentGroup);
            }
        }

        /// <summary>
        /// Removes the group from the local list and the in-memory inventory first, then from the
        /// data source. If any step throws, the group is added back to both before the error is
        /// shown. The view is refreshed either way.
        /// </summary>
        private void DeleteGroup(AssortmentGroup assortmentGroup)
        {
            // remove group and update data in form
            try
            {
                _inventoryGroups.Remove(assortmentGroup);
                _context.Inventory.RemoveAssortmentGroup(assortmentGroup.Key);

                InventoryDataSource.DeleteAssortmentGroup(_context.Inventory, assortmentGroup);
            }
            catch (Exception exception)
            {
                _inventoryGroups.Add(assortmentGroup);
                _context.Inventory.AddAssortmentGroup(assortmentGroup);

                Log.Error("Ошибка удаления ассортиментной группы.", exception);

                DialogPresenter.ShowErrorMessage("Ошибка удаления ассортиментной группы.", exception);
            }

            RefreshInventoryGroups();
        }

        /// <summary>
        /// Lazy child loader that every TreeItem carries. It queries the groups under the parent's
        /// Key, converted with GetLongValue, and wraps them with this same loader, so any depth
        /// loads one level at a time. The data source is called when this runs, but the wrapping
        /// Select is deferred until the result is enumerated.
        /// </summary>
        private IEnumerable<ITreeItem<AssortmentGroup>> GetChildGroups(ITreeItem<AssortmentGroup> parent)
        {
            IEnumerable<AssortmentGroup> assortmentGroups =
                SpravDataSource.GetAssortmentGroupsOf(parent.Value.Key.GetLongValue());

            return
                assortmentGroups.Select(
                    (assortmentGroup) =>
                    new TreeItem<AssortmentGroup>(assortmentGroup.Name, assortmentGroup, assortmentGroup.ChildCount, parent,
                                                  GetChildGroups)).Cast<ITreeItem<AssortmentGroup>>();
        }

        /// <summary>
        /// Shows the tree picker over _groups. The validator rejects an empty selection with a
        /// message and accepts any chosen item. Returns the chosen group, or null when the dialog
        /// is cancelled or throws; a thrown error is logged and shown.
        /// </summary>
        private AssortmentGroup GetGroupToAdd()
        {
            AssortmentGroup result;

            try
            {
                var selectResult = DialogPresenter.ShowSelectTree("Выберите режим описи.",
                                                                  _groups,
                                                                  item =>
                                                                  {
                                                                      if (item == null)
                                                                          return
                                                                              "Вы не выбрали группу, которую следует добавить.";

                                                                      return null;
                                                                  },
                                                                  _groups.Count > 0 ? _groups[0] : null);

                result = selectResult.Result ? selectResult.Value : null;
            }
            catch (Exception exception)
            {
                Log.Error("Ошибка отображения списка групп для выбора.", exception);

                DialogPresenter.ShowErrorMessage("Ошибка отображения списка групп для выбора.", exception);

                result = null;
            }

            return result;
        }

        private void MoveBack()
        {
            MoveNext(_backCommand);
        }

        /// <summary>
        /// Takes a fresh copy of the inventory's groups, so later removals from _inventoryGroups in
        /// DeleteGroup do not alter the inventory's own collection.
        /// </summary>
        private void RefreshInventoryGroups()
        {
            _inventoryGroups = new List<AssortmentGroup>(_context.Inventory.GetAssortmentGroups());

            _currentView.SetGroups(_inventoryGroups);
        }
    }
}

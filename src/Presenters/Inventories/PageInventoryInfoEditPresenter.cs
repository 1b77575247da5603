/*
 * Edits the header of an inventory. Activate copies the context's inventory into a separate
 * Inventory, so edits stay off the context until they are saved. It also listens to the copy's
 * PropertyChanged to refresh the approve caption and rebind the view when the mode changes. Save
 * writes the copy through the division's data source, copies the fields back into the context
 * inventory and advances with Command.Execute. Back leaves the context unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Inventories;
using log4net;

namespace ObmeMex.Presenters.Inventories
{
    public sealed class PageInventoryInfoEditPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageInventoryInfoEditPresenter));

        private readonly IPageInventoryInfoView _currentView;

        /// <summary>
        /// Working copy bound to the view, replaced on each Activate and dropped in Deactivate.
        /// </summary>
        private Inventory _inventoryEdit;
        /// <summary>
        /// Built on first use. ChangeMode indexes it by the mode's integer value.
        /// </summary>
        private IList<IListItem<InventoryMode>> _modes;

        private InventoryContext _context;
        /// <summary>
        /// Resolved from the container for the context's division on every access.
        /// </summary>
        private IInventoryDataSource InventoryDataSource
        {
            get { return Container.ResolveInventoryDataSource(_context.Division); }
        }

        public override string PageTitle
        {
            get { return "Шапка описи"; }
        }


        public override ViewState ViewState
        {
            get { return ViewState.PageInventoryInfoEdit; }
        }

        public PageInventoryInfoEditPresenter(IPageInventoryInfoView currentView)
            : base(currentView)
        {
            if (currentView == null) throw new ArgumentNullException("currentView");
            _currentView = currentView;
            BindViewEvents();
        }

        public override void Activate(ViewState viewState)
        {
            try
            {
                _context = InventoryContext.Create(State);
            }
            catch (Exception e)
            {
                Log.Error(e.Message, e);
                DialogPresenter.ShowErrorMessage(e.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            // The Key is rebuilt from its long value, so the copy never shares the context's Key
            // instance. A null key stays null.
            _inventoryEdit = new Inventory(_context.InventorySheet)
                                 {
                                     Key =
                                         _context.Inventory.Key == null
                                             ? null
                                             : new Key(_context.Inventory.Key.GetLongValue()),
                                     ExtCode = _context.Inventory.ExtCode,
                                     Number = _context.Inventory.Number,
                                     Comment = _context.Inventory.Comment,
                                     Fio = _context.Inventory.Fio,
                                     CanAddAssortments = _context.Inventory.CanAddAssortments,
                                     HasAssortmentGroups = _context.Inventory.HasAssortmentGroups,
                                     Mode = _context.Inventory.Mode,
                                     IsApproved = _context.Inventory.IsApproved
                                 };

            // Removed again in Deactivate before the copy is dropped.
            _inventoryEdit.PropertyChanged += InventoryPropertyChanged;
            SetApprovedCaption();
            if (!_inventoryEdit.HasAssortmentGroups) _currentView.SetDisallowGroups();
            else _currentView.SetAllowGroups();

            _currentView.SetInventory(_context.InventorySheet, _inventoryEdit);
            _currentView.SetAllowEdit();
            _currentView.SetBackButtonCaption("Отмена");
            _currentView.SetToInputButtonCaption("Сохранить");
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => MoveNext(Command.MoveBack);
            _currentView.NextEvent += (s, e) => Save();
            _currentView.ChangeModeEvent += (s, e) => ChangeMode();
            _currentView.TextEditEvent +=
                (s, e) => DialogPresenter.ShowTextEdit(e.EditText, e.Title, false, e.ResultAction);
        }
        

        private void ChangeMode()
        {
            if (_modes == null) _modes = GenerateModes();
            // The validator returns a message when nothing is selected; null means the choice is
            // accepted. The current mode is preselected by its integer value, so the list order
            // must match the enum's values.
            var selResult = DialogPresenter.ShowSelect("Выберите режим описи.", _modes,
                                                   item => item == null
                                                               ? "Вы не выбрали конкретное значение режима."
                                                               : null,
                                                   _modes[(int) _inventoryEdit.Mode]);
            // On cancel the mode is left unchanged.
            if (!selResult.Result) return;
            _inventoryEdit.Mode = selResult.Value;
        }

        public override void Deactivate(ViewState viewState)
        {
            _currentView.ClearView();
            // Unsubscribe first, so clearing the items below triggers no view updates through this
            // handler.
            _inventoryEdit.PropertyChanged -= InventoryPropertyChanged;
            _inventoryEdit.InventoryItems.Clear();
            _inventoryEdit = null;
            _context = null;
        }

        private IList<IListItem<InventoryMode>> GenerateModes()
        {
            var result = new[] {
                                   new ListItem<InventoryMode>(InventoryMode.BarCode.AsString(), InventoryMode.BarCode),
                                   new ListItem<InventoryMode>(InventoryMode.Quantity.AsString(), InventoryMode.Quantity),
                                   new ListItem<InventoryMode>(InventoryMode.Price.AsString(), InventoryMode.Price)
                               };
            return new List<IListItem<InventoryMode>>(result);
        }

        private void InventoryPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Keeps the approve button text in step with the current IsApproved value.
            if (e.PropertyName == "IsApproved") SetApprovedCaption();
            if (e.PropertyName == "ModeString") _currentView.SetInventory(_context.InventorySheet, _inventoryEdit); // Mono's bindings don't follow PropertyChanged
        }


        private void MoveBack()
        {
            MoveNext(Command.MoveBack);
        }

        /// <summary>
        /// The data source is updated first, and the context fields are copied back only
        /// afterwards. A failed save therefore leaves the context untouched and keeps the user on
        /// the page. The Key is not copied back.
        /// </summary>
        private void Save()
        {
            try
            {
                using (new WaitCursor())
                {
                    InventoryDataSource.UpdateInventory(_inventoryEdit);
                }
                _context.Inventory.ExtCode = _inventoryEdit.ExtCode;
                _context.Inventory.Number = _inventoryEdit.Number;
                _context.Inventory.Comment = _inventoryEdit.Comment;
                _context.Inventory.Fio = _inventoryEdit.Fio;
                _context.Inventory.CanAddAssortments = _inventoryEdit.CanAddAssortments;
                _context.Inventory.HasAssortmentGroups = _inventoryEdit.HasAssortmentGroups;
                _context.Inventory.Mode = _inventoryEdit.Mode;
                _context.Inventory.IsApproved = _inventoryEdit.IsApproved;
            }
            catch (Exception e)
            {
                Log.Error("Ошибка сохранения описи.", e);
                DialogPresenter.ShowErrorMessage("Ошибка сохранения описи.", e);
                return;
            }
            MoveNext(Command.Execute);
        }

        private void SetApprovedCaption()
        {
            // The caption offers the opposite of the current state: "Разутвердить" when approved,
            // "Утвердить" otherwise.
            SetApprovedCaption(_inventoryEdit.IsApproved ? "Разутвердить" : "Утвердить");
        }

        private void SetApprovedCaption(string text)
        {
            _currentView.SetApproveButtonCaption(text);
        }
    }
}

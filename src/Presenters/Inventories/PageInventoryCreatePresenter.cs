/*
 * Drives the page that starts a new inventory within the inventory sheet taken from State. By
 * button or key, the user picks either a free inventory or one by assortment groups. Both paths go
 * through CreateInventory, which numbers the inventory, saves it, stores it in State under
 * "Inventory" and navigates to the page matching the choice. The data source is resolved through
 * the context's division, so the context set in Activate must exist before any creation;
 * Deactivate clears it again.
 */
using System;
using System.Windows.Forms;
using log4net;
using ObmeMex.Ambient;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Inventories;

namespace ObmeMex.Presenters.Inventories
{
    /// <summary>
    /// Класс для работы с представлением ObmeMex.Ui.Logic.Views.PageInventoryCreateView
    /// </summary>
    public class PageInventoryCreatePresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageInventoryCreatePresenter));

        /// <summary>
        /// Представление с которым работает объект
        /// </summary>
        private readonly IPageInventoryCreateView _currentView;

        /// <summary>
        /// Контекст описи
        /// </summary>
        private InventorySheetContext _context;

        /// <summary>
        /// Resolved on every access for the context's division; it throws while _context is null,
        /// that is, before Activate or after Deactivate.
        /// </summary>
        private IInventoryDataSource InventoryDataSource
        {
            get { return ((IDalContainer)Container).ResolveInventoryDataSource(_context.Division); }
        }

        // абстрактные property (методы) класса Presenter
        /// <summary>
        /// Переопределение наименования страницы
        /// </summary>
        public override string PageTitle
        {
            get { return "Создание описи"; }
        }

        // абстрактные property (методы) класса Presenter
        /// <summary>
        /// Переопределение состояния текущего представления
        /// </summary>
        public override ViewState ViewState
        {
            get { return ViewState.PageInventoryCreate; }
        }

        public PageInventoryCreatePresenter(IPageInventoryCreateView currentView)
            : base(currentView)
        {
            if (currentView == null)
                throw new ArgumentNullException("currentView");

            _currentView = currentView;

            BindViewEvents();
        }

        // абстрактные методы класса Presenter
        /// <summary>
        /// Активизация презентера
        /// </summary>
        public override void Activate(ViewState viewState)
        {
            try
            {
                // If building the context fails, the page logs, reports and navigates back, and no
                // context is set.
                _context = InventorySheetContext.Create(State);
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message, ex);
                DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
                // выходим из представления
                MoveBack();
            }
        }

        /// <summary>
        /// Связывание событий представления
        /// </summary>
        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => MoveBack();
            _currentView.ByGroupEvent += (s, e) => CreateByGroupInventory();
            _currentView.FreeEvent += (s, e) => CreateFreeInventory();
        }

        /// <summary>
        /// By-group inventories continue to the inventory actions page, free ones to the division
        /// page.
        /// </summary>
        private void CreateByGroupInventory()
        {
            CreateInventory(true, Command.Nav_PageInventoryActions);
        }

        private void CreateFreeInventory()
        {
            CreateInventory(false, Command.Nav_PageInventoryDivision);
        }

        private void CreateInventory(bool hasAssortmentGroups, Command nextCommand)
        {
            try
            {
                // new Inventory
                var newInventory = new Inventory(_context.InventorySheet)
                    {
                        ExtCode = null,
                        Number = CreateNumber(),
                        Mode = InventoryMode.New,
                        HasAssortmentGroups = hasAssortmentGroups,
                        CanAddAssortments = true,
                        Fio = null,
                        Comment = null,
                        IsApproved = false,
                    };

                InventoryDataSource.CreateInventory(newInventory);

                // Stored only after the data source has accepted the inventory.
                State.AddOrReplaceState("Inventory", newInventory);
            }
            catch (Exception ex)
            {
                // log ex
                Log.Error("Ошибка создания новой описи.", ex);
                DialogPresenter.ShowErrorMessage("Ошибка создания новой описи.", ex);
                // A failure keeps the user on this page and skips navigation.
                return;
            }

            // переход в страницу организации позиций описи
            MoveNext(nextCommand);
        }

        /// <summary>
        /// Numbers are the device ID, a dash and the counter kept by the division's data source: a
        /// stored counter of 41 with device ID 7 gives "7-42". The counter is saved before the
        /// inventory is created, so a failed creation still uses up that number.
        /// </summary>
        private string CreateNumber()
        {
            int counter = InventoryDataSource.GetInventoryCounter();
            counter++;
            InventoryDataSource.SetInventoryCounter(counter);
            return string.Format("{0}-{1}", Settings.DeviceId, counter);
        }

        /// <summary>
        /// Деактивация презентера
        /// </summary>
        public override void Deactivate(ViewState viewState)
        {
            _currentView.ClearView();
            // With the context dropped, the data-source property cannot be used until the next
            // Activate.
            _context = null;
        }

        /// <summary>
        /// Обработка перемещения назад
        /// </summary>
        private void MoveBack()
        {
            MoveNext(Command.NavBack);
        }

        // переопределенные методы класса Presenter
        public override void OnKeyPress(KeyPressEventArgs e)
        {
            // Keys already handled elsewhere are ignored.
            if (e.Handled)
                return;

            // Key 1 starts a free inventory, key 2 a by-group one and key 3 goes back; Handled is
            // set before each action, and only unmatched keys reach the base presenter.
            switch (e.KeyChar)
            {
                case '1':
                    {
                        e.Handled = true;
                        CreateFreeInventory();
                        break;
                    }
                case '2':
                    {
                        e.Handled = true;
                        CreateByGroupInventory();
                        break;
                    }
                case '3':
                    {
                        e.Handled = true;
                        MoveBack();
                        break;
                    }
                default:
                    {
                        base.OnKeyPress(e);
                        break;
                    }
            }
        }
    }
}

/*
 * Shows the receipt-note list for the current division and handles opening, creating, deleting,
 * receiving and transmitting notes, plus finding a note by a scanned or typed barcode. Activate
 * builds a DivisionContext from State, ensures the income database exists and is upgraded, then
 * loads, sorts and displays the list. The loaded list lives in _incomes, and the sorted copy shown
 * to the user is kept in State under "IncomesSorted". Opening a note stores it in State under
 * "Income" before navigating. MoveBack and creation clear that entry and dispose the note.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using ObmeMex.Contexts;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Helpers;
using ObmeMex.Domain.Settings;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Incomes;
using System.Globalization;

namespace ObmeMex.Presenters.Incomes
{
public class PageIncomeListPresenter : Presenter
{
    private static readonly ILog Log = LogManager.GetLogger(typeof(PageIncomeListPresenter));
    /// <summary>
    /// _incomes holds the unsorted list from the data source. The view receives the sorted list
    /// from State, which may be this same instance when no sort applies.
    /// </summary>
    private readonly IPageIncomeListView _currentView;
    private readonly NaturalComparer _naturalComparer;
    private List<Income> _incomes;
    /// <summary>
    /// Set in Activate and nulled in Deactivate. Both data-source properties dereference it, so
    /// they only work between those two calls.
    /// </summary>
    private DivisionContext _context;

    private IIncomeDataSource IncomeDataSource
    {
        // Resolved again on every access from the current division, so each use follows whatever
        // _context holds at that moment.
        get { return Container.ResolveIncomeDataSource(_context.Division); }
    }

    public override string PageTitle
    {
        get { return "Приходные накладные"; }
    }

    private ISpravDataSource SpravDataSource
    {
        get { return Container.ResolveSpravDataSource(_context.Division); }
    }

    public override ViewState ViewState
    {
        get { return ViewState.IncomeListState; }
    }

    public PageIncomeListPresenter(IPageIncomeListView currentView)
        : base(currentView)
    {
        if (currentView == null) throw new ArgumentNullException("currentView");
        _currentView = currentView;
        _naturalComparer = new NaturalComparer();
        // Handlers are attached once, here, and stay attached for the presenter's lifetime. Each
        // later Activate reuses them.
        BindViewEvents();
    }

    public override void Activate(ViewState viewState)
    {
        try
        {
            // Any failure while building the context shows an error and leaves the page before any
            // data source is touched, because both properties need _context.
            _context = DivisionContext.Create(State);
            _incomes = new List<Income>();
        }
        catch (Exception ex)
        {
            Log.Error(ex.Message, ex);
            DialogPresenter.ShowErrorMessage(ex.Message, "Внутренняя ошибка.");
            MoveBack();
            return;
        }

        // The database is created if needed and upgraded before RefreshIncomeList reads from it.
        IncomeDataSource.CreateIfNotExists();
        IncomeDataSource.Upgrade();

        if (RefreshIncomeList())
        {
            //если существует база справочника,
            bool showHasWarning = false;
            // Schema checks run only after a successful load. When the first check returns true,
            // the second check is skipped.
            if (IncomeDataSource.IsRefExists())
            {
                var currentRefVersion = IncomeDataSource.GetRefSchemaVersion();
                var currentLibVersion = Container.ResolveDbCommands().Version;
                //то проверим, не изменилась ли её версия, можно ли с ней работать
                showHasWarning = SchemaVersionInfoHelper.ShowWarnIfSchemaVersionDidntMatch(DialogPresenter,
                                                                                           currentRefVersion,
                                                                                           currentLibVersion);
            }
            //если есть локальная база, то провереим и её
            if (IncomeDataSource.IsLocalExists() && !showHasWarning)
            {
                var incomesRefVersion = IncomeDataSource.GetRefSchemaVersion();
                var currentLibVersion = Container.ResolveDbCommands().Version;
                SchemaVersionInfoHelper.ShowWarnIfSchemaVersionDidntMatch(DialogPresenter, incomesRefVersion,
                                                                          currentLibVersion);
            }
        }
        else
        {
            // A failed load has already shown its error in RefreshIncomeList, so this only
            // navigates away.
            MoveBack();
        }
    }

    private void BindViewEvents()
    {
        _currentView.NextEvent += (s, e) => OpenCurrentIncome();

        _currentView.BackEvent += (s, e) => MoveBack();

        // Creation is blocked by a setting. Otherwise the previously opened note is disposed and
        // removed from State first, so the new-note page does not see a stale "Income".
        _currentView.CreateEvent += (s, e) =>
                       {
                           if (!Settings.AllowManualIncomeCreate)
                           {
                               DialogPresenter.ShowInfoMessage(
                                   "Создание новых накладных на ТСД запрещено настройками. Обратитесь к администратору для разблокировки.");
                               return;
                           }
                           RemoveIncome();
                           IncomeDataSource.CreateIfNotExists();
                           MoveNext(Command.NewIncome);
                       };

        _currentView.ReceiveEvent += (s, e) => MoveNext(Command.ReceiveIncomes);

        // Deletion needs a selected note and a confirmed question. The list is then reloaded from
        // the database rather than edited in memory.
        _currentView.DeleteEvent += (s, e) =>
        {
            var curInc = _currentView.SelectedIncome;
            if (curInc == null)
            {
                DialogPresenter.ShowInfoMessage("Выберите накладную, которую желаете удалить.");
                return;
            }

            if (!DialogPresenter.ShowQuestion(string.Format("Удалить приходную накладную №{0}?", curInc.Number), "Вопрос", true)) return;

            IncomeDataSource.DeleteIncome(curInc.Key.GetLongValue());

            RefreshIncomeList();
        };

        _currentView.TransmitEvent += (s, e) => { MoveNext(Command.TransmitIncome); };

        // The chosen order is applied and also persisted, so the parameterless SortIncomes
        // reproduces it on the next refresh or activation. The view reads the result back from
        // State, falling back to the unsorted _incomes.
        _currentView.SortEvent += (s, e) =>
        {
            using (new WaitCursor())
            {
                SortIncomes(e.SortObject, e.SortParam, e.SortOrder);
                SaveSortOrder(e.SortObject, e.SortParam, e.SortOrder);

                _currentView.SetIncomes(State.GetOrDefault("IncomesSorted", _incomes));
            }
        };

        // A barcode typed into the view follows the same path as a hardware scan in OnScanEvent.
        _currentView.BarcodeEntered += (s, e) =>
        {
            if (!string.IsNullOrEmpty(e.Barcode))
                if (SelectIncomeByBarcode(e.Barcode))
                    OpenCurrentIncome();
        };
    }

    public override bool CanScan()
    {
        return true;
    }

    /// <summary>
    /// Returns true only for exactly one match. Zero and several both return false, and callers
    /// tell them apart by the list's Count.
    /// </summary>
    private bool CanSelectIncome(IList<Income> incomes)
    {
        if (incomes.Count == 0) return false;

        if (incomes.Count == 1) return true;

        return false;
    }

    /// <summary>
    /// Выполняет поиск накладной, по шкале товара этой накладной
    /// </summary>
    /// <param name="barcodeText">Штрихкод</param>
    /// <param name="items">Найденные накладные</param>
    /// <returns></returns>
    private bool CanSelectIncomeByIncomeAssortmentBarcode(string barcodeText, out List<Income> items)
    {
        var nums = new List<long>();

        var barc = SpravDataSource.GetAssortmentBarcode(barcodeText);

        if (barc == null)
        {
            nums.AddRange(IncomeDataSource.GetIncomeKeysByIncomeItemBarcode(barcodeText));
        }
        else
        {
            nums.AddRange(IncomeDataSource.GetIncomeKeysByAssortmentKey(barc.AssortmentId));
        }

        items = _incomes.FindAll(item => nums.Contains(item.Key.GetLongValue()));

        return CanSelectIncome(items);
    }

    private bool CanSelectIncomeByIncomeBarcode(string barcodeText, out List<Income> items)
    {
        // Compares the note's own barcode with the scanned text, ordinal and case-insensitive.
        items = _incomes.FindAll(item => string.Compare(item.Barcode, barcodeText, StringComparison.OrdinalIgnoreCase) == 0);

        return CanSelectIncome(items);
    }

    public override void Deactivate(ViewState viewState)
    {
        // After this the data-source properties would throw NullReferenceException until the next
        // Activate sets _context.
        _currentView.ClearView();
        _context = null;

        if (_incomes != null)
        {
            _incomes.Clear();
            _incomes = null;
        }
    }

    private void LoadIncome()
    {
        using (new WaitCursor())
        {
            // Expects "Income" to have just been stored by OpenCurrentIncome.
            var curInc = State.Get<Income>("Income");

            IncomeDataSource.LoadIncome(curInc);
        }
    }

    private void MoveBack()
    {
        // Disposes and forgets the open note before leaving, so no loaded note outlives this page.
        RemoveIncome();

        MoveNext(Command.Back);
    }

    protected override void OnScanEvent(ScanArgs e)
    {
        if (!string.IsNullOrEmpty(e.ScanData.Text))
            if (SelectIncomeByBarcode(e.ScanData.Text))
                OpenCurrentIncome();
    }

    /// <summary>
    /// The order matters. The note goes into State, its contents are loaded, and only then does
    /// navigation happen, because the next page reads the loaded note from State.
    /// </summary>
    private void OpenCurrentIncome()
    {
        var inc = _currentView.SelectedIncome;
        if (inc == null)
        {
            DialogPresenter.ShowInfoMessage("Выберите накладную с которой желаете работать.");
            return;
        }

        State.AddOrReplaceState("Income", inc);

        LoadIncome();

        MoveNext(Command.OpenSelectIncomeItem);
    }

    /// <summary>
    /// Обновляет данные по списку накладных.
    /// </summary>
    /// <returns>Возвращает <see langword="true"/> если операция прошла успешно, в противном случае - <see langword="false"/>.</returns>
    private bool RefreshIncomeList()
    {
        try
        {
            using (new WaitCursor())
            {
                // The list is fully reloaded and re-sorted using the saved sort settings on every
                // refresh.
                _incomes = IncomeDataSource.GetIncomes().ToList();
                SortIncomes();

                var incomesSorted = State.GetOrDefault("IncomesSorted", _incomes);

                _currentView.SetIncomes(incomesSorted);

                // When a remembered key exists but matches no reloaded note, FirstOrDefault yields
                // null and nothing stays selected. Without a remembered key, the first sorted note
                // is selected.
                if (State.ContainsKey("LastSelectedIncomeKey"))
                {
                    var key = State.GetOrDefault("LastSelectedIncomeKey", (Key) null);

                    _currentView.SelectedIncome = incomesSorted.FirstOrDefault(obj => obj.Key == key);
                }
                else if (incomesSorted.Count>0)
                {
                    _currentView.SelectedIncome = incomesSorted[0];
                }
            }
        }
        catch (Exception ex)
        {
            Log.Error("Невозможно получить список приходов для отображения.", ex);
            DialogPresenter.ShowErrorMessage("Невозможно получить список приходов для отображения.", "Внутренняя ошибка.");
            return false;
        }
        return true;
    }

    private void RemoveIncome()
    {
        var curInc = State.GetOrDefault<Income>("Income");

        // The note is disposed before its State entry is removed, along with the other per-note
        // keys used by the following pages.
        if (curInc != null) curInc.Dispose();

        State.Remove("Income");
        State.Remove("IncomeItem");
        State.Remove("IncomeReceiveDate");
        State.Remove("TransmittedIncomesSorted");
        State.Remove("ReceivedIncomesSorted");

        State.Remove("IncomeCreateDate");
    }

    private void SaveSortOrder(IncomeSortOrderObject sortOrderObject, IncomeSortOrderParam sortOrderParam,
                               SortOrder sortOrder)
    {
        var repo = Container.ResolveSettingsRepository();
        // Each enum is stored as its numeric byte value in invariant culture. For example, a value
        // of 2 is written as the text "2".
        repo.SetSetting(SettingName.IncomeSortOrderObject, ((byte)sortOrderObject).ToString(CultureInfo.InvariantCulture));
        repo.SetSetting(SettingName.IncomeSortOrderParam, ((byte)sortOrderParam).ToString(CultureInfo.InvariantCulture));
        repo.SetSetting(SettingName.IncomeSortOrder, ((byte)sortOrder).ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// One match is selected directly. No match shows a message and returns false. Several matches
    /// open a picker labelled by Description with the first preselected, and cancelling returns
    /// false.
    /// </summary>
    private bool SelectIncome(IList<Income> incomes, string barcodeText)
    {
        if (incomes.Count == 1)
        {
            _currentView.SelectedIncome = incomes[0];
            return true;
        }

        if (incomes.Count == 0)
        {
            DialogPresenter.ShowInfoMessage(String.Format("По строке '{0}' накладная не найдена.", barcodeText), "Информация");
            return false;
        }

        if (incomes.Count > 1)
        {
            List<IListItem<Income>> items = new List<IListItem<Income>>();
            foreach (Income i in incomes)
            {
                items.Add(new ListItem<Income>(i.Description, i));
            }
            var res = DialogPresenter.ShowSelect("Найдено больше одной накладной.", items, itm => null, items[0]);

            if (!res.Result) return false;

            _currentView.SelectedIncome = res.Value;
            return true;
        }

        return false;
    }

    /// <summary>
    /// The note's own barcode is tried first. Exactly one hit is selected. Several hits go straight
    /// to the picker without the assortment search. Only zero hits fall back to searching by goods
    /// barcode. For example, a code matching two notes' own barcodes brings up the picker for those
    /// two.
    /// </summary>
    private bool SelectIncomeByBarcode(string barcode)
    {
        if (barcode == null) throw new ArgumentNullException("barcode");

        List<Income> items;

        if (CanSelectIncomeByIncomeBarcode(barcode, out items))
        {
            return SelectIncome(items, barcode);
        }

        if (items.Count > 1)
            return SelectIncome(items, barcode);

        // The bool result is ignored here, because SelectIncome handles the zero, one and many
        // cases itself.
        CanSelectIncomeByIncomeAssortmentBarcode(barcode, out items);
        return SelectIncome(items, barcode);
    }

    private void SortIncomes()
    {
        var repo = Container.ResolveSettingsRepository();

        IncomeSortOrderObject sortOrderObject;
        IncomeSortOrderParam sortOrderParam;
        SortOrder sortOrder;

        try
        {
            // Missing settings default to IncomeSequence, the param enum's default value, and
            // Ascending.
            sortOrderObject = repo.GetSetting(SettingName.IncomeSortOrderObject,
                                              IncomeSortOrderObject.IncomeSequence);

            sortOrderParam = repo.GetSetting(SettingName.IncomeSortOrderParam,
                                             default(IncomeSortOrderParam));

            sortOrder = repo.GetSetting(SettingName.IncomeSortOrder,
                                        SortOrder.Ascending);
        }
        catch (Exception ex)
        {
            Log.Error("Не удалось интерпретировать значения сортировки.", ex);
            // The error is logged and rethrown, so RefreshIncomeList shows its message and returns
            // false.
            throw;
        }

        SortIncomes(sortOrderObject, sortOrderParam, sortOrder);
    }

    /// <summary>
    /// Sorting happens only when the object is IncomeSequence. Any other object, and any unlisted
    /// param, stores the unsorted _incomes itself rather than a copy.
    /// </summary>
    private void SortIncomes(IncomeSortOrderObject sortOrderObject, IncomeSortOrderParam sortOrderParam,
                             SortOrder sortOrder)
    {
        if (sortOrderObject == IncomeSortOrderObject.IncomeSequence)
        {
            switch (sortOrderParam)
            {
                case IncomeSortOrderParam.IncomeNumber:
                    // The number uses the natural comparer, so a note numbered "N2" sorts before
                    // "N10" instead of after it as plain text ordering would place it.
                    State.AddOrReplaceState("IncomesSorted", sortOrder == SortOrder.Ascending
                                                                  ? _incomes.OrderBy(obj => obj.Number, _naturalComparer).ToList()
                                                                  : _incomes.OrderByDescending(obj => obj.Number, _naturalComparer).ToList());
                    break;
                case IncomeSortOrderParam.IncomeDate:
                    State.AddOrReplaceState("IncomesSorted", sortOrder == SortOrder.Ascending
                                                                  ? _incomes.OrderBy(obj => obj.Date).ToList()
                                                                  : _incomes.OrderByDescending(obj => obj.Date).ToList());
                    break;
                case IncomeSortOrderParam.IncomeContractor:
                    State.AddOrReplaceState("IncomesSorted", sortOrder == SortOrder.Ascending
                            ? _incomes.OrderBy(obj => obj.ContractorName).ToList()
                            : _incomes.OrderByDescending(obj => obj.ContractorName).ToList());
                    break;
                default:
                    State.AddOrReplaceState("IncomesSorted", _incomes);
                    break;
            }
        }
        else
        {
            State.AddOrReplaceState("IncomesSorted", _incomes);
        }

        // The view's sort indicator is updated even when no sort was applied.
        _currentView.SetSortView(sortOrderObject, sortOrderParam, sortOrder);
    }

    public override bool UsesScanner()
    {
        return true;
    }
}
}

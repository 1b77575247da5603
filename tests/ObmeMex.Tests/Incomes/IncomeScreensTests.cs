/*
 * Drives the incomes and trusted acceptance screens end to end through ProgramHarness. Each test
 * starts the program with Run, clicks buttons by text or name, and reads the current ViewState,
 * the controls and the list of dialog texts shown. Dialog answers are queued with Answer before
 * the click that raises the dialog, so the order of calls in a test follows the order in which
 * dialogs appear. ToTheIncomes walks from the start to the incomes list, and Receive loads the
 * division's incomes for a fixed date. The Incomes property reaches the same data source the
 * screens use, so tests can check what was stored and not only what is shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Settings;
using ObmeMex.Initialization;
using ObmeMex.Tests.Program;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Incomes;
using Xunit;

namespace ObmeMex.Tests.Incomes
{
    /// <summary>
    /// The incomes (goods receipt) and trusted acceptance screens, run as Program.Main starts the program (unlicensed
    /// unless said), against the device service stand-in. Division 001 gets ПН-101 (milk, kefir, cheese; goods can't be
    /// added; income barcode 4609876000013 = 6 milk) and ПН-102 (bread, loaf; goods can be added) of 2 June.
    /// </summary>
    [Collection("ContainerKernel")]
    public class IncomeScreensTests : IDisposable
    {
        /// <summary>
        /// A new harness for each test, since xUnit creates an instance per test; the collection
        /// attribute keeps these tests from running in parallel with others in "ContainerKernel".
        /// </summary>
        private readonly ProgramHarness _program = new ProgramHarness();

        public void Dispose()
        {
            _program.Dispose();
        }

        // Start, the division, the reference books, the mode choice, "Приёмка" (its unlicensed notice): the incomes list.
        private void ToTheIncomes()
        {
            _program.Click("buttonStart");
            // Each Answer here is used by the dialog that the click after it raises.
            _program.Answer("ДА");
            _program.Click("Получить");
            _program.Choose("listViewDivisions", "Магазин №1 \"Центральный\"");
            _program.Click("Далее");
            _program.Answer("OK");
            _program.Click("ПОЛУЧИТЬ");
            _program.Click("Далее");
            Assert.Equal(ViewState.PageChooseMode, _program.Screen);
            // This OK closes the unlicensed notice that "2. Приёмка" shows, asserted below.
            _program.Answer("OK");
            _program.Click("2. Приёмка");
            Assert.Equal(ViewState.PageIncomeList, _program.Screen);
            Assert.StartsWith("Данная функция не лицензирована и по-этому передача документов будет ограничена", _program.Dialogs.Last());
        }

        // "Получить", the date 2 June, then the receive button given.
        private void Receive(string button)
        {
            _program.Click("Получить");
            Assert.Equal(ViewState.PageIncomeReceiveDate, _program.Screen);
            ((IPageIncomeReceiveDateView)_program.Presenter.View).Date = new DateTime(2025, 6, 2, 15, 30, 0);
            // Dismisses the message the receive button shows once headers or incomes arrive.
            _program.Answer("OK");
            _program.Click(button);
        }

        private void Open(string number)
        {
            // Selecting an income and pressing Далее opens its info page, where the input, list,
            // edit and approve buttons live.
            _program.Choose("IncomesListView", number);
            _program.Click("Далее");
            Assert.Equal(ViewState.PageIncomeInfo, _program.Screen);
        }

        private string[] Texts(string listView)
        {
            // Item texts in the order shown, so sort assertions compare arrays directly.
            return _program.Find<ListView>(listView).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private string Text(string control)
        {
            return _program.Find<Control>(control).Text;
        }

        // Text typed into a box of the current page and Enter pressed.
        private void Enter(string textBox, string text)
        {
            // Setting Text alone raises no key event, so Enter is raised below.
            var box = _program.Find<TextBox>(textBox);
            box.Text = text;
            // Control's OnKeyDown and OnKeyUp are protected, so they are called through reflection
            // to run the box's key handlers as a real Enter would, down then up.
            foreach (var key in new[] { "OnKeyDown", "OnKeyUp" })
                typeof(Control).GetMethod(key, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(KeyEventArgs) }, null)
                               .Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        /// <summary>
        /// Menu items are private fields of the view, so each is read by reflection and clicked
        /// with PerformClick.
        /// </summary>
        private void Menu(string menuItem)
        {
            ((MenuItem)_program.View.GetType().GetField(menuItem, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_program.View)).PerformClick();
        }

        private IIncomeDataSource Incomes
        {
            // Resolves the income source for the division kept in the program's state under
            // "Division", the one the screens chose.
            get { return _program.Container.ResolveIncomeDataSource(_program.Container.ResolveState().GetOrDefault<Division>("Division")); }
        }

        private Income Stored(string number)
        {
            var income = Incomes.GetIncomes().Single(i => i.Number == number);
            // Fills the lines so tests can inspect facts, prices and ext codes.
            Incomes.LoadIncome(income);
            return income;
        }

        [Fact]
        public void IncomesAreReceivedFromTheListOrAllSortedFoundByBarcodeAndDeleted()
        {
            // With manual creation off, "Создать" only shows a refusal and stays on the list.
            _program.Setting(SettingName.AllowManualIncomeCreate, "False");
            _program.Run(() =>
                {
                    ToTheIncomes();
                    _program.Answer("OK");
                    _program.Click("Создать");
                    Assert.StartsWith("Создание новых накладных на ТСД запрещено настройками", _program.Dialogs.Last());
                    Assert.Equal(ViewState.PageIncomeList, _program.Screen);
                    Receive("Выбрать из списка");
                    Assert.Equal(ViewState.PageIncomeReceiveSelect, _program.Screen);
                    // Choosing from the list fetches only headers first; this message confirms
                    // them.
                    Assert.Equal("Заголовки приходных накладных получены. | Сообщение.", _program.Dialogs.Last());
                    var headers = _program.Find<ListView>("listViewHeaders");
                    Assert.Equal(2, headers.Items.Count);
                    // Only ПН-102's header is checked, so only that income is fetched.
                    headers.Items.Cast<ListViewItem>().Single(i => i.Text.StartsWith("№ПН-102")).Checked = true;
                    _program.Answer("OK");
                    _program.Click("Получить");
                    Assert.Equal(ViewState.PageIncomeList, _program.Screen);
                    Assert.Equal(new[] { "ПН-102" }, Texts("IncomesListView"));

                    // Receiving all brings ПН-101 as well; the list then holds each income once.
                    Receive("Получить все");
                    Assert.Equal(ViewState.PageIncomeList, _program.Screen);
                    Assert.Equal(new[] { "ПН-101", "ПН-102" }, Texts("IncomesListView").OrderBy(t => t));
                    Menu("ContractorMenuItem"); // АО "Хлебозавод №5" before ООО "Молочный комбинат"
                    Assert.Equal(new[] { "ПН-102", "ПН-101" }, Texts("IncomesListView"));

                    // the income's own barcode, then the barcode of goods only one income holds (kefir)
                    Enter("BarcodeTextBox", "2000001001028");
                    // A barcode match opens the income's info page directly; Назад returns to the
                    // list.
                    Assert.Equal("ПН-102", _program.Find<Label>("NumberLabel").Text);
                    _program.Click("Назад");
                    Enter("BarcodeTextBox", "4601234000024");
                    Assert.Equal("ПН-101", _program.Find<Label>("NumberLabel").Text);
                    _program.Click("Назад");

                    _program.Choose("IncomesListView", "ПН-101");
                    // The first "Удалить" is declined with НЕТ and changes nothing; the second is
                    // confirmed with ДА.
                    _program.Answer("НЕТ");
                    _program.Click("Удалить");
                    _program.Answer("ДА");
                    _program.Click("Удалить");
                    Assert.Equal("Удалить приходную накладную №ПН-101? | Вопрос", _program.Dialogs.Last());
                    Assert.Equal(new[] { "ПН-102" }, Texts("IncomesListView"));
                    // The deletion reaches the data source, not just the list.
                    Assert.Equal(new[] { "ПН-102" }, Incomes.GetIncomes().Select(i => i.Number));
                });
            // The sort order the contractor menu chose is found in settings.xml once the run has
            // ended.
            Assert.Contains("name=\"IncomeSortOrderParam\">3<", File.ReadAllText(Path.Combine(_program.CurrentDir, "settings.xml")));
        }

        [Fact]
        public void AnIncomeCreatedOnTheTerminalTakesNewGoodsAndIsGoneAfterReplaceAll()
        {
            _program.Run(() =>
                {
                    ToTheIncomes();
                    _program.Click("Создать");
                    Assert.Equal(ViewState.PageIncomeCreate, _program.Screen);
                    _program.Answer("FilterButton", "Хлеб"); // the suppliers the terminal may create incomes of, filtered by name
                    // Both answers are used by dialogs from the next click: the filter text, then
                    // ДА to take the filtered supplier.
                    _program.Answer("ДА");
                    _program.Click("buttonSelectContractor");
                    Assert.EndsWith("Хлеб | ШК/ЛК: | АО \"Хлебозавод №5\"", _program.Dialogs.Last()); // the row the filter leaves, drawn
                    Assert.Equal("АО \"Хлебозавод №5\"", Text("textBoxContractor"));
                    // Set straight on the box; no dialog is involved.
                    _program.Find<TextBox>("NumberTextBox").Text = "Т-1";
                    _program.Click("Создать");
                    Assert.Equal(ViewState.PageIncomeInfo, _program.Screen);
                    Assert.Equal("Т-1", _program.Find<Label>("NumberLabel").Text);

                    // goods the income hasn't are added to it
                    _program.Click("К вводу");
                    // Bread is not on the new income; because this income can take new goods, the
                    // scan adds a line.
                    Enter("BarcodeTextBox", "4601234000048");
                    Assert.Equal("A-0004", Text("AssortmentExtCodeLabel"));
                    Enter("QtyTextBox", "2"); // at the supplier's price of 38.00
                    // The line total is quantity times that price: 2 × 38 = 76.
                    Assert.Equal("76", Text("SumTotalTextbox"));
                    // Milk becomes a second line, with no quantity entered.
                    Enter("BarcodeTextBox", "4601234000017");
                    Assert.Equal("A-0001", Text("AssortmentExtCodeLabel"));
                    _program.Click("Назад");
                    _program.Click("Назад");
                    var created = Stored("Т-1");
                    Assert.True(created.CanAddAssortments);
                    Assert.Equal(new[] { "A-0001", "A-0004" }, created.IncomeItems.Select(i => i.AssortmentExtCode).OrderBy(c => c));
                    var bread = created.IncomeItems.Single(i => i.AssortmentExtCode == "A-0004");
                    // Fact, price and total as the input page saved them.
                    Assert.Equal(new decimal?[] { 2m, 38m, 76m }, new[] { bread.QtyFact, bread.PriceFact, bread.PriceFactTotal });

                    // Answers the warning "Заменить все" raises; the OK that Receive queues
                    // answers a later dialog, so the warning is second from last.
                    _program.Answer("ДА");
                    Receive("Заменить все");
                    Assert.StartsWith("Все имеющиеся сейчас на ТСД приходные документы будут удалены", _program.Dialogs[_program.Dialogs.Count - 2]);
                    Assert.Equal(ViewState.PageIncomeList, _program.Screen);
                    // Т-1 is gone: replacing drops every document on the terminal, and only the
                    // two received incomes return.
                    Assert.Equal(new[] { "ПН-101", "ПН-102" }, Texts("IncomesListView").OrderBy(t => t));
                });
        }

        [Fact]
        public void GoodsAreCountedByScanningWithTheMultiplierAndTheQuantityButtons()
        {
            // A maximum of 15 lets 12 through but refuses 18.
            _program.Setting(SettingName.MaximimQuantityForIncoming, "15");
            _program.Run(() =>
                {
                    ToTheIncomes();
                    Receive("Получить все");
                    Open("ПН-101");
                    _program.Click("К вводу");
                    Assert.Equal(ViewState.PagePersistentIncomeItem, _program.Screen);

                    Enter("BarcodeTextBox", "4609876000013"); // the income's box of 6 milk
                    Assert.Equal("A-0001", Text("AssortmentExtCodeLabel"));
                    // One scan of the box counts its multiplier, 6.
                    Assert.Equal("6", Text("TotalQuantityLabel"));
                    Enter("QtyTextBox", "2");
                    // The quantity is in boxes: 2 × 6 = 12.
                    Assert.Equal("12", Text("TotalQuantityLabel"));
                    _program.Answer("OK");
                    _program.Click("Вычесть"); // taken off what was found before the entry (0): below zero, the entry is 0
                    Assert.Contains("меньше нуля", _program.Dialogs.Last());
                    Assert.Equal("0", Text("TotalQuantityLabel"));
                    Enter("QtyTextBox", "2");
                    // "Заменить" sets the total from the entry instead of subtracting it: 2 × 6 =
                    // 12.
                    _program.Click("Заменить");
                    Assert.Equal("12", Text("TotalQuantityLabel"));
                    _program.Answer("OK");
                    Enter("BarcodeTextBox", "4609876000013"); // 6 more are over the maximum: refused, the stored total shows
                    Assert.Contains("больше максимально разрешённого", _program.Dialogs.Last());
                    // 12 + 6 = 18, which is above 15.
                    Assert.Equal("12", Text("TotalQuantityLabel"));

                    // goods of the reference books the income hasn't: not added to an income that takes no other goods
                    _program.Answer("OK");
                    Enter("BarcodeTextBox", "4601234000048");
                    Assert.StartsWith("Для строки '4601234000048' не удалось подобрать товар в этой накладной", _program.Dialogs.Last());
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageIncomeInfo, _program.Screen);
                    var counted = Stored("ПН-101");
                    // Only the milk line got a fact; the other two stay null, not 0.
                    Assert.Equal(new decimal?[] { 12m, null, null }, counted.IncomeItems.Select(i => i.QtyFact));
                    Assert.NotNull(counted.Lds);
                });
        }

        [Fact]
        public void TheLinesAreSortedCountedDeletedAndTheDiscrepanciesAndTotalsShown()
        {
            _program.UseScanner();
            _program.Run(() =>
                {
                    ToTheIncomes();
                    Receive("Получить все");
                    Open("ПН-101");
                    _program.Click("Список");
                    Assert.Equal(ViewState.PageIncomeItemList, _program.Screen);
                    Assert.Equal(new[] { "A-0001", "A-0002", "A-0006" }, Texts("ItemsListView"));
                    Menu("NameMenuItem"); // Кефир, Молоко, Сыр
                    Assert.Equal(new[] { "A-0002", "A-0001", "A-0006" }, Texts("ItemsListView"));

                    _program.Choose("ItemsListView", "A-0006");
                    _program.Scan("4601234000017"); // milk: К вводу opens the line the scan chose, not the one tapped before it
                    _program.Click("К вводу");
                    Assert.Equal("A-0001", Text("AssortmentExtCodeLabel"));
                    Enter("QtyTextBox", "24");
                    _program.Click("Назад");
                    _program.Click("Список");
                    _program.Choose("ItemsListView", "A-0006");
                    _program.Answer("ДА");
                    // ДА answers the delete confirmation asserted next, and A-0006 leaves the
                    // list.
                    _program.Click("Удалить");
                    Assert.StartsWith("Вы уверены, что желаете удалить товар 'A-0006,", _program.Dialogs.Last());
                    Assert.Equal(new[] { "A-0002", "A-0001" }, Texts("ItemsListView"));

                    // The discrepancy page lists only lines whose fact differs from need: kefir
                    // has nothing entered and cheese was deleted.
                    _program.Click("Расхождение");
                    Assert.Equal(ViewState.PageIncomeItemDiscrepancy, _program.Screen);
                    Assert.Equal(new[] { "A-0002" }, Texts("ItemsListView")); // milk: 24 of 24
                    _program.Click("Назад");
                    _program.Click("Назад");
                    _program.Click("Суммы");
                    Assert.Equal(ViewState.PageIncomeSummary, _program.Screen);
                    var rows = _program.Find<ListView>("InfoListView").Items.Cast<ListViewItem>().ToList();
                    // The first row's value columns after its label, formatted with two decimals.
                    Assert.Equal(new[] { "36.00", "24.00" }, rows[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text));
                    // need and fact differ: in red (no weighed goods left: equal)
                    Assert.Equal(new[] { true, false, true }, rows.Take(3).Select(r => r.ForeColor == System.Drawing.Color.Red));
                    Assert.Equal("2", rows.Last().SubItems[2].Text);
                    var list = _program.Find<ListView>("InfoListView"); // each number whole in its column (Mono cuts a longer one at the left, e.g. "1 418.1818")
                    // Every value column must leave at least 4 pixels beyond its text's measured
                    // width; i + 1 because Skip(1) dropped the label column.
                    Assert.All(rows.SelectMany(r => r.SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select((s, i) => list.Columns[i + 1].Width - TextRenderer.MeasureText(s.Text, list.Font, System.Drawing.Size.Empty, TextFormatFlags.NoPadding).Width)), room => Assert.True(room >= 4));
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageIncomeInfo, _program.Screen);
                });
        }

        [Fact]
        public void TheHeaderIsEditedAndSaved()
        {
            _program.Run(() =>
                {
                    ToTheIncomes();
                    Receive("Получить все");
                    Open("ПН-101");
                    _program.Click("Изменить");
                    Assert.Equal(ViewState.PageIncomeInfoEdit, _program.Screen);
                    _program.Answer("ДА");
                    // ДА accepts the supplier choice that the contractor button opens.
                    _program.Click("ContractorButton");
                    Assert.Equal("АО \"Хлебозавод №5\"", Text("ContractorTextbox"));
                    // The number dialog is answered with Подтвердить and the new text.
                    _program.Answer("Подтвердить", "ПН-101А");
                    _program.Click("NumberButton");
                    Assert.Equal("ПН-101А", Text("NumberTextbox"));
                    _program.Click("Сохранить");
                    // Saving goes on to the input page, not back to the info page.
                    Assert.Equal(ViewState.PagePersistentIncomeItem, _program.Screen);
                    _program.Click("Назад");
                    Assert.Equal("ПН-101А", _program.Find<Label>("NumberLabel").Text);
                    Assert.Equal("АО \"Хлебозавод №5\"", Text("ContractorTextbox"));
                    // The new contractor's id reaches storage along with the changed number.
                    Assert.Equal(2L, Stored("ПН-101А").ContractorId);
                });
        }

        [Fact]
        public void ApprovedIncomesAreSentWithinTheUnlicensedLimits()
        {
            _program.Run(() =>
                {
                    ToTheIncomes();
                    Receive("Получить все");
                    Open("ПН-101");
                    _program.Click("К вводу");
                    Enter("BarcodeTextBox", "4609876000013"); // 6 milk
                    Enter("QtyTextBox", "2"); // 12
                    _program.Click("Назад");
                    _program.Click("Утвердить");
                    // Approval shows the label, and an approved income then refuses input.
                    Assert.True(_program.Find<Label>("IsApprovedLabel").Visible);
                    _program.Answer("OK");
                    _program.Click("К вводу");
                    Assert.StartsWith("Нельзя изменить утвержденную приходную накладную.", _program.Dialogs.Last());
                    _program.Click("Назад");
                    Open("ПН-102");
                    _program.Click("К вводу");
                    Enter("BarcodeTextBox", "4601234000048"); // 1 bread
                    _program.Click("Назад");
                    _program.Click("Утвердить");
                    _program.Click("Назад");

                    _program.Click("Передать");
                    Assert.Equal(ViewState.PageIncomeTransmit, _program.Screen);
                    var headers = _program.Find<ListView>("listViewHeaders");
                    // Both approved incomes are offered.
                    Assert.Equal(2, headers.Items.Count);
                    _program.Answer("ДА");
                    _program.Answer("OK");
                    _program.Click("Передать");
                    // Together they pass the unlicensed limit: 12 milk alone is over 10 units.
                    Assert.StartsWith("Данная функция не лицензирована. По-этому передача данных ограничена суммой не более 100р или 10ед.", _program.Dialogs.Last());
                    Assert.Equal(ViewState.PageIncomeTransmit, _program.Screen);

                    // Unchecking ПН-101 leaves only ПН-102's 1 bread, which is then sent.
                    headers.Items.Cast<ListViewItem>().Single(i => i.Text.StartsWith("№ПН-101")).Checked = false;
                    _program.Answer("ДА");
                    _program.Answer("OK");
                    _program.Click("SendAndAcceptButton");
                    Assert.StartsWith("Все выбранные накладные были успешно отправлены.", _program.Dialogs.Last());
                    // Success returns to the incomes list.
                    Assert.Equal(ViewState.PageIncomeList, _program.Screen);
                    var sent = Stored("ПН-102");
                    // After sending, the income and its line carry ext codes, read back from
                    // storage.
                    Assert.Equal("IN-102", sent.ExtCode);
                    Assert.Equal("IN-102/1", sent.IncomeItems.Single(i => i.QtyFact == 1m).ExtCode);
                });
            // Outside Run: the files the device service received are checked after the program
            // ends.
            var journal = File.ReadAllText(Path.Combine(_program.CurrentDir, "service-received", "journal.txt"));
            Assert.Contains(";income;SaveAccept;", journal);
            var document = Directory.GetFiles(Path.Combine(_program.CurrentDir, "service-received"), "income-*.xml").Single();
            // Exactly one income document, holding the 1 entered for bread.
            Assert.Contains("qtyFact=\"1\"", File.ReadAllText(document));
        }

        [Fact]
        public void TrustedAcceptanceIsHiddenWithoutALicence()
        {
            _program.Run(() =>
                {
                    ToTheIncomes();
                    _program.Click("Назад");
                    // Without a licence the mode button is hidden, and its key '8' does not open
                    // it either; the screen stays on mode choice.
                    Assert.False(_program.Find<Control>("8. Доверительная").Visible);
                    _program.Key('8');
                    Assert.Equal(ViewState.PageChooseMode, _program.Screen);
                });
        }
    }
}

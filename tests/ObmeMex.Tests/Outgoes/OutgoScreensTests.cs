/*
 * Drives the outgo screens end to end through ProgramHarness, which starts the program as
 * Program.Main does with a scanner attached. The harness clicks controls by caption or name, takes
 * queued dialog answers and records each dialog shown as "text | caption". Each test walks to the
 * outgo list with ToTheOutgoes and usually receives the sample outgoes with ReceiveAll. It then
 * acts on the screens and checks both what the views show and what the data source for the chosen
 * division has stored. Answers are queued before the click that raises their dialog, and saved
 * settings are read from settings.xml after Run returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Settings;
using ObmeMex.Tests.Program;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Outgoes;
using Xunit;

namespace ObmeMex.Tests.Outgoes
{
    /// <summary>
    /// The outgo (shipment) screens, run as Program.Main starts the program, against the device service stand-in: its
    /// sample outgoes of 2 June for "Магазин №1" are РН-201 (one line A-0003, no other goods allowed) and РН-202 (A-0004
    /// and A-0007, other goods allowed).
    /// </summary>
    [Collection("ContainerKernel")]
    public class OutgoScreensTests : IDisposable
    {
        /// <summary>
        /// As the tests show, a Milk scan finds A-0001 one unit at a time, MilkBox finds the same
        /// goods with a multiplier of 12, and Bread finds A-0004.
        /// </summary>
        private const string Milk = "4601234000017", MilkBox = "1460123400009", Bread = "4601234000048";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own harness, and
        /// Dispose releases it.
        /// </summary>
        private readonly ProgramHarness _program = new ProgramHarness();

        public OutgoScreensTests()
        {
            // Attached before Run starts the program, so Scan works in every test.
            _program.UseScanner();
        }

        public void Dispose()
        {
            _program.Dispose();
        }

        // Start, the division, the reference books, the mode choice, "Отгрузка" (after its licence notice).
        private void ToTheOutgoes()
        {
            // Each Answer is queued ahead of the click whose dialog it answers; the last OK closes
            // the notice that "4. Отгрузка" raises.
            _program.Click("buttonStart");
            _program.Answer("ДА");
            _program.Click("Получить");
            _program.Choose("listViewDivisions", "Магазин №1 \"Центральный\"");
            _program.Click("Далее");
            _program.Answer("OK");
            _program.Click("ПОЛУЧИТЬ");
            _program.Click("Далее");
            _program.Answer("OK");
            _program.Click("4. Отгрузка");
            Assert.Equal(ViewState.PageOutgoList, _program.Screen);
        }

        // "Получить", the date 2 June, "Получить все": every outgo of that date in place of the local ones.
        private void ReceiveAll()
        {
            _program.Click("Получить");
            Assert.Equal(ViewState.PageOutgoReceiveDate, _program.Screen);
            ((IPageOutgoReceiveDateView)_program.Presenter.View).Date = new DateTime(2025, 6, 2, 15, 30, 0);
            _program.Answer("OK");
            _program.Click("Получить все");
            Assert.Equal(ViewState.PageOutgoList, _program.Screen);
            // The success message must be the last recorded dialog, so any box raised after it
            // fails this check.
            Assert.Equal("Расходные накладные получены. | Сообщение.", _program.Dialogs.Last());
        }

        private void Open(string number)
        {
            // The space after the number keeps a longer number from matching: "№РН-202 " finds
            // РН-202's line but not РН-202/1's. Single throws if no line or several lines match.
            _program.Choose("HeadersListView", Texts("HeadersListView").Single(t => t.StartsWith("№" + number + " ")));
            _program.Click("Показать");
            Assert.Equal(ViewState.PageOutgoInfo, _program.Screen);
        }

        private string[] Texts(string listView)
        {
            return _program.Find<ListView>(listView).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private string[] Numbers()
        {
            // Each text starts with "№" and the number ends at the first space, so "№РН-201 ..."
            // gives "РН-201"; a text with no space makes IndexOf return -1 and Substring throw.
            return Texts("HeadersListView").Select(t => t.Substring(1, t.IndexOf(' ') - 1)).ToArray();
        }

        private void Check(string listView, string number, bool check = true)
        {
            // Ticks or clears the line's checkbox directly on the ListView, which the
            // receive-select and transmit screens then read as the chosen outgoes.
            _program.Find<ListView>(listView).Items.Cast<ListViewItem>().Single(i => i.Text.StartsWith("№" + number + " ")).Checked = check;
        }

        private void Menu(string field)
        {
            ((MenuItem)_program.View.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_program.View)).PerformClick();
        }

        // The quantity typed and confirmed with Enter, as on the terminal's keyboard.
        private void TypeQty(string qty)
        {
            var box = _program.Find<TextBox>("QtyTextBox");
            box.Text = qty;
            // OnKeyDown is protected on Control, so reflection calls it with Enter to raise the
            // box's KeyDown as a key press would; the text is set first so the handler sees the
            // typed quantity.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(KeyEventArgs) }, null)
                           .Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        private IOutgoDataSource Outgoes
        {
            // Resolved afresh on each read for the division kept in program state under
            // "Division", so checks see what the screens stored rather than what they display.
            get { return _program.Container.ResolveOutgoDataSource(_program.Container.ResolveState().GetOrDefault<Division>("Division")); }
        }

        private Outgo Stored(string number)
        {
            // Single requires exactly one stored outgo with that number; LoadOutgo then fills its
            // lines.
            var outgo = Outgoes.GetOutgoes().Single(o => o.Number == number);
            Outgoes.LoadOutgo(outgo);
            return outgo;
        }

        [Fact]
        public void AllOutgoesOfADateAreReceivedInPlaceOfTheLocalOnesAfterAQuestion()
        {
            _program.Run(() =>
                {
                    // The list is empty before any receive, so the first ReceiveAll raises no
                    // replace question and needs no answer for it.
                    ToTheOutgoes();
                    Assert.Empty(Texts("HeadersListView"));
                    ReceiveAll();
                    Assert.Equal(new[] { "РН-201", "РН-202" }, Numbers());
                    var counted = Stored("РН-202").OutgoItems[0]; // counted on the terminal
                    // Written straight to storage to stand for a count made on the terminal; the
                    // second receive must discard it.
                    counted.QtyFact = 3m;
                    Outgoes.UpdateOutgoItem(counted);

                    // Answering no to the replace question keeps the list screen and the local
                    // outgoes.
                    _program.Answer("НЕТ");
                    _program.Click("Получить");
                    Assert.Equal(ViewState.PageOutgoList, _program.Screen);
                    Assert.StartsWith("При получении расходных накладных с сервера все имеющиеся", _program.Dialogs.Last());
                    _program.Answer("ДА");
                    // With yes queued, ReceiveAll's first click passes the question, and the
                    // outgoes are received again in place of the local ones.
                    ReceiveAll();
                    Assert.Equal(new[] { "РН-201", "РН-202" }, Numbers());
                    // The server's needed quantities 10 and 2 come back, and the local count of 3
                    // is gone.
                    Assert.Equal(new decimal?[] { 10m, 2m }, Stored("РН-202").OutgoItems.Select(i => i.QtyNeed));
                    Assert.Null(Stored("РН-202").OutgoItems[0].QtyFact);
                });
        }

        [Fact]
        public void ChosenOutgoesAreReceivedFromTheServersList()
        {
            _program.Run(() =>
                {
                    ToTheOutgoes();
                    _program.Click("Получить");
                    ((IPageOutgoReceiveDateView)_program.Presenter.View).Date = new DateTime(2025, 6, 2);
                    _program.Answer("OK");
                    _program.Click("Выбрать из");
                    Assert.Equal(ViewState.PageOutgoReceiveSelect, _program.Screen);
                    // The server's list is sorted on this screen before anything is received.
                    Menu("ContrNameAscMenuItem"); // РН-202 has no contractor
                    Assert.Equal(new[] { "РН-202", "РН-201" }, Numbers());

                    _program.Answer("OK");
                    // With no line checked, receiving is refused with a message and the screen
                    // stays.
                    _program.Click("Получить");
                    Assert.Equal(ViewState.PageOutgoReceiveSelect, _program.Screen);
                    Assert.StartsWith("Выберите хотя бы одну расходную накладную.", _program.Dialogs.Last());
                    Check("HeadersListView", "РН-202");
                    _program.Answer("OK");
                    _program.Click("Получить");
                    Assert.Equal(ViewState.PageOutgoList, _program.Screen);
                    // Only the checked outgo is stored, so РН-201 is not received.
                    Assert.Equal(new[] { "РН-202" }, Numbers());
                    Assert.Equal(2, Stored("РН-202").OutgoItems.Count);
                });
        }

        [Fact]
        public void TheOutgoListIsSortedAsChosenAndAnOutgoIsDeletedAfterConfirmation()
        {
            _program.Run(() =>
                {
                    ToTheOutgoes();
                    ReceiveAll();
                    Menu("ContractorNameMenuItem"); // РН-202 has no contractor
                    Assert.Equal(new[] { "РН-202", "РН-201" }, Numbers());
                    // Sorting by number afterwards restores the order РН-201, РН-202.
                    Menu("NumberMenuItem");
                    Assert.Equal(new[] { "РН-201", "РН-202" }, Numbers());
                    Menu("DivisionInNameMenuItem"); // РН-201 has no receiving division

                    // Under the division sort РН-201 comes first, so the item at index 1 is
                    // РН-202, as the delete question confirms.
                    _program.Choose("HeadersListView", Texts("HeadersListView")[1]);
                    // No is queued first, so the first delete click asks and keeps both outgoes;
                    // yes then lets the second click delete from both the list and storage.
                    _program.Answer("НЕТ");
                    _program.Click("Удалить");
                    Assert.Equal("Удалить расходную накладную №РН-202? | Вопрос", _program.Dialogs.Last());
                    Assert.Equal(2, Numbers().Length);
                    _program.Answer("ДА");
                    _program.Click("Удалить");
                    Assert.Equal(new[] { "РН-201" }, Numbers());
                    Assert.Equal(new[] { "РН-201" }, Outgoes.GetOutgoes().Select(o => o.Number));
                });
            // The last list sort is saved to settings.xml under OutgoSortOrderParam, which is read
            // once Run has returned.
            Assert.Contains("name=\"OutgoSortOrderParam\">4<", File.ReadAllText(Path.Combine(_program.CurrentDir, "settings.xml")));
        }

        [Fact]
        public void AnOpenedOutgoIsApprovedOnlyUneditedAndItsHeaderIsEdited()
        {
            _program.Run(() =>
                {
                    ToTheOutgoes();
                    ReceiveAll();
                    Open("РН-202");
                    Assert.Equal("РН-202", _program.Find<Label>("NumberLabel").Text);
                    // Approval shows the label and is stored at once, before any navigation back.
                    _program.Click("Утвердить");
                    Assert.True(_program.Find<Label>("IsApprovedLabel").Visible);
                    Assert.True(Stored("РН-202").IsApproved);
                    _program.Answer("OK");
                    // While the outgo is approved, editing is refused with a message.
                    _program.Click("Изменить");
                    Assert.Equal("Нельзя изменить утвержденную расходную накладную. | Сообщение.", _program.Dialogs.Last());
                    // Unapproving hides the label and makes the header editable again.
                    _program.Click("Разутвердить");
                    Assert.False(_program.Find<Label>("IsApprovedLabel").Visible);

                    _program.Click("Изменить");
                    Assert.Equal(ViewState.PageOutgoInfoEdit, _program.Screen);
                    _program.Answer("ДА"); // the first contractor of the list
                    _program.Click("ContractorButton");
                    Assert.Equal("АО \"Хлебозавод №5\"", _program.Find<TextBox>("ContractorTextbox").Text);
                    _program.Find<TextBox>("NumberTextbox").Text = "РН-202/1";
                    // Saving writes the new number and contractor, while the receiving division,
                    // which is not on the edit screen, keeps its received value.
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageOutgoInfo, _program.Screen);
                    Assert.Equal("РН-202/1", _program.Find<Label>("NumberLabel").Text);
                    var stored = Stored("РН-202/1");
                    Assert.Equal("АО \"Хлебозавод №5\"", stored.ContractorName);
                    Assert.Equal("Магазин №2 \"Северный\"", stored.DivisionInName);

                    _program.Click("Назад");
                    // The renamed outgo keeps its place after РН-201 in the list.
                    Assert.Equal(new[] { "РН-201", "РН-202/1" }, Numbers());
                });
        }

        [Fact]
        public void ANewOutgoIsCreatedAndItsGoodsAreScannedReplacedAndSubtracted()
        {
            // Set before Run, so the started program reads 20 as the most an outgo line may hold.
            _program.Setting(SettingName.MaximimQuantityForOutgoing, "20");
            _program.Run(() =>
                {
                    ToTheOutgoes();
                    _program.Click("Создать");
                    Assert.Equal(ViewState.PageOutgoCreate, _program.Screen);
                    _program.Answer("OK");
                    _program.Click("Создать");
                    // Creating without a contractor is refused with a message.
                    Assert.Equal("Выберите поставщика. | Сообщение.", _program.Dialogs.Last());
                    _program.Answer("ДА");
                    // The queued yes picks a contractor; with a number filled in, Создать opens
                    // item entry for the new outgo.
                    _program.Click("buttonSelectContractor");
                    _program.Find<TextBox>("NumberTextBox").Text = "Н-1";
                    _program.Click("Создать");
                    Assert.Equal(ViewState.PagePersistentOutgoItem, _program.Screen);

                    _program.Scan(Milk);
                    // Each Milk scan adds one unit, so two scans show 2.
                    _program.Scan(Milk);
                    Assert.Equal("A-0001", _program.Find<Label>("AssortmentExtCodeLabel").Text);
                    Assert.Equal("2", _program.Find<Label>("TotalQuantityLabel").Text);
                    TypeQty("5");
                    // Replace sets the total to the typed 5 instead of adding it.
                    _program.Click("Заменить");
                    Assert.Equal("5", _program.Find<Label>("TotalQuantityLabel").Text);
                    TypeQty("1");
                    // Subtract takes the typed 1 off the total: 5 - 1 = 4.
                    _program.Click("Вычесть");
                    Assert.Equal("4", _program.Find<Label>("TotalQuantityLabel").Text); // taken off the 5 that stood before it
                    _program.Scan(MilkBox); // a box of 12
                    // The multiplier adds 12: 4 + 12 = 16.
                    Assert.Equal("16", _program.Find<Label>("TotalQuantityLabel").Text);
                    _program.Answer("OK");
                    // 16 + 12 = 28 is over the limit of 20.
                    _program.Scan(MilkBox); // 12 more are over the maximum: refused, the stored total shows
                    Assert.Contains("больше максимально разрешённого", _program.Dialogs.Last());
                    Assert.Equal("16", _program.Find<Label>("TotalQuantityLabel").Text);
                    // Bread adds a second line, A-0004, with one unit.
                    _program.Scan(Bread);
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageOutgoInfo, _program.Screen);

                    var created = Stored("Н-1");
                    Assert.Equal("АО \"Хлебозавод №5\"", created.ContractorName);
                    Assert.True(created.CanAddAssortments);
                    Assert.NotNull(created.Fds);
                    Assert.Equal(new[] { "A-0001", "A-0004" }, created.OutgoItems.Select(i => i.AssortmentExtCode));
                    // Lines stay in scan order with their final totals; the refused box left the
                    // first line at 16.
                    Assert.Equal(new decimal?[] { 16m, 1m }, created.OutgoItems.Select(i => i.QtyFact));
                });
        }

        [Fact]
        public void OutgoLinesAreListedSortedFoundByScanDeletedAndOpenedForInput()
        {
            _program.Run(() =>
                {
                    ToTheOutgoes();
                    ReceiveAll();
                    Open("РН-202");
                    _program.Click("Список");
                    Assert.Equal(ViewState.PageOutgoItemList, _program.Screen);
                    Assert.Equal(new[] { "A-0004", "A-0007" }, Texts("ItemsListView"));
                    // Sorting by needed quantity puts A-0007, which needs 2, before A-0004, which
                    // needs 10.
                    Menu("QtyNeedMenuItem");
                    Assert.Equal(new[] { "A-0007", "A-0004" }, Texts("ItemsListView"));

                    _program.Choose("ItemsListView", "A-0007");
                    // The scan moves the selection from the chosen A-0007 line to the A-0004 line
                    // it matches, so the delete that follows asks about A-0004.
                    _program.Scan(Bread); // finds the line of A-0004
                    _program.Answer("ДА");
                    _program.Click("Удалить");
                    Assert.StartsWith("Вы уверены, что желаете удалить товар 'A-0004, ", _program.Dialogs.Last());
                    Assert.Equal(new[] { "A-0007" }, Texts("ItemsListView"));
                    Assert.Equal(new[] { "A-0007" }, Stored("РН-202").OutgoItems.Select(i => i.AssortmentExtCode));

                    _program.Choose("ItemsListView", "A-0007");
                    // Opens input for the selected line; each Назад then goes back one screen.
                    _program.Click("К вводу");
                    Assert.Equal(ViewState.PagePersistentOutgoItem, _program.Screen);
                    Assert.Equal("A-0007", _program.Find<Label>("AssortmentExtCodeLabel").Text);
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageOutgoItemList, _program.Screen);
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageOutgoInfo, _program.Screen);
                });
            // The line sort chosen on the list screen is saved under OutgoItemSortOrderParam.
            Assert.Contains("name=\"OutgoItemSortOrderParam\">2<", File.ReadAllText(Path.Combine(_program.CurrentDir, "settings.xml")));
        }

        [Fact]
        public void OtherGoodsAreRefusedWhereTheOutgoForbidsThem()
        {
            _program.Run(() =>
                {
                    ToTheOutgoes();
                    ReceiveAll();
                    Open("РН-201");
                    _program.Click("К вводу");
                    Assert.Equal(ViewState.PagePersistentOutgoItem, _program.Screen);
                    // Scanning the outgo's own goods shows its line and counts one unit.
                    _program.Scan("4601234000031"); // the outgo's own A-0003
                    Assert.Equal("A-0003", _program.Find<Label>("AssortmentExtCodeLabel").Text);
                    _program.Answer("OK"); // and no other box follows (the harness fails on one unanswered)
                    // Milk's goods are not in РН-201, which allows no other goods, so the scan is
                    // refused with a message and no line is added.
                    _program.Scan(Milk);
                    Assert.StartsWith("Для строки '" + Milk + "' не удалось подобрать товар в этой накладной", _program.Dialogs.Last());
                    _program.Click("Назад");
                    // Only the outgo's own line remains, holding the one scanned unit.
                    Assert.Equal(new decimal?[] { 1m }, Stored("РН-201").OutgoItems.Select(i => i.QtyFact));
                });
        }

        [Fact]
        public void TheOutgoSettingsPageSetsTheLineListViewAndTheQuantityLimit()
        {
            _program.Run(() =>
                {
                    _program.Answer("OK", "");
                    _program.Click("2. Настройки");
                    _program.Click("3. Режим работы");
                    _program.Click("4. Настройки");
                    Assert.Equal(ViewState.PageSettingsOutgo, _program.Screen);
                    // Choosing the table mode and a limit of 10, then saving, makes the line list
                    // a DataGrid and lowers the scan limit checked below.
                    _program.Choose("OutgoItemsShowModeComboBox", "Таблица");
                    _program.Find<TextBox>("MaximumQuantityForOutgoTextBox").Text = "10";
                    _program.Click("Сохранить");
                    _program.Click("7. Назад");
                    _program.Click("6. Назад");
                    Assert.Equal(ViewState.PageStart, _program.Screen);

                    ToTheOutgoes();
                    ReceiveAll();
                    Open("РН-202");
                    _program.Click("Список");
                    var grid = _program.Find<DataGrid>("ItemsDataGrid");
                    // The grid is bound through a BindingSource of OutgoItem, whose Position
                    // selects the line the delete acts on.
                    var lines = (BindingSource)grid.DataSource;
                    Assert.Equal(2, lines.Count);
                    // TextRenderer measures each code in the grid font without padding, and at
                    // least 4 pixels must remain within the first column's width.
                    Assert.All(lines.Cast<OutgoItem>(), i => Assert.True(grid.TableStyles[0].GridColumnStyles[0].Width - TextRenderer.MeasureText(i.AssortmentExtCode, grid.Font, System.Drawing.Size.Empty, TextFormatFlags.NoPadding).Width >= 4, i.AssortmentExtCode)); // each code whole in the Код column (Mono cut A-0004 to A-000)
                    // Position 1 selects A-0007, the second line, so the delete removes it.
                    lines.Position = 1;
                    _program.Answer("ДА");
                    _program.Click("Удалить");
                    Assert.Equal(new[] { "A-0004" }, lines.Cast<OutgoItem>().Select(i => i.AssortmentExtCode));
                    Assert.Equal("A-0004", grid[0, 0]); // the line left is drawn in the grid's columns
                    // Setting ActiveControl moves the focus off the grid before К вводу opens
                    // input for the current line.
                    _program.View.FindForm().ActiveControl = _program.Find<Control>("GotoButton"); // a tap takes the focus from the grid
                    _program.Click("К вводу");
                    Assert.Equal(ViewState.PagePersistentOutgoItem, _program.Screen);
                    _program.Answer("OK");
                    _program.Scan(MilkBox); // 12 > 10
                    // One box of 12 is over the new limit of 10, so the scan is refused, and the
                    // message names the typed quantity and the multiplier.
                    Assert.StartsWith("Введённое количество 1 с учётом множителя 12", _program.Dialogs.Last());
                });
        }

        [Fact]
        public void ApprovedOutgoesAreSentWithinTheUnlicensedLimitOfTenUnits()
        {
            _program.Run(() =>
                {
                    ToTheOutgoes();
                    ReceiveAll();
                    // РН-201 counted 11, РН-202 counted 1, both approved
                    foreach (var outgo in new[] { Stored("РН-201"), Stored("РН-202") })
                    {
                        // Written straight to storage through the data source, so the transmit
                        // screen lists approved outgoes with these counts.
                        outgo.OutgoItems[0].QtyFact = outgo.Number == "РН-201" ? 11m : 1m;
                        Outgoes.UpdateOutgoItem(outgo.OutgoItems[0]);
                        outgo.IsApproved = true;
                        Outgoes.UpdateOutgo(outgo);
                    }

                    _program.Click("Передать");
                    Assert.Equal(ViewState.PageOutgoTransmit, _program.Screen);
                    // Ascending by contractor name puts РН-202 first, as it did on the
                    // receive-select screen.
                    Menu("ContrNameAscMenuItem");
                    Assert.Equal(new[] { "РН-202", "РН-201" }, Numbers());
                    Check("HeadersListView", "РН-201");
                    Check("HeadersListView", "РН-202");
                    // Answers for the boxes the send raises are queued before each of the two
                    // attempts.
                    _program.Answer("ДА");
                    _program.Answer("OK");
                    _program.Click("Передать");
                    // The 11 units of РН-201 alone exceed the unlicensed limit of ten, so nothing
                    // is sent.
                    Assert.StartsWith("Данная функция не лицензирована. По-этому передача данных ограничена", _program.Dialogs.Last());

                    // With only РН-202 checked, one unit goes, which is within the limit.
                    Check("HeadersListView", "РН-201", false);
                    _program.Answer("ДА");
                    _program.Answer("OK");
                    _program.Click("Передать");
                    Assert.StartsWith("Все выбранные накладные были успешно отправлены.", _program.Dialogs.Last());
                    Assert.Equal(ViewState.PageOutgoTransmit, _program.Screen);
                    Assert.Equal(2, Texts("HeadersListView").Length); // kept: documents are not deleted after sending
                    Assert.False(string.IsNullOrEmpty(Stored("РН-202").ExtCode));
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageOutgoList, _program.Screen);
                });
            // Single proves the refused attempt wrote no file; the one file written holds РН-202
            // and its counted quantity of 1.
            var sent = Directory.GetFiles(Path.Combine(_program.CurrentDir, "service-received"), "outgo-*.xml").Single();
            Assert.Contains("number=\"РН-202\"", File.ReadAllText(sent));
            Assert.Contains("qtyFact=\"1\"", File.ReadAllText(sent));
        }
    }
}

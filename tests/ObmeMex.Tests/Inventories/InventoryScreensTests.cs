/*
 * Drives the program's stock-taking screens end to end through ProgramHarness and checks both what
 * the screens show and what the division's inventory data source keeps. Each test may write
 * settings first, then calls _program.Run with a body that clicks, types, scans and queues dialog
 * answers on the program's UI thread. Answer only queues a reply: the next modal dialog shown
 * takes it, so each one is queued before the action that opens its dialog. A dialog with no reply
 * queued, or a reply left over, fails the run, so a click with nothing queued also asserts that no
 * dialog appeared. The private helpers reach the received inventories, open one, read control
 * texts, tree nodes, list rows and drawn pixels, and reload inventories from the data source so
 * persistence is checked apart from the display.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Tests.Program;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Inventories;
using Xunit;

namespace ObmeMex.Tests.Inventories
{
    /// <summary>The stock-taking screens, run as Program.Main starts the program, against the device service stand-in.</summary>
    [Collection("ContainerKernel")]
    public class InventoryScreensTests : IDisposable
    {
        /// <summary>
        /// Caption of the sheet the received inventories sit under: the tree's top node, the
        /// expected first entry of Tree(), and the node chosen when the whole sheet is deleted.
        /// </summary>
        private const string Sheet = "Инвентаризация молочного отдела";
        /// <summary>
        /// xUnit builds a new instance for every fact, so every test gets its own program folder,
        /// settings and service data, removed again in Dispose.
        /// </summary>
        private readonly ProgramHarness _program = new ProgramHarness();

        public void Dispose()
        {
            // Runs after each test has finished with the program; closes the service and deletes
            // the temporary folder.
            _program.Dispose();
        }

        // Start, the division, the reference books, "1. Инвентаризация": the sheets of 2 June received.
        private void ToTheReceivedInventories()
        {
            _program.Click("buttonStart");
            // Queued before the clicks so that the next modal dialog, whichever click raises it,
            // finds its reply waiting.
            _program.Answer("ДА");
            _program.Click("Получить");
            // Choose matches the row's text exactly, and Single throws when no row, or more than
            // one, has it.
            _program.Choose("listViewDivisions", "Магазин №1 \"Центральный\"");
            _program.Click("Далее");
            _program.Answer("OK");
            _program.Click("ПОЛУЧИТЬ");
            _program.Click("Далее");
            _program.Answer("OK");
            // A partial caption is enough: Find tries the control name, then the exact caption,
            // then any caption containing the text.
            _program.Click("1. Инвента");
            Assert.Equal(ViewState.PageInventoryList, _program.Screen);

            _program.Click("Получить");
            Assert.Equal(ViewState.PageInventoryReceiveDate, _program.Screen);
            ((IPageInventoryReceiveDateView)_program.Presenter.View).Date = new DateTime(2025, 6, 2);
            _program.Answer("OK");
            _program.Click("Получить все");
            Assert.Equal(ViewState.PageInventoryList, _program.Screen);
            // Dialogs holds each answered dialog's label and text-box texts and grid cells joined
            // by " | ", so Contains checks only part of the message.
            Assert.Contains("Инв. описи получены.", _program.Dialogs.Last());
        }

        // The inventory chosen in the list and opened: its header page.
        private void Open(string inventory)
        {
            // The tree is searched at every depth by exact node text, so an inventory number must
            // be unique across all sheets.
            _program.Choose("InventoriesTreeView", inventory);
            _program.Click("Далее");
            Assert.Equal(ViewState.PageInventoryInfo, _program.Screen);
        }

        private string Text(string control)
        {
            // Text of the first control matched by name or caption in the current view, as the
            // screen shows it.
            return _program.Find<Control>(control).Text;
        }

        private string[] Tree()
        {
            // Flattens two levels only: each top node followed by its children prefixed with two
            // spaces, e.g. { Sheet, "  1", "  2" }; grandchildren are left out.
            return _program.Find<TreeView>("InventoriesTreeView").Nodes.Cast<TreeNode>()
                           .SelectMany(n => new[] { n.Text }.Concat(n.Nodes.Cast<TreeNode>().Select(c => "  " + c.Text))).ToArray();
        }

        private string[] Items()
        {
            // First-column text of each row in display order, so sort checks compare whole arrays.
            return _program.Find<ListView>("ItemsListView").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        // The pixels a button shows.
        private string Drawn(string button)
        {
            var control = _program.Find<Control>(button);
            using (var bitmap = new System.Drawing.Bitmap(control.Width, control.Height))
            {
                control.DrawToBitmap(bitmap, control.ClientRectangle);
                // Every pixel in row-major order: index i is x = i % width, y = i / width, so for
                // a 40-pixel-wide button i = 85 is (5, 2). Two captures differ as strings if any
                // single pixel differs.
                return string.Join(",", Enumerable.Range(0, bitmap.Width * bitmap.Height).Select(i => bitmap.GetPixel(i % bitmap.Width, i / bitmap.Width).ToArgb()));
            }
        }

        // The colours the screen shows along a line of a control.
        private static int[] Shown(Control control, int y)
        {
            // Pending paint messages are handled first, because the pixels are copied from the
            // screen rather than from the control's own drawing.
            Application.DoEvents();
            // A strip 100 pixels wide and one high at height y, converted from the control's
            // coordinates to the screen's.
            var line = control.RectangleToScreen(new System.Drawing.Rectangle(0, y, 100, 1));
            using (var bitmap = new System.Drawing.Bitmap(line.Width, 1))
            {
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                    graphics.CopyFromScreen(line.Location, System.Drawing.Point.Empty, line.Size);
                // Only the distinct colours are kept, so a line drawn all white gives exactly one
                // value.
                return Enumerable.Range(0, line.Width).Select(x => bitmap.GetPixel(x, 0).ToArgb()).Distinct().ToArray();
            }
        }

        // Text typed into a box of the entry page and Enter pressed.
        private void Enter(string textBox, string text)
        {
            var box = _program.Find<TextBox>(textBox);
            box.Text = text;
            // OnKeyDown and OnKeyUp are protected, so they are found on Control by signature and
            // invoked by reflection. Unlike the harness's Type, no OnKeyPress is raised and the
            // box is chosen by name, not by focus.
            foreach (var method in new[] { "OnKeyDown", "OnKeyUp" })
                typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(KeyEventArgs) }, null)
                               .Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        private Division Division
        {
            // The division picked on the start screens, read from the program's state under the
            // key "Division".
            get { return _program.Container.ResolveState().GetOrDefault<Division>("Division"); }
        }

        private IInventoryDataSource Inventories
        {
            // Resolved again on every use, for the division current at that moment.
            get { return _program.Container.ResolveInventoryDataSource(Division); }
        }

        // The inventory of that number as the device keeps it, with its lines.
        private Inventory Stored(string number)
        {
            // Single throws if the number is missing or appears in two sheets.
            var inventory = Inventories.GetInventorySheets().SelectMany(s => s.Inventories).Single(i => i.Number == number);
            // The sheets give only the headers; LoadInventory fills the lines, using the
            // division's reference-book data source.
            Inventories.LoadInventory(inventory, _program.Container.ResolveSpravDataSource(Division));
            return inventory;
        }

        [Fact]
        public void InventoriesAreReceivedForADateAndReceivingAgainAsksFirst()
        {
            _program.Run(() =>
                {
                    ToTheReceivedInventories();
                    // The sample data yields one sheet holding inventories "1" and "2".
                    Assert.Equal(new[] { Sheet, "  1", "  2" }, Tree());

                    // "НЕТ" declines the warning that receiving again replaces what is kept, so
                    // the list stays on screen; "ДА" below goes on to the date page.
                    _program.Answer("НЕТ");
                    _program.Click("Получить");
                    Assert.Equal(ViewState.PageInventoryList, _program.Screen);
                    Assert.Contains("При получении инвентаризационных ведомостей и описей с сервера все имеющиеся", _program.Dialogs.Last());
                    _program.Answer("ДА");
                    _program.Click("Получить");
                    Assert.Equal(ViewState.PageInventoryReceiveDate, _program.Screen);
                    // Two Назад steps walk back from the date page through the list to the mode
                    // choice.
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageInventoryList, _program.Screen);
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageChooseMode, _program.Screen);
                });
        }

        [Fact]
        public void AnInventoryIsOpenedItsModeChangedAndItIsApproved()
        {
            _program.Run(() =>
                {
                    ToTheReceivedInventories();
                    Open("1");
                    Assert.Equal("Иванова А. П.", Text("FioLabel"));
                    // The header counts three lines for inventory "1".
                    Assert.Equal("3", Text("InventoryItemCount"));
                    Assert.Equal("Штрих-код", Text("ModeLabel"));

                    // The reply chooses "Цена" in the dialog's list, then presses Выбрать.
                    _program.Answer("Выбрать", "Цена");
                    _program.Click("ModeChangeButton");
                    Assert.Equal("Цена", Text("ModeLabel"));
                    // Nothing is queued here, so approving must not show a dialog or the run
                    // fails.
                    _program.Click("Утвердить");
                    Assert.True(_program.Find<Label>("IsApprovedLabel").Visible);
                    _program.Answer("OK");
                    // An approved inventory refuses input: the screen stays on the header and a
                    // dialog explains why.
                    _program.Click("К вводу");
                    Assert.Equal(ViewState.PageInventoryInfo, _program.Screen);
                    Assert.Contains("Нельзя изменить утвержденную", _program.Dialogs.Last());

                    _program.Click("Назад");
                    // Approved inventories are marked in the tree with "(утв.)".
                    Assert.Equal(new[] { Sheet, "  1 (утв.)", "  2" }, Tree());
                    // Reloaded from the data source, so approval and the price mode are shown to
                    // have been saved and not only displayed.
                    var stored = Stored("1");
                    Assert.True(stored.IsApproved);
                    Assert.Equal(InventoryMode.Price, stored.Mode);
                });
        }

        [Fact]
        public void TheHeaderIsEditedThenSavedOrCancelled()
        {
            _program.Run(() =>
                {
                    ToTheReceivedInventories();
                    Open("2");
                    _program.Click("Изменить");
                    Assert.Equal(ViewState.PageInventoryInfoEdit, _program.Screen);
                    // With text given and no list in the dialog, the text goes into its first
                    // enabled, visible, editable text box before Подтвердить is pressed.
                    _program.Answer("Подтвердить", "Сидоров С. С.");
                    _program.Click("FioButton");
                    _program.Answer("Выбрать", "Количество");
                    _program.Click("ModeChangeButton");
                    // The edit page shows the mode in a text box rather than a label.
                    Assert.Equal("Количество", Text("ModeTextBox"));
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageInventoryInfo, _program.Screen);
                    Assert.Equal("Сидоров С. С.", Text("FioLabel"));
                    Assert.Equal("Количество", Text("ModeLabel"));

                    _program.Click("Изменить");
                    _program.Answer("Подтвердить", "другое");
                    _program.Click("CommentButton");
                    // Отмена drops the comment typed after the second Изменить, so the earlier
                    // value remains on screen and in the data source.
                    _program.Click("Отмена");
                    Assert.Equal(ViewState.PageInventoryInfo, _program.Screen);
                    Assert.Equal("Склад", Text("CommentLabel"));
                    var stored = Stored("2");
                    Assert.Equal("Сидоров С. С.", stored.Fio);
                    Assert.Equal("Склад", stored.Comment);
                    Assert.Equal(InventoryMode.Quantity, stored.Mode);
                });
        }

        [Fact]
        public void AFreeInventoryIsCreatedAndItsGoodsCounted()
        {
            // Written to settings.xml before Run because the program reads it only at start; the
            // limit of 20 drives the checks below.
            _program.Setting(ObmeMex.Domain.Settings.SettingName.MaximumQuantityForInventory, "20");
            _program.Run(() =>
                {
                    ToTheReceivedInventories();
                    _program.Click("Создать");
                    Assert.Equal(ViewState.PageInventoryCreate, _program.Screen);
                    _program.Click("1. Свободная");
                    // A free inventory opens straight on the entry page with no group step.
                    Assert.Equal(ViewState.PagePersistentInventoryItem, _program.Screen);

                    // +0: the goods found with 0 added; the typed quantity is added to what was found, stands
                    // as the found quantity (Заменить), or is taken off what was found (Вычесть).
                    Enter("BarcodeTextBox", "4601234000048");
                    Assert.Equal("A-0004", Text("CodeLabel"));
                    Assert.Equal("0", Text("CurrentQtyLabel"));
                    Enter("QtyTextBox", "3");
                    Assert.Equal("3", Text("CurrentQtyLabel"));
                    _program.Click("Заменить");
                    Assert.Equal("3", Text("CurrentQtyLabel"));
                    Enter("QtyTextBox", "2");
                    Assert.Equal("5", Text("CurrentQtyLabel"));
                    _program.Click("Вычесть");
                    Assert.Equal("1", Text("CurrentQtyLabel"));
                    // More than was found taken off: an error, and the found quantity stays.
                    Enter("QtyTextBox", "7");
                    _program.Answer("OK");
                    _program.Click("Вычесть");
                    Assert.Contains("меньше нуля", _program.Dialogs.Last());
                    Assert.Equal("1", Text("CurrentQtyLabel"));
                    // +1: each reading adds one, and +0 is no longer drawn bold.
                    var plusZero = Drawn("PlusZeroButton");
                    _program.Click("+1");
                    Assert.NotEqual(plusZero, Drawn("PlusZeroButton"));
                    // At +1 each reading adds one: 1 found becomes 3 after two readings.
                    Enter("BarcodeTextBox", "4601234000048");
                    Enter("BarcodeTextBox", "4601234000048");
                    Assert.Equal("3", Text("CurrentQtyLabel"));
                    // Past the maximum (20): one error, and the found quantity set to the maximum.
                    _program.Answer("OK");
                    Enter("QtyTextBox", "25");
                    Assert.Contains("больше максимально разрешённого к вводу 20", _program.Dialogs.Last());
                    Assert.Equal("20", Text("CurrentQtyLabel"));
                    // Заменить past it, typed without Enter: the box gets the maximum, which Заменить then keeps.
                    _program.Find<TextBox>("QtyTextBox").Text = "30";
                    _program.Answer("OK");
                    _program.Click("Заменить");
                    _program.Click("Заменить");
                    Assert.Equal("20", Text("CurrentQtyLabel"));
                    // The summary box shows the same capped quantity.
                    Assert.Equal("20", Text("SummQtyTextBox"));
                    // A box of 12 milk read twice: one error, the second box cut to the maximum in pieces.
                    _program.Answer("OK");
                    Enter("BarcodeTextBox", "1460123400009");
                    // Worked numbers: the first box brings 12; the second would make 24, so it is
                    // counted as 8 to stop at 20, and the summary shows 8 for that reading.
                    Enter("BarcodeTextBox", "1460123400009");
                    Assert.Equal("20", Text("CurrentQtyLabel"));
                    Assert.Equal("8", Text("SummQtyTextBox"));
                    // Goods unknown to the reference books.
                    _program.Answer("OK");
                    Enter("BarcodeTextBox", "4600000000000");
                    // Unknown goods add no line: the header below counts two.
                    Assert.Contains("Не удалось найти товар", _program.Dialogs.Last());

                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageInventoryInfo, _program.Screen);
                    // The created inventory's number is the device id from the settings plus "-1",
                    // as the first one made on this device.
                    var number = _program.Container.ResolveSettingsFactory().Create().DeviceId + "-1";
                    Assert.Equal(number, Text("NumberLabel"));
                    Assert.Equal("2", Text("InventoryItemCount"));
                    // Both lines, the single goods and the milk, end at the maximum of 20.
                    Assert.Equal(new decimal?[] { 20m, 20m }, Stored(number).InventoryItems.Select(i => i.QtyFact));
                });
        }

        [Fact]
        public void AByGroupInventoryKeepsItsGroupsAndTakesOnlyTheirGoods()
        {
            _program.Run(() =>
                {
                    ToTheReceivedInventories();
                    _program.Click("Создать");
                    // The key goes to the main form, which hands it to the current presenter; '2'
                    // picks the second kind of inventory.
                    _program.Key('2');
                    Assert.Equal(ViewState.PageInventoryGroup, _program.Screen);
                    var groups = _program.Find<ListBox>("GroupsListBox");
                    // Add then remove, with "ДА" confirming, leaves the group list empty before
                    // the group that is kept is added.
                    _program.Answer("Выбрать", "Продукты питания");
                    _program.Click("Добавить");
                    _program.Answer("ДА");
                    _program.Click("Удалить");
                    Assert.Equal(0, groups.Items.Count);
                    _program.Answer("Выбрать", "Бытовая химия");
                    _program.Click("Добавить");
                    // GetItemText gives each entry as the list box displays it.
                    Assert.Equal(new[] { "Бытовая химия" }, groups.Items.Cast<object>().Select(groups.GetItemText));

                    _program.Click("Далее");
                    Assert.Equal(ViewState.PagePersistentInventoryItem, _program.Screen);
                    _program.Answer("OK");
                    Enter("BarcodeTextBox", "4601234000048");
                    // Goods outside the chosen groups are refused with a dialog.
                    Assert.Contains("не принадлежит ни одной группе товаров", _program.Dialogs.Last());
                    Enter("BarcodeTextBox", "4601234000079");
                    Assert.Equal("A-0007", Text("CodeLabel"));

                    // From the header, the groups can no longer be removed once goods are counted.
                    _program.Click("Назад");
                    // Reopened from the header after goods are counted, the group page refuses
                    // removal.
                    _program.Click("Группы");
                    Assert.Equal(ViewState.PageInventoryGroup, _program.Screen);
                    _program.Answer("OK");
                    _program.Click("Удалить");
                    Assert.Contains("Нельзя удалять группы товаров", _program.Dialogs.Last());
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageInventoryInfo, _program.Screen);
                });
        }

        [Fact]
        public void TheItemListIsSortedSearchedByScanAndItsItemsDeletedOrOpenedForInput()
        {
            // The scanner driver is loaded from the settings at start, so this has to come before
            // Run; Scan needs it.
            _program.UseScanner();
            _program.Run(() =>
                {
                    ToTheReceivedInventories();
                    Open("1");
                    _program.Click("К списку");
                    Assert.Equal(ViewState.PageInventoryItemList, _program.Screen);
                    Assert.Equal(new[] { "A-0001", "A-0002", "A-0003" }, Items());

                    // The sort menu item is a private field of the view, read by reflection and
                    // clicked in place of the menu.
                    var menu = (MenuItem)_program.View.GetType().GetField("QtyNeedMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_program.View);
                    menu.PerformClick();
                    // The order reverses and the menu item stays checked.
                    Assert.Equal(new[] { "A-0003", "A-0002", "A-0001" }, Items());
                    Assert.True(menu.Checked);

                    // A scan on the list selects the row of the goods read.
                    _program.Scan("4601234000024");
                    Assert.Equal("A-0002", _program.Find<ListView>("ItemsListView").SelectedItems.Cast<ListViewItem>().Single().Text);
                    _program.Click("Перейти");
                    Assert.Equal(ViewState.PagePersistentInventoryItem, _program.Screen);
                    Assert.Equal("A-0002", Text("CodeLabel"));
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageInventoryItemList, _program.Screen);
                    // The list is read five pixels below its top; more than a single white colour
                    // means its header was drawn after returning from the entry page.
                    Assert.NotEqual(new[] { System.Drawing.Color.White.ToArgb() }, Shown(_program.Find<ListView>("ItemsListView"), 5)); // its column captions (Mono lost them when the list was hidden and shown)

                    _program.Choose("ItemsListView", "A-0003");
                    _program.Answer("ДА");
                    // Deletes the selected line after "ДА"; the rest keep their order on screen,
                    // and the data source keeps them in its own order.
                    _program.Click("Удалить");
                    Assert.Equal(new[] { "A-0002", "A-0001" }, Items());
                    Assert.Equal("2", Text("InventoryItemCount"));
                    Assert.Equal(new[] { "A-0001", "A-0002" }, Stored("1").InventoryItems.Select(i => i.AssortmentExtCode));
                });
            // Read after Run, when the harness has saved the settings as Main does; the sort
            // choice is kept as "2".
            Assert.Contains("name=\"InventoryItemSortOrderParam\">2<", File.ReadAllText(Path.Combine(_program.CurrentDir, "settings.xml")));
        }

        [Fact]
        public void TheItemTableChosenInTheSettingsIsSortedAndItsItemsFoundDeletedAndOpened()
        {
            // Display mode "1" makes the list page use a grid; the view keeps its type name.
            _program.Setting(ObmeMex.Domain.Settings.SettingName.InventoryItemsShowMode, "1");
            _program.UseScanner();
            _program.Run(() =>
                {
                    ToTheReceivedInventories();
                    Open("1");
                    _program.Click("К списку");
                    Assert.Equal("PageInventoryItemList", _program.View.GetType().Name);
                    // The grid is bound through a BindingSource, so its List gives the rows in the
                    // order shown.
                    var rows = (BindingSource)_program.Find<DataGrid>("ItemsDataGrid").DataSource;
                    Func<string[]> codes = () => rows.List.Cast<InventoryItem>().Select(i => i.AssortmentExtCode).ToArray();
                    Assert.Equal(new[] { "A-0001", "A-0002", "A-0003" }, codes());

                    ((MenuItem)_program.View.GetType().GetField("QtyNeedMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_program.View)).PerformClick();
                    Assert.Equal(new[] { "A-0003", "A-0002", "A-0001" }, codes());
                    _program.Scan("4601234000031");
                    _program.Answer("ДА");
                    // Удалить removes the row the scan selected.
                    _program.Click("Удалить");
                    Assert.Equal(new[] { "A-0002", "A-0001" }, codes());
                    Assert.Equal("2", Text("InventoryItemCount"));
                    _program.Scan("4601234000024");
                    _program.Click("Перейти");
                    Assert.Equal(ViewState.PagePersistentInventoryItem, _program.Screen);
                    Assert.Equal("A-0002", Text("CodeLabel"));
                });
        }

        [Fact]
        public void The480EntryPageFollowsTheCountedQuantityAndLeavesTheLinesAsTheyAre()
        {
            _program.Run(() =>
                {
                    ToTheReceivedInventories();
                    Open("1");
                    // The entry page of the 480x640 screens, on the inventory opened.
                    using (var form = new Form())
                    {
                        // The 480x640 view and its presenter are built outside the view-state
                        // machine, on a form of their own.
                        var view = new ObmeMex.Views.Resolution480x640.Inventories.PagePersistentInventoryItem();
                        var presenter = new ObmeMex.Presenters.Inventories.PagePersistentInventoryItemPresenter(view);
                        form.Controls.Add(view);
                        // Shown so that the view's controls are created before the presenter works
                        // with them.
                        form.Show();
                        presenter.Activate(ViewState.PageInventoryInfo);
                        var barcode = view.Controls.Find("BarcodeTextBox", true).Single();
                        foreach (var reading in new[] { 1, 2 }) // the same goods read twice, +1 each
                        {
                            // GetType() finds the button's own OnClick, including an override in
                            // its class, rather than Control's.
                            view.Controls.Find("PlusOneButton", true).Single().GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic)
                                .Invoke(view.Controls.Find("PlusOneButton", true).Single(), new object[] { EventArgs.Empty });
                            barcode.Text = "4601234000017";
                            // Only OnKeyUp is raised here, with no OnKeyDown as Enter raises.
                            typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(barcode, new object[] { new KeyEventArgs(Keys.Enter) });
                            // Reading 1 shows "1", reading 2 shows "2".
                            Assert.Equal(reading.ToString(), view.Controls.Find("CurrentQtyLabel", true).Single().Text);
                        }
                        // After deactivation the kept line shows 2 counted, and its price and
                        // needed quantity as received.
                        presenter.Deactivate(ViewState.PageInventoryInfo);
                    }
                    var milk = Stored("1").InventoryItems.First();
                    Assert.Equal("A-0001", milk.AssortmentExtCode);
                    Assert.Equal(89.9m, milk.Price);
                    Assert.Equal(18m, milk.QtyNeed);
                    Assert.Equal(2m, milk.QtyFact);
                });
        }

        [Fact]
        public void AnInventoryAndThenTheWholeSheetAreDeleted()
        {
            _program.Run(() =>
                {
                    ToTheReceivedInventories();
                    _program.Choose("InventoriesTreeView", "2");
                    _program.Answer("ДА");
                    // Deletes inventory "2" after "ДА"; the sheet stays with "1".
                    _program.Click("Удалить");
                    Assert.Equal(new[] { Sheet, "  1" }, Tree());
                    _program.Choose("InventoriesTreeView", Sheet);
                    _program.Answer("ДА");
                    // With the sheet chosen, Удалить removes the sheet and every inventory in it,
                    // from the tree and from the data source.
                    _program.Click("Удалить");
                    Assert.Empty(Tree());
                    Assert.Empty(Inventories.GetInventorySheets());
                });
        }

        [Fact]
        public void ApprovedInventoriesAreSentWithinTheUnlicensedLimit()
        {
            _program.Run(() =>
                {
                    ToTheReceivedInventories();
                    _program.Answer("OK");
                    _program.Click("Передать");
                    // With nothing approved, sending only shows a message.
                    Assert.Contains("Нет ни одной утверждённой описи.", _program.Dialogs.Last());

                    Open("2");
                    _program.Click("Утвердить");
                    _program.Click("Назад");
                    // Two replies for two dialogs in turn: the confirmation, then the result.
                    _program.Answer("ДА");
                    _program.Answer("OK");
                    _program.Click("Передать");
                    Assert.StartsWith("Утверждённые описи успешно отправлены.", _program.Dialogs.Last());
                    // After sending, the inventory carries an external code.
                    Assert.False(string.IsNullOrEmpty(Stored("2").ExtCode));

                    // Two litres of milk counted (179.80): over the 100 the unlicensed program may send.
                    Open("1");
                    _program.Click("К вводу");
                    Enter("BarcodeTextBox", "4601234000017");
                    Enter("QtyTextBox", "2");
                    _program.Click("Назад");
                    _program.Click("Утвердить");
                    _program.Click("Назад");
                    _program.Answer("ДА");
                    _program.Answer("OK");
                    _program.Click("Передать");
                    // Sending is refused, so this inventory never reaches the service.
                    Assert.Contains("Данная функция не лицензирована.", _program.Dialogs.Last());
                });
            // After Run, the service's received folder holds exactly one inventory file, and it is
            // inventory 2's.
            var sent = Directory.GetFiles(Path.Combine(_program.CurrentDir, "service-received"), "inventory-*.xml");
            Assert.Contains("number=\"2\"", File.ReadAllText(sent.Single()));
        }

        [Fact]
        public void AnEmptyInventoryIsRefusedByTheServerAndTheErrorIsListedWithItsLevelsIcon()
        {
            _program.Run(() =>
                {
                    ToTheReceivedInventories();
                    _program.Choose("InventoriesTreeView", Sheet);
                    _program.Click("Создать");
                    _program.Click("1. Свободная");
                    // Назад from an empty entry page leaves a free inventory with no lines, which
                    // is then approved.
                    _program.Click("Назад");
                    _program.Click("Утвердить");
                    _program.Click("Назад");
                    _program.Answer("ДА");
                    // "Назад" closes the dialog that lists the server's errors.
                    _program.Answer("Назад");
                    _program.Click("Передать");
                    // The error rows sit in a ListView, which the harness does not collect, so
                    // only the dialog's header is recorded.
                    Assert.Equal("Описи.", _program.Dialogs.Last());
                    // LastDialog is closed by now, but its controls can still be read by name.
                    var list = (ListView)_program.LastDialog.Controls["ValidatesListView"];
                    var error = list.Items.Cast<ListViewItem>().Single();
                    Assert.Equal("В документе нет строк.", error.SubItems[1].Text);
                    // Image 2 of the dialog's three level icons.
                    Assert.Equal(2, error.ImageIndex);
                    Assert.Equal(3, list.SmallImageList.Images.Count);
                });
        }
    }
}

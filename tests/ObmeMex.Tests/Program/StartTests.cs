using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Domain.Settings;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using Xunit;
using V480 = ObmeMex.Views.Resolution480x640;

namespace ObmeMex.Tests.Program
{
    /// <summary>The start jobs, run as Program.Main starts the program, against the device service stand-in.</summary>
    [Collection("ContainerKernel")]
    public class StartTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test starts from a fresh folder with the
        /// sample CSV files copied in and a service listening on its own free port.
        /// </summary>
        private readonly ProgramHarness _program = new ProgramHarness();

        public void Dispose()
        {
            _program.Dispose();
        }

        // Start, the division list received from the stand-in, the division chosen: the reference books' screen.
        private void ToTheReferenceBooks(string division)
        {
            // Called only inside a Run body. Each Answer is queued just before the click whose
            // dialog takes it, because answers are handed out in order to the next modal dialogs.
            _program.Click("buttonStart");
            Assert.Equal(ViewState.PageDivisions, _program.Screen);
            _program.Answer("ДА");
            _program.Click("Получить");
            Assert.Equal(new[] { "Магазин №1 \"Центральный\"", "Магазин №2 \"Северный\"", "Склад \"Основной\"" },
                         _program.Find<ListView>("listViewDivisions").Items.Cast<ListViewItem>().Select(i => i.Text));
            // Choose selects only the matching item and focuses it; its Single lookup throws if
            // the text is missing or repeated.
            _program.Choose("listViewDivisions", division);
            _program.Click("Далее");
            Assert.Equal(ViewState.PageSprav, _program.Screen);
            Assert.Equal(division, _program.Find<Label>("labelDivision").Text);
            // OK answers the message that ends the reference books' download.
            _program.Answer("OK");
            _program.Click("ПОЛУЧИТЬ");
            // A dialog's text joins its visible labels with " | " in control order, so here the
            // message comes before the header.
            Assert.Equal("Справочники успешно получены. | Информация", _program.Dialogs.Last());
        }

        [Fact]
        public void TheStartScreenComesUp()
        {
            _program.Run(() =>
                {
                    // The body runs only after the main form is shown, so the first state seen is
                    // the start page.
                    Assert.Equal(ViewState.PageStart, _program.Screen);
                    Assert.True(_program.View.Visible);
                    // Only the start of the version label is checked; the version number that
                    // follows it is left out.
                    Assert.StartsWith("RunMobile 2015 v", _program.Find<Label>("labelVersion").Text);
                });
        }

        [Fact]
        public void StartLeadsThroughTheDivisionsAndTheReferenceBooksToEachModeAndBack()
        {
            // Pairs a caption prefix with the state it must lead to. Click matches a control by
            // name, then by exact caption, then by a caption that contains the text, so a prefix
            // is enough.
            var modes = new[]
                {
                    Tuple.Create("1. Инвента", ViewState.PageInventoryList), Tuple.Create("2. Приёмка", ViewState.PageIncomeList),
                    Tuple.Create("3. Проверка", ViewState.PageCheckPricesList), Tuple.Create("4. Отгрузка", ViewState.PageOutgoList),
                    Tuple.Create("5. QBuster", ViewState.PagePayCheck), Tuple.Create("6. Заявки", ViewState.PageOrderList),
                    Tuple.Create("7. Пополнение", ViewState.PageCheckMobilePricesList)
                };
            _program.Run(() =>
                {
                    ToTheReferenceBooks("Магазин №2 \"Северный\"");
                    _program.Click("Далее");
                    Assert.Equal(ViewState.PageChooseMode, _program.Screen);
                    // Unlicensed: trusted acceptance is hidden, every other mode opens after its notice.
                    Assert.False(_program.Find<Control>("8. Доверительная").Visible);
                    foreach (var mode in modes)
                    {
                        // Each mode here opens with the unlicensed notice, which takes this OK;
                        // the notice is then checked as the last dialog.
                        _program.Answer("OK");
                        _program.Click(mode.Item1);
                        Assert.Equal(mode.Item2, _program.Screen);
                        Assert.StartsWith("Данная функция не лицензирована", _program.Dialogs.Last());
                        // Going back asks a yes/no question only on the PagePayCheck screen; an
                        // answer queued for any other mode would be left over and fail the run.
                        if (mode.Item2 == ViewState.PagePayCheck)
                            _program.Answer("ДА"); // leaving QBuster drops the check
                        _program.Click("Назад");
                        Assert.Equal(ViewState.PageChooseMode, _program.Screen);
                    }
                });
        }

        [Fact]
        public void TheDivisionFilesScreenAsksThePasswordListsAndDeletes()
        {
            // Both settings are written into settings.xml before Run, so the program reads them
            // when it starts.
            _program.Setting(SettingName.SettingsPassword, "4321");
            _program.Setting(SettingName.UsePasswordForDbList, "True");
            _program.Run(() =>
                {
                    ToTheReferenceBooks("Склад \"Основной\"");
                    // Back from the reference books leads to the divisions page. There the
                    // password prompt is cancelled, so the screen stays on PageDivisions.
                    _program.Click("Назад");
                    _program.Answer("Отмена");
                    _program.Click("БД подразд.");
                    Assert.Equal(ViewState.PageDivisions, _program.Screen);
                    // The prompt has no list, so the text goes into its first editable, enabled
                    // and visible text box before OK is pressed.
                    _program.Answer("OK", "4321");
                    _program.Click("БД подразд.");
                    Assert.Equal(ViewState.PageDbFiles, _program.Screen);
                    var files = _program.Find<ListView>("listViewDbFiles");
                    // Only the file that the reference books' download wrote is expected here.
                    Assert.Equal(new[] { "sprav.sqlite" }, files.Items.Cast<ListViewItem>().Select(i => i.Text));

                    // Answering НЕТ keeps the file and the item; ДА removes the item and the file
                    // at Db\003\sprav.sqlite under the program's folder.
                    _program.Answer("НЕТ");
                    _program.Click("Удалить файл БД");
                    Assert.Single(files.Items);
                    _program.Answer("ДА");
                    _program.Click("Удалить файл БД");
                    Assert.Empty(files.Items);
                    Assert.False(File.Exists(Path.Combine(_program.CurrentDir, "Db", "003", "sprav.sqlite")));
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageDivisions, _program.Screen);
                });
        }

        [Fact]
        public void SettingsAsksItsPasswordAndOpensTheSettingsMenu()
        {
            _program.Setting(SettingName.SettingsPassword, "4321");
            _program.Run(() =>
                {
                    // Two answers for one click: the wrong password with OK, then Отмена for the
                    // message that follows. The screen stays on the start page, and that message
                    // is the last dialog.
                    _program.Answer("OK", "1111");
                    _program.Answer("Отмена");
                    _program.Click("2. Настройки");
                    Assert.Equal(ViewState.PageStart, _program.Screen);
                    Assert.Contains("Неверный пароль!", _program.Dialogs.Last());

                    _program.Answer("OK", "4321");
                    _program.Click("2. Настройки");
                    Assert.Equal(ViewState.PageSettingsCategories, _program.Screen);
                    // The settings menu opens without another dialog, so the last dialog text is
                    // still the password prompt.
                    Assert.StartsWith("Введите пароль:", _program.Dialogs.Last());
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageStart, _program.Screen);
                });
        }

        [Fact]
        public void ExitAsksAndClosesAndTheSettingsAreWrittenThenReadAtTheNextStart()
        {
            _program.Run(() =>
                {
                    // A setting changed on the common settings page.
                    _program.Answer("OK", "");
                    _program.Click("2. Настройки");
                    _program.Click("Общие");
                    Assert.Equal(ViewState.PageSettingsCommon, _program.Screen);
                    // The text is set directly, with no key events, and Сохранить stores it in the
                    // program's settings.
                    _program.Find<TextBox>("IdTextbox").Text = "ТСД-7";
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageSettingsCategories, _program.Screen);
                    _program.Click("Назад");

                    // Answering НЕТ to the exit question keeps the form open; ДА closes it, and
                    // the Closed event sets the flag.
                    _program.Answer("НЕТ");
                    _program.Click("3. Выход");
                    Assert.False(_program.Closed);
                    _program.Answer("ДА");
                    _program.Click("3. Выход");
                    Assert.True(_program.Closed);
                });
            // Run saves the settings after the message loop ends, so the new device id is in the
            // file once Run returns.
            Assert.Contains("ТСД-7", File.ReadAllText(Path.Combine(_program.CurrentDir, "settings.xml")));

            // A second Run on the same harness starts the program again from the same folder,
            // which shows that the saved id is read back at start.
            _program.Run(() => Assert.Equal("ТСД-7", _program.Container.ResolveSettingsFactory().Create().DeviceId));
        }

        [Fact]
        public void The480x640PagesShowEachButtonWholeAndUncoveredInTheMainFormsPageArea()
        {
            // Run supplies the UI thread these forms are built on. The 480x640 forms and pages are
            // built directly here, not through the view-state machine.
            _program.Run(() =>
                {
                    using (var form = new V480.MainForm())
                    {
                        var area = form.Controls["PagesPanel"].Size;
                        var pages = new Control[]
                            {
                                new V480.PageDivisions(), new V480.PageSprav(), new V480.PageChooseMode(), new V480.PageDbFiles(),
                                new V480.Settings.PageSettingsCommon(), new V480.Settings.PageSettingsInventory2(),
                                new V480.Settings.PageSettingsIncome2(), new V480.Settings.PageSettingsOutgo2(), new V480.Settings.PageSettingsOrder(),
                                new V480.Inventories.PagePersistentInventoryItem(), new V480.Orders.PageOrderInfo(), new V480.CheckPrices.PageCheckMobilePricesInput(),
                                new V480.CheckPrices.PageCheckPricesInput(), new V480.Outgoes.PagePersistentOutgoItem(), new V480.Incomes.PagePersistentIncomeItem(),
                                new V480.QBuster.PagePayCheckItemAdd(), new V480.QBuster.PagePayCheckItem()
                            };
                        foreach (var page in pages)
                        {
                            ((IView)page).SetSize(area.Width, area.Height); // as the main form does
                            var children = page.Controls.Cast<Control>().ToList(); // the first on top
                            // Each checked control must lie wholly inside the page, and no sibling
                            // listed before it in Controls, which is drawn above it, may overlap
                            // it.
                            foreach (var button in children.Where(c => c is ButtonImg || c.Name == "BarcodeTextBox" || c.Name == "AssortmentNameTextbox"))
                                Assert.True(page.ClientRectangle.Contains(button.Bounds) && !children.TakeWhile(c => c != button).Any(c => c.Bounds.IntersectsWith(button.Bounds)),
                                            page.Name + "." + button.Name + " is cut off or covered");
                            var goodsName = page.Controls["GoodsNameLongLabel"]; // the inventory's, beside the Н/Ц/А switch
                            // When the page has no such label, the check passes and
                            // displayNamePanel is never looked up, because && stops early.
                            Assert.False(goodsName != null && goodsName.Bounds.IntersectsWith(page.Controls["displayNamePanel"].Bounds), page.Name + " covers the goods name");
                            page.Dispose();
                        }
                        var orderLines = new V480.Orders.PageOrderItemListWListView(); // numbers of thousands whole in their columns, in the 480 fonts (Mono cuts a longer one at the left)
                        // All four lists get the same font sizes, 14, 12 and 10, before their
                        // lines are set.
                        orderLines.SetFontSize(14, 12, 10);
                        // Thousands such as 1589, 1885 and 31200 are the widest values the columns
                        // must show; the first line carries only a total.
                        orderLines.SetOrder(new ObmeMex.Domain.Data.Orders.Order(), new[] { new ObmeMex.Domain.Data.Orders.OrderItem { PriceTotal = 1885m }, new ObmeMex.Domain.Data.Orders.OrderItem { QtyNeed = 1589m, QtyFact = 1500m, Price = 1885m, PriceTotal = 31200m } });
                        var incomeLines = new V480.Incomes.PageIncomeItemListWListView();
                        incomeLines.SetFontSize(14, 12, 10);
                        incomeLines.SetIncome(new ObmeMex.Domain.Data.Incomes.Income(), new[] { new ObmeMex.Domain.Data.Incomes.IncomeItem { PriceFactTotal = 2000m }, new ObmeMex.Domain.Data.Incomes.IncomeItem { QtyNeed = 1589m, QtyFact = 1500m, PriceFact = 1885m, PriceFactTotal = 31200m } });
                        var outgoLines = new V480.Outgoes.PageOutgoItemListWListView();
                        outgoLines.SetFontSize(14, 12, 10);
                        outgoLines.SetOutgo(new ObmeMex.Domain.Data.Outgoes.Outgo(), new[] { new ObmeMex.Domain.Data.Outgoes.OutgoItem { QtyNeed = 1589m, QtyFact = 1500m } });
                        var inventoryLines = new V480.Inventories.PageInventoryItemListWListView();
                        inventoryLines.SetFontSize(14, 12, 10);
                        var sheet = new ObmeMex.Domain.Data.Inventories.InventorySheet();
                        var inventory = new ObmeMex.Domain.Data.Inventories.Inventory(sheet);
                        inventoryLines.SetInventory(sheet, inventory, new[] { new ObmeMex.Domain.Data.Inventories.InventoryItem(inventory) { QtyNeed = 1589m, QtyFact = 1500m, Price = 1885m } });
                        foreach (var lines in new Control[] { orderLines, incomeLines, outgoLines, inventoryLines })
                        {
                            var list = (ListView)lines.Controls["ItemsListView"];
                            var numbers = list.Columns.Cast<ColumnHeader>().Where(c => c.TextAlign == HorizontalAlignment.Right || c.Text == "Надо" || c.Text == "Факт" || c.Text == "Цена").ToList();
                            // Every right-aligned column, and the Надо, Факт and Цена columns,
                            // must leave at least 4 pixels beside each cell's text. For example, a
                            // 60-pixel column with 57-pixel text leaves 3 and fails.
                            Assert.All(list.Items.Cast<ListViewItem>(), i => Assert.All(numbers, c => Assert.True(c.Width - TextRenderer.MeasureText(i.SubItems[c.Index].Text, list.Font, System.Drawing.Size.Empty, TextFormatFlags.NoPadding).Width >= 4, lines.Name + " " + i.SubItems[c.Index].Text)));
                            ((IView)lines).SetSize(area.Width, area.Height);
                            // Checked after sizing the list to the page area: the column widths
                            // must sum to no more than the client width less a vertical scrollbar.
                            // The income list is exempt.
                            Assert.True(lines == incomeLines || list.Columns.Cast<ColumnHeader>().Sum(c => c.Width) <= list.ClientSize.Width - SystemInformation.VerticalScrollBarWidth, lines.Name + ": the row is wider than the list"); // the income's seven columns scroll
                            // Each list is disposed after its checks; the main form goes with the
                            // using block.
                            lines.Dispose();
                        }
                    }
                });
        }
    }
}

/*
 * Drives the settings pages for each kind of document through the running program. Each test
 * reaches a page with ToThePage, edits controls by their names and saves. The tests that save then
 * start a second Run on the same harness and read the values back through a new SettingsObject, so
 * those checks hold only if the first Run reached its save. ListView asks the view state factory
 * which view class it builds for an item list page. That lets a test see a changed show mode
 * without opening the page. Answers are set with Answer before the click that raises the question,
 * and the last question's text is read from Dialogs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Domain.Settings;
using ObmeMex.Tests.Program;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Orders;
using ObmeMex.Ui.Logic.Views.Settings;
using Xunit;

namespace ObmeMex.Tests.Settings
{
    /// <summary>
    /// "3. Режим работы": the settings of each kind of document, run as Program.Main starts the program. Saved values
    /// are read back at the next start, and the item list view chosen takes effect on the item list pages.
    /// </summary>
    [Collection("ContainerKernel")]
    public class DocumentSettingsTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own harness, and
        /// Dispose releases it.
        /// </summary>
        private readonly ProgramHarness _program = new ProgramHarness();

        public void Dispose()
        {
            _program.Dispose();
        }

        // Start screen, "2. Настройки" with the empty password, "3. Режим работы", then the document's page by its key.
        private void ToThePage(char key, ViewState page)
        {
            // The answer is set before the click, so the password question is answered as soon as
            // it appears.
            _program.Answer("OK", "");
            _program.Click("2. Настройки");
            _program.Click("3. Режим работы");
            // The categories page is checked before the key is pressed, so a failure here points
            // at the route rather than at the key.
            Assert.Equal(ViewState.PageSettingsDocCategories, _program.Screen);
            // Callers pass '1' to '6' for inventory, income, price tickets, outgo, pay checks and
            // orders; '7' leads back to the settings categories.
            _program.Key(key);
            Assert.Equal(page, _program.Screen);
        }

        private SettingsObject Settings
        {
            // A new SettingsObject is created on each read, so the second Run sees what the first
            // one saved.
            get { return _program.Container.ResolveSettingsFactory().Create(); }
        }

        // The view the program's factory makes for an item list page now.
        private string ListView(ViewState page)
        {
            // Only the view's type name is compared, e.g. PageInventoryItemListWListView before
            // the table mode is saved and PageInventoryItemList after it.
            return _program.Container.ResolveViewStateFactory().Create(page).View.GetType().Name;
        }

        [Fact]
        public void TheDocumentKindsOpenTheirPagesAndComeBack()
        {
            // Each pair holds a button's name and the page it must open, in the same order as the
            // keys '1' to '6'.
            var pages = new[]
                {
                    Tuple.Create("InventariazationButton", ViewState.PageSettingsInventory), Tuple.Create("IncomeButton", ViewState.PageSettingsIncome),
                    Tuple.Create("PriceTicketButton", ViewState.PageSettingsCheckPrices), Tuple.Create("OutgoButton", ViewState.SettingsOutgo),
                    Tuple.Create("PayCheckButton", ViewState.PageSettingsPayCheck), Tuple.Create("OrderButton", ViewState.PageContinueSettingsRetulenOrder)
                };
            _program.Run(() =>
                {
                    // Key '7' returns to the settings categories, so "3. Режим работы" is clicked
                    // again to reach the document categories before the loop.
                    ToThePage('7', ViewState.PageSettingsCategories);
                    _program.Click("3. Режим работы");
                    foreach (var page in pages)
                    {
                        // Each page is opened by button rather than by key and left with nothing
                        // changed, so no answer is set.
                        _program.Click(page.Item1);
                        Assert.Equal(page.Item2, _program.Screen);
                        _program.Click("Назад"); // unchanged: no question
                        Assert.Equal(ViewState.PageSettingsDocCategories, _program.Screen);
                    }
                });
        }

        [Fact]
        public void InventorySettingsAreCheckedKeptAndChooseTheItemListView()
        {
            _program.Run(() =>
                {
                    // This is checked before any save, so the later check shows that the saved
                    // mode takes effect within the same Run.
                    Assert.Equal("PageInventoryItemListWListView", ListView(ViewState.PageInventoryItemList));
                    ToThePage('1', ViewState.PageSettingsInventory);
                    // -1 is refused: the save shows the message about the maximum quantity, and
                    // the next edits are made on the same page.
                    _program.Find<TextBox>("textBoxMaximimumQuantityForInventory").Text = "-1";
                    _program.Answer("OK");
                    _program.Click("Сохранить");
                    Assert.StartsWith("Максимальное количество товара в инвентаризационной описи", _program.Dialogs.Last());
                    _program.Find<TextBox>("textBoxMaximimumQuantityForInventory").Text = "10,5"; // either separator
                    // Choosing the table here is what makes ListView return PageInventoryItemList
                    // after the save.
                    _program.Choose("InventoryItemsShowModeComboBox", "Таблица");
                    _program.Find<CheckBox>("checkBoxManualInputBarcode").Checked = false;
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageSettingsDocCategories, _program.Screen);
                    Assert.Equal("PageInventoryItemList", ListView(ViewState.PageInventoryItemList));
                });
            _program.Run(() =>
                {
                    // The text 10,5 typed on the page comes back as 10.5m, and the table choice
                    // comes back as DataGrid.
                    Assert.Equal(10.5m, Settings.MaximumQuantityForInventory);
                    Assert.Equal(InventoryItemsShowMode.DataGrid, Settings.InventoryItemsShowMode);
                    Assert.False(Settings.AllowInventoryManualInputBarcode);
                });
        }

        [Fact]
        public void IncomeSettingsAreKeptAndChooseTheItemListView()
        {
            _program.Run(() =>
                {
                    ToThePage('2', ViewState.PageSettingsIncome);
                    _program.Choose("comboBoxPriceIncomeNoAdd", "Не показывать");
                    _program.Choose("IncomeItemsShowModeComboBox", "Таблица");
                    _program.Find<CheckBox>("HighlightIncomePriceCheckBox").Checked = true;
                    _program.Find<CheckBox>("IncomeCreateAllowCheckBox").Checked = false;
                    // НЕТ declines the question that leaving with unsaved changes raises, so the
                    // page stays and the following save uses the edited values.
                    _program.Answer("НЕТ");
                    _program.Click("Назад");
                    Assert.StartsWith("Выйти без сохранения настроек?", _program.Dialogs.Last());
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageSettingsDocCategories, _program.Screen);
                    // The income table mode switches the item list view within the same Run, as it
                    // does for inventory.
                    Assert.Equal("PageIncomeItemList", ListView(ViewState.PageIncomeItemList));
                });
            _program.Run(() =>
                {
                    // The combo box text "Не показывать" is stored as
                    // PriceDisplayModesWithEdit.Hide.
                    Assert.Equal(SettingsObject.PriceDisplayModesWithEdit.Hide, Settings.PriceDisplayIncomeWithNoAdd);
                    Assert.Equal(IncomeItemsShowMode.DataGrid, Settings.IncomeItemsShowMode);
                    Assert.True(Settings.HighlightIncomePrice);
                    Assert.False(Settings.AllowManualIncomeCreate);
                });
        }

        [Fact]
        public void PriceTicketSettingsAreCheckedAndKept()
        {
            _program.Run(() =>
                {
                    ToThePage('3', ViewState.PageSettingsCheckPrices);
                    // The day counts are typed as text; the warn days (12) exceed the maximum days
                    // (10), so the first save is refused.
                    _program.Find<TextBox>("PriceTicketPrefixTextBox").Text = "28";
                    _program.Find<TextBox>("PriceTicketMaxDaysTextBox").Text = "10";
                    _program.Find<TextBox>("PriceTicketWarnDaysTextBox").Text = "12";
                    _program.Answer("OK");
                    _program.Click("Сохранить");
                    Assert.StartsWith("Количество дней для предупреждения должно быть меньше", _program.Dialogs.Last());
                    // 3 is below 10, so the second save passes and returns to the document
                    // categories.
                    _program.Find<TextBox>("PriceTicketWarnDaysTextBox").Text = "3";
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageSettingsDocCategories, _program.Screen);
                });
            _program.Run(() =>
                {
                    // The prefix and both day counts come back as numbers: 28, 10 and 3.
                    Assert.Equal(28, Settings.PriceTicketPrefix);
                    Assert.Equal(10, Settings.PriceTicketMaxDays);
                    Assert.Equal(3, Settings.PriceTicketWarnDays);
                });
        }

        [Fact]
        public void OutgoSettingsKeepTheHeaderFieldsAndChooseTheItemListView()
        {
            _program.Run(() =>
                {
                    ToThePage('4', ViewState.SettingsOutgo);
                    // The header field objects are taken from the view and changed in place, not
                    // through the grid cells.
                    var fields = ((IPageSettingsOutgoView)_program.Presenter.View).OutgoHeaderFields;
                    // The grid's binding context gives the row count of its data source, six
                    // header fields here.
                    Assert.Equal(6, _program.Find<DataGrid>("HeaderFieldDataGrid").BindingContext[_program.Find<DataGrid>("HeaderFieldDataGrid").DataSource].Count);
                    // With no field in use the save is refused and the page stays open.
                    foreach (var field in fields)
                        field.IsUsed = false;
                    _program.Answer("OK");
                    _program.Click("Сохранить");
                    Assert.StartsWith("Необходимо выбрать как минимум одно поле", _program.Dialogs.Last());
                    foreach (var field in fields)
                        field.IsUsed = field.Field != OutgoHeaderFields.Status;
                    _program.Choose("OutgoItemsShowModeComboBox", "Таблица");
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageSettingsDocCategories, _program.Screen);
                    Assert.Equal("PageOutgoItemList", ListView(ViewState.PageOutgoItemList));
                });
            _program.Run(() =>
                {
                    Assert.False(Settings.OutgoHeaderFields.Single(f => f.Field == OutgoHeaderFields.Status).IsUsed);
                    Assert.Equal(OutgoItemsShowMode.DataGrid, Settings.OutgoItemsShowMode);
                    // Opening the page again in the new Run checks that the view is filled from
                    // the saved settings, with Status still unused.
                    ToThePage('4', ViewState.SettingsOutgo);
                    Assert.False(((IPageSettingsOutgoView)_program.Presenter.View).OutgoHeaderFields.Single(f => f.Field == OutgoHeaderFields.Status).IsUsed);
                    _program.Click("Назад"); // unchanged: no question
                    Assert.Equal(ViewState.PageSettingsDocCategories, _program.Screen);
                });
        }

        [Fact]
        public void PayCheckSettingsAreKept()
        {
            _program.Run(() =>
                {
                    ToThePage('5', ViewState.PageSettingsPayCheck);
                    // Both check boxes are flipped from their page state; no question is raised,
                    // and the save goes straight back.
                    _program.Find<CheckBox>("AskPayCheckBarcodeCheckBox").Checked = true;
                    _program.Find<CheckBox>("checkBoxManualInputExtCode").Checked = false;
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageSettingsDocCategories, _program.Screen);
                });
            _program.Run(() =>
                {
                    // The two check boxes are stored as AskPayCheckBarcode and
                    // AllowPayCheckManualInputExtCode.
                    Assert.True(Settings.AskPayCheckBarcode);
                    Assert.False(Settings.AllowPayCheckManualInputExtCode);
                });
        }

        // Start, the division, the reference books (received once), "6. Заявки", the order ЗК-401 and its line list.
        private void ToTheOrderLines(bool receive)
        {
            // When receive is true, each step also answers the question and gets the divisions,
            // the reference books and the orders.
            _program.Click("buttonStart");
            if (receive)
            {
                _program.Answer("ДА");
                _program.Click("Получить");
            }
            _program.Choose("listViewDivisions", "Магазин №1 \"Центральный\"");
            _program.Click("Далее");
            if (receive)
            {
                _program.Answer("OK");
                _program.Click("ПОЛУЧИТЬ");
            }
            _program.Click("Далее");
            _program.Answer("OK");
            _program.Click("6. Заявки");
            if (receive)
            {
                // The receive date is set directly on the date view before "Получить все".
                _program.Click("Получить");
                ((IPageOrderReceiveDateView)_program.Presenter.View).Date = new DateTime(2025, 6, 2, 15, 30, 0);
                _program.Answer("OK");
                _program.Click("Получить все");
            }
            // With receive false, the order list still holds ЗК-401 from the earlier pass in the
            // same Run.
            _program.Choose("listViewOrders", "ЗК-401");
            _program.Click("Далее");
            _program.Click("Список");
            Assert.Equal(ViewState.PageOrderItemList, _program.Screen);
        }

        [Fact]
        public void OrderSettingsSwitchTheOrderLinesToATableAtOnce()
        {
            _program.Run(() =>
                {
                    ToTheOrderLines(true);
                    // Before the order settings change, the order lines use the list-view variant.
                    Assert.Equal("PageOrderItemListWListView", _program.View.GetType().Name);
                    // Several "Назад" clicks and key '9' walk back from the order lines to the
                    // start screen, which the Screen check confirms.
                    _program.Click("Назад");
                    _program.Click("Назад");
                    _program.Click("Назад");
                    _program.Key('9');
                    _program.Click("Назад");
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageStart, _program.Screen);

                    // The order settings page opens with key '6'; the table mode and RoundToMpp
                    // are changed, then saved.
                    ToThePage('6', ViewState.PageContinueSettingsRetulenOrder);
                    _program.Choose("OrderItemsShowModeComboBox", "Таблица");
                    _program.Find<CheckBox>("RoundToMppCheckBox").Checked = true;
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageSettingsDocCategories, _program.Screen);
                    // These two buttons leave the document categories and then the settings
                    // categories for the start screen.
                    _program.Click("7. Назад");
                    _program.Click("6. Назад");

                    // false skips all receive steps, because the data was already received earlier
                    // in this Run.
                    ToTheOrderLines(false);
                    // The order lines now use the table view without a restart, and the grid's
                    // first cell holds A-0001.
                    Assert.Equal("PageOrderItemList", _program.View.GetType().Name);
                    Assert.Equal("A-0001", _program.Find<DataGrid>("ItemsDataGrid")[0, 0]);
                });
            _program.Run(() =>
                {
                    // The order mode and RoundToMpp are also kept for the next start.
                    Assert.Equal(OrderItemsShowMode.DataGrid, Settings.OrderItemsShowMode);
                    Assert.True(Settings.RoundToMpp);
                });
        }
    }
}

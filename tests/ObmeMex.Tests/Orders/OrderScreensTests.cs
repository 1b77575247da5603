/*
 * Drives the order screens as Program.Main runs them, through ProgramHarness. It clicks buttons,
 * chooses list rows, answers message boxes and types into text boxes. It then checks the current
 * screen, control texts, the order data source and the files the program writes.
 * ToTheReceivedOrders walks from the start screen to the list of orders received for one date, and
 * both tests begin there inside Run. The ContainerKernel collection keeps these tests from running
 * in parallel with others in that collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Settings;
using ObmeMex.Tests.Program;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Orders;
using Xunit;

namespace ObmeMex.Tests.Orders
{
    /// <summary>The order screens, run as Program.Main starts the program, against the device service stand-in.</summary>
    [Collection("ContainerKernel")]
    public class OrderScreensTests : IDisposable
    {
        /// <summary>
        /// A new harness for each test, disposed after it.
        /// </summary>
        private readonly ProgramHarness _program = new ProgramHarness();

        public void Dispose()
        {
            _program.Dispose();
        }

        // Start, the division, the reference books, the mode choice, "Заявки": the division's orders of 2 June received.
        private void ToTheReceivedOrders()
        {
            _program.Click("buttonStart");
            // Each Answer is given before the action whose message box it is to close.
            _program.Answer("ДА");
            _program.Click("Получить");
            _program.Choose("listViewDivisions", "Магазин №1 \"Центральный\"");
            _program.Click("Далее");
            _program.Answer("OK");
            _program.Click("ПОЛУЧИТЬ");
            _program.Click("Далее");
            _program.Answer("OK");
            _program.Click("6. Заявки");
            Assert.Equal(ViewState.PageOrderList, _program.Screen);

            _program.Click("Получить");
            Assert.Equal(ViewState.PageOrderReceiveDate, _program.Screen);
            ((IPageOrderReceiveDateView)_program.Presenter.View).Date = new DateTime(2025, 6, 2, 15, 30, 0);
            _program.Answer("OK");
            _program.Click("Получить все");
            Assert.Equal(ViewState.PageOrderList, _program.Screen);
            // The two orders received for that date must be listed, in this order.
            Assert.Equal(new[] { "ЗК-401", "ЗК-402" }, Texts("listViewOrders"));
        }

        private string[] Texts(string listView)
        {
            // Item texts of the named list view, in display order.
            return _program.Find<ListView>(listView).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        private void Enter(string textBox, string text, string keyEvent)
        {
            var box = _program.Find<TextBox>(textBox);
            box.Text = text;
            // Calls the protected OnKeyUp or OnKeyDown handler with the Enter key, as pressing
            // Enter in the box would. keyEvent must name a non-public method taking one
            // KeyEventArgs; otherwise GetMethod returns null and Invoke throws.
            typeof(Control).GetMethod(keyEvent, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(KeyEventArgs) }, null)
                           .Invoke(box, new object[] { new KeyEventArgs(Keys.Enter) });
        }

        [Fact]
        public void OrderLinesAreListedSortedAndTheChosenOneIsOpenedForInput()
        {
            // All screen steps run inside Run; the settings file is checked after Run returns.
            _program.Run(() =>
                {
                    ToTheReceivedOrders();
                    _program.Choose("listViewOrders", "ЗК-401");
                    _program.Click("Далее");
                    Assert.Equal(ViewState.PageOrderInfo, _program.Screen);
                    _program.Click("Список");
                    Assert.Equal(ViewState.PageOrderItemList, _program.Screen);
                    // Unsorted, the lines show as A-0001, A-0002.
                    Assert.Equal(new[] { "A-0001", "A-0002" }, Texts("ItemsListView"));

                    // sort by the needed quantity: the menu's choice is kept in the settings
                    var menu = (MenuItem)_program.View.GetType().GetField("QtyNeedMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_program.View);
                    // Clicking the menu item re-sorts the list at once and leaves the item
                    // checked.
                    menu.PerformClick();
                    Assert.Equal(new[] { "A-0002", "A-0001" }, Texts("ItemsListView"));
                    Assert.True(menu.Checked);

                    _program.Choose("ItemsListView", "A-0001");
                    _program.Click("К вводу");
                    Assert.Equal(ViewState.PagePersistentOrderItem, _program.Screen);
                    Assert.Equal("A-0001", _program.Find<Label>("AssortmentExtCodeLabel").Text);
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageOrderItemList, _program.Screen);
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageOrderInfo, _program.Screen);
                });
            // By the time Run returns, the sort choice has been written to settings.xml, stored as
            // the value 2.
            Assert.Contains("name=\"OrderItemSortOrderParam\">2<", File.ReadAllText(Path.Combine(_program.CurrentDir, "settings.xml")));
        }

        [Fact]
        public void AReceivedOrderIsCountedApprovedAndSent()
        {
            // A maximum of 10, so the need of 24 is refused when it is taken as the line's
            // quantity.
            _program.Setting(SettingName.MaximimQuantityForOrder, "10");
            _program.Run(() =>
                {
                    ToTheReceivedOrders();
                    _program.Choose("listViewOrders", "ЗК-401");
                    _program.Click("Далее");
                    _program.Click("К вводу");
                    Assert.Equal(ViewState.PagePersistentOrderItem, _program.Screen);
                    // the goods' code typed: the line is found and gets its needed quantity (24, over the maximum:
                    // refused, the stored total shows), then 1 typed instead
                    _program.Answer("OK");
                    Enter("BarcodeTextBox", "A-0002", "OnKeyUp");
                    Assert.Equal("A-0002", _program.Find<Label>("AssortmentExtCodeLabel").Text);
                    Assert.Contains("больше максимально разрешённого", _program.Dialogs.Last());
                    // The refusal leaves the stored total at 0.
                    Assert.Equal("0", _program.Find<Label>("TotalQuantityLabel").Text);
                    Enter("QtyTextBox", "2", "OnKeyDown");
                    _program.Answer("OK");
                    _program.Click("Вычесть"); // taken off what was found before the entry (0)
                    Assert.Contains("меньше нуля", _program.Dialogs.Last());
                    Enter("QtyTextBox", "1", "OnKeyDown");
                    _program.Answer("OK"); // an unknown barcode: its message, and no other box follows (the harness fails on one unanswered)
                    Enter("BarcodeTextBox", "4600000000000", "OnKeyUp");
                    Assert.StartsWith("Для строки '4600000000000' не удалось подобрать товар в этом заказе.", _program.Dialogs.Last());
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageOrderInfo, _program.Screen);
                    // the line read again (0 added): the page's labels only show it, leaving it kept its need and price
                    _program.Click("К вводу");
                    Enter("BarcodeTextBox", "A-0002", "OnKeyUp");
                    // The need is shown with three decimals and is still 24 after the earlier
                    // refusal.
                    Assert.Equal("24.000", _program.Find<Label>("QtyNeedLabel").Text);
                    _program.Click("Назад");
                    _program.Click("Утвердить");
                    // Approval makes the approved label visible on the info page.
                    Assert.True(_program.Find<Label>("IsApprovedLabel").Visible);
                    _program.Click("Назад");

                    _program.Click("Передать");
                    Assert.Equal(ViewState.PageOrderTransmit, _program.Screen);
                    // Only the one approved order is offered for sending.
                    Assert.Single(Texts("listViewHeaders"));
                    Assert.NotEqual(0, _program.Find<ListView>("listViewHeaders").Items[0].Bounds.Width); // shown, to be unticked
                    // Queued answers for the confirmation and for the result of sending.
                    _program.Answer("ДА");
                    _program.Answer("OK");
                    _program.Click("Передать");
                    Assert.Equal(ViewState.PageOrderList, _program.Screen);
                    Assert.StartsWith("Все выбранные заказы были успешно отправлены.", _program.Dialogs.Last());

                    // Reopens the division's order source from the container to read what sending
                    // stored.
                    var orders = _program.Container.ResolveOrderDataSource(_program.Container.ResolveState().GetOrDefault<Division>("Division"));
                    var sent = orders.GetOrders().Single(o => o.Number == "ЗК-401");
                    orders.LoadOrder(sent);
                    Assert.True(sent.IsApproved);
                    // Sending gives the order an external code.
                    Assert.False(string.IsNullOrEmpty(sent.ExtCode));
                    // The line that was never given a quantity keeps a null fact and total; A-0002
                    // holds the 1 typed and a total of 55.
                    Assert.Equal(new decimal?[] { null, 1m }, sent.OrderItems.Select(i => i.QtyFact));
                    Assert.Equal(new decimal?[] { null, 55m }, sent.OrderItems.Select(i => i.PriceTotal));
                });
            // Exactly one order document must have reached the service's received folder, and it
            // holds A-0002's fact of 1 and total of 55.
            var document = Directory.GetFiles(Path.Combine(_program.CurrentDir, "service-received"), "order-*.xml").Single();
            Assert.Contains("qtyFact=\"1\"", File.ReadAllText(document));
            Assert.Contains("priceTotal=\"55", File.ReadAllText(document));
        }
    }
}

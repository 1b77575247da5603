/*
 * Drives the QBuster pay-check screens end to end through ProgramHarness. Each test reaches an
 * empty check with ToQBuster, scans goods, clicks buttons by caption or control name, and queues
 * dialog replies with Answer ahead of the click that opens them. Assertions inside Run read the
 * current screen, control texts and the PayCheck held in the program's state. Assertions after Run
 * check what the program left on disk: received checks, the service journal and settings.xml,
 * along with an empty log.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObmeMex.Domain.Data.QBuster;
using ObmeMex.Domain.Settings;
using ObmeMex.Tests.Program;
using ObmeMex.Ui.Logic.ViewStates;
using Xunit;

namespace ObmeMex.Tests.Prices
{
    /// <summary>The QBuster pay-check screens, run as Program.Main starts the program, against the device service stand-in.</summary>
    [Collection("ContainerKernel")]
    public class PayCheckScreensTests : IDisposable
    {
        /// <summary>
        /// These are barcodes of three goods. The screens show them under the ext codes A-0001
        /// (milk), A-0005 (the baton) and A-0004 (the bread).
        /// </summary>
        private const string Milk = "4601234000017", Baton = "4601234000055", Bread = "4601234000048";
        private readonly ProgramHarness _program = new ProgramHarness();

        public PayCheckScreensTests()
        {
            // Every test enters goods by scanning, so the scanner is switched on before the
            // program runs.
            _program.UseScanner();
        }

        public void Dispose()
        {
            _program.Dispose();
        }

        // Start, the division, the reference books, "5. QBuster" (after its licence notice): an empty check.
        private void ToQBuster()
        {
            _program.Click("buttonStart");
            // Each reply is queued before the click that opens its dialog, which is why Answer
            // precedes Click throughout.
            _program.Answer("ДА");
            _program.Click("Получить");
            _program.Choose("listViewDivisions", "Магазин №1 \"Центральный\"");
            _program.Click("Далее");
            _program.Answer("OK");
            _program.Click("ПОЛУЧИТЬ");
            _program.Click("Далее");
            _program.Answer("OK");
            _program.Click("5. QBuster");
            Assert.Equal(ViewState.PagePayCheck, _program.Screen);
        }

        private PayCheck Check
        {
            // Read again on each use from the program's state under "PayCheck", so it reflects the
            // check the screens hold at that moment. GetOrDefault yields the default when none is
            // stored.
            get { return _program.Container.ResolveState().GetOrDefault<PayCheck>("PayCheck"); }
        }

        private string Text(string control)
        {
            return _program.Find<Control>(control).Text;
        }

        [Fact]
        public void ScannedGoodsMakeACheckThatIsFixedOnTheServerAndShownWithItsNumber()
        {
            _program.Run(() =>
                {
                    ToQBuster();
                    _program.Click("Добавить");
                    Assert.Equal(ViewState.PagePayCheckItemAdd, _program.Screen);
                    _program.Scan(Baton); // automatic quantity: each scan adds one
                    _program.Scan(Baton);
                    // After two scans, the item page still shows the scanned goods.
                    Assert.Equal("A-0005", Text("AssortmentExtCodeLabel"));
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PagePayCheck, _program.Screen);
                    // Two units of the baton total 90.
                    Assert.Equal(90m, Check.TotalSum);

                    _program.Answer("ДА");
                    // The "ДА" queued above confirms the action. The check goes to the service,
                    // and the print page shows it.
                    _program.Click("Зафиксировать");
                    Assert.Equal(ViewState.PagePayCheckPrint, _program.Screen);
                    // Checks recorded on the server are numbered in sequence, starting at 0001.
                    Assert.Equal("0001", Check.Number);
                    Assert.Contains("0001", Text("NumberLabel"));
                    Assert.Contains("90", Text("TotalSumLabel"));
                    _program.Click("Назад"); // the same check, fixed
                    Assert.Equal(ViewState.PagePayCheck, _program.Screen);
                    // Showing the check page again must not add columns a second time, so the grid
                    // keeps five column styles.
                    Assert.Equal(5, _program.Find<DataGrid>("ItemsDataGrid").TableStyles[0].GridColumnStyles.Count);

                    _program.Answer("ДА");
                    _program.Click("Зафиксировать");
                    // Recording the same check again gives the next number, 0002, and a second
                    // file reaches the service.
                    Assert.Equal("0002", Check.Number);
                    Assert.Equal(5, _program.Find<DataGrid>("ItemsDataGrid").TableStyles[0].GridColumnStyles.Count);
                    _program.Click("Новый");
                    Assert.Equal(ViewState.PagePayCheck, _program.Screen);
                    // "Новый" replaces the recorded check with an empty one.
                    Assert.Equal(0, Check.ItemsCount);
                });
            // The service folder receives one payCheck-*.xml per recording, two in all.
            Assert.Equal(2, Directory.GetFiles(Path.Combine(_program.CurrentDir, "service-received"), "payCheck-*.xml").Length);
            Assert.Empty(_program.Log);
        }

        [Fact]
        public void ALineIsEditedDeletedAndTheCheckClearedAndUnlicensedTheCheckIsLimitedToAHundredRoubles()
        {
            _program.Run(() =>
                {
                    ToQBuster();
                    _program.Click("Добавить");
                    _program.Scan(Milk);
                    _program.Scan(Baton);
                    _program.Scan(Bread);
                    _program.Click("Назад");
                    // Three different goods make three lines.
                    Assert.Equal(3, Check.ItemsCount);
                    // The name-sort menu item is a private field of the view, so it is read by
                    // reflection and clicked directly.
                    var menu = (MenuItem)_program.View.GetType().GetField("NameMenuItem", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_program.View);
                    menu.PerformClick(); // sorted by name, and kept so
                    // Sorted by name, the baton comes first, then milk, then the bread.
                    Assert.Equal(new[] { "A-0005", "A-0001", "A-0004" },
                                 ((BindingSource)_program.Find<DataGrid>("ItemsDataGrid").DataSource).Cast<PayCheckItemView>().Select(i => i.ExtCode));

                    _program.Scan(Baton); // finds its line
                    _program.Click("Изменить");
                    Assert.Equal(ViewState.PagePayCheckItem, _program.Screen);
                    Assert.Equal("A-0005", Text("AssortmentExtCodeLabel"));
                    _program.Find<TextBox>("QtyTextbox").Text = "3";
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PagePayCheck, _program.Screen);
                    // The typed 3 replaces the line's quantity.
                    Assert.Equal(3m, Check.GetPayCheckItems("A-0005").Single().Qty);

                    _program.Answer("ДА");
                    // "ДА" confirms and "OK" closes the licence notice. With three batons the
                    // check is over the hundred-rouble limit named in the test, so it stays on the
                    // check page unrecorded.
                    _program.Answer("OK");
                    _program.Click("Зафиксировать");
                    Assert.StartsWith("Данная функция не лицензирована", _program.Dialogs.Last());
                    Assert.Equal(ViewState.PagePayCheck, _program.Screen);

                    _program.Scan(Bread); // the last line
                    var form = _program.View.FindForm();
                    form.ActiveControl = _program.Find<Control>("DeleteButton");
                    _program.Answer("ДА");
                    // The confirmed delete removes the current line, which is the bread scanned
                    // just above.
                    _program.Click("Удалить");
                    Assert.False(Check.IsPayСheckItemExists("A-0004"));
                    var grid = _program.Find<DataGrid>("ItemsDataGrid");
                    form.ActiveControl = grid; // a tap on the table: Mono's grid edits its current cell
                    // With the last line gone, the current row falls on the new last line, milk,
                    // and the name label follows it.
                    Assert.Equal("A-0001", grid[grid.CurrentRowIndex, 0]);
                    Assert.Equal("Молоко 3,2% 1 л", Text("NameLongLabel"));
                    _program.Answer("ДА");
                    _program.Click("Новый чек");
                    // After its confirmation, "Новый чек" empties the check.
                    Assert.Equal(0, Check.ItemsCount);
                });
            // The name sort chosen through the menu is kept in settings.xml, written as the value
            // 2.
            Assert.Contains("name=\"PayCheckItemSortOrderParam\">2<", File.ReadAllText(Path.Combine(_program.CurrentDir, "settings.xml")));
            Assert.Empty(_program.Log);
        }

        [Fact]
        public void AskedForTheCheckBarcodeTheCheckIsSentWithIt()
        {
            // Set before Run so the program starts with the check-barcode prompt switched on.
            _program.Setting(SettingName.AskPayCheckBarcode, "true");
            _program.Run(() =>
                {
                    ToQBuster();
                    _program.Click("Добавить");
                    _program.Scan(Baton);
                    _program.Click("Назад");
                    _program.Answer("ДА");
                    // The OK reply carries typed text, the check barcode, for the prompt that
                    // recording raises.
                    _program.Answer("OK", "RRQ001250420017");
                    _program.Click("Зафиксировать");
                    Assert.Equal(ViewState.PagePayCheckPrint, _program.Screen);
                    Assert.StartsWith("Введите ШК чека:", _program.Dialogs.Last());
                });
            // The service journal holds the typed barcode and a payCheckCode of 17 for the
            // recorded check.
            Assert.Contains("payCheckBarcode=RRQ001250420017,payCheckCode=17",
                            File.ReadAllText(Path.Combine(_program.CurrentDir, "service-received", "journal.txt")));
        }

        [Fact]
        public void InManualModeTheQuantityIsTypedAndTheModeIsKept()
        {
            _program.Run(() =>
                {
                    ToQBuster();
                    // Switches quantity entry to manual, so a scan on its own adds nothing to the
                    // check.
                    _program.Click("QtyModeButton");
                    _program.Click("Добавить");
                    _program.Scan(Baton);
                    Assert.Equal(0, Check.ItemsCount);
                    _program.Find<TextBox>("QtyTextbox").Text = "2";
                    // NextButton adds the scanned goods with the typed quantity.
                    _program.Click("NextButton");
                    Assert.Equal(2m, Check.GetPayCheckItems("A-0005").Single().Qty);
                    _program.Click("Назад");
                });
            // The manual mode is kept in settings.xml after the program ends.
            Assert.Contains("name=\"PayCheckQtyMode\">Manual<", File.ReadAllText(Path.Combine(_program.CurrentDir, "settings.xml")));
        }
    }
}

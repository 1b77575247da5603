/*
 * Drives the price-check and replenishment screens end to end through ProgramHarness. ToTheMode
 * reaches a mode, Add scans goods and enters a label count, and Answer queues replies ahead of the
 * clicks whose dialogs use them. The label and replenishment lists are read back through
 * BadPrices, the source for the division held in the program's state, so the tests see what the
 * screens saved. Settings applied before Run shape the checks, and files sent to print are read
 * from the service's received folder through Received.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Settings;
using ObmeMex.Tests.Program;
using ObmeMex.Ui.Logic.ViewStates;
using Xunit;

namespace ObmeMex.Tests.Prices
{
    /// <summary>
    /// The price-check ("Проверка ценников") and replenishment ("Пополнение") screens, run as Program.Main starts the
    /// program, against the device service stand-in.
    /// </summary>
    [Collection("ContainerKernel")]
    public class PriceScreensTests : IDisposable
    {
        /// <summary>
        /// These are barcodes of two goods. Milk shows as A-0001 at 89.90.
        /// </summary>
        private const string Milk = "4601234000017", Kefir = "4601234000024";
        private readonly ProgramHarness _program = new ProgramHarness();

        public PriceScreensTests()
        {
            _program.UseScanner();
        }

        public void Dispose()
        {
            _program.Dispose();
        }

        // Start, the division, the reference books, the mode choice, the mode (after its licence notice).
        private void ToTheMode(string mode)
        {
            _program.Click("buttonStart");
            _program.Answer("ДА");
            _program.Click("Получить");
            _program.Choose("listViewDivisions", "Магазин №1 \"Центральный\"");
            _program.Click("Далее");
            _program.Answer("OK");
            _program.Click("ПОЛУЧИТЬ");
            _program.Click("Далее");
            _program.Answer("OK");
            _program.Click(mode);
        }

        private IBadPriceDataSource BadPrices
        {
            // Resolved on each use for the division in the program's state, so it reads the same
            // store the screens write to.
            get { return _program.Container.ResolveBadPriceDataSource(_program.Container.ResolveState().GetOrDefault<Division>("Division")); }
        }

        private string Text(string control)
        {
            return _program.Find<Control>(control).Text;
        }

        // On the input page: a barcode scanned, the quantity typed, "Добавить".
        private void Add(string barcode, string qty)
        {
            _program.Scan(barcode);
            // The typed value replaces the quantity the scan filled in.
            _program.Find<TextBox>("QuantityToPrintTextBox").Text = qty;
            _program.Click("Добавить");
        }

        private string[] Received(string pattern)
        {
            var folder = Path.Combine(_program.CurrentDir, "service-received");
            // Returns the contents of the matching files in name order. It returns an empty array
            // when the folder does not exist, meaning nothing has been sent yet.
            return Directory.Exists(folder) ? Directory.GetFiles(folder, pattern).OrderBy(f => f).Select(File.ReadAllText).ToArray() : new string[0];
        }

        [Fact]
        public void AScannedLabelIsCheckedAndPutInTheListWithItsFormatAndQuantity()
        {
            _program.Run(() =>
                {
                    ToTheMode("3. Проверка");
                    Assert.Equal(ViewState.PageCheckPricesList, _program.Screen);
                    _program.Click("Далее");
                    Assert.Equal(ViewState.PageCheckPricesInput, _program.Screen);

                    _program.Scan(Milk);
                    // The scan shows milk's ext code and long name.
                    Assert.Equal("A-0001", Text("CodeLabel"));
                    Assert.Equal("Молоко 3,2% 1 л", Text("GoodsNameLongLabel"));
                    // A scan fills in quantity 1 and counts one read label.
                    Assert.Equal("1", Text("QuantityToPrintTextBox"));
                    Assert.Equal("1", Text("PricesReadTotalLabel"));
                    _program.Answer("Выбрать"); // the goods' own format first
                    // The queued reply answers the dialog that "Ценник" opens, and the report
                    // label then names the chosen format.
                    _program.Click("Ценник");
                    Assert.Equal("Ценник стандартный 58x40", Text("ReportNameLabel"));
                    _program.Find<TextBox>("QuantityToPrintTextBox").Text = "3";
                    _program.Click("Добавить");
                    // Adding clears the input page for the next scan.
                    Assert.Equal("", Text("CodeLabel"));
                    Add(Milk, "1"); // no format chosen: a line of its own
                    Add(Milk, "2"); // the same goods and format: more labels on that line

                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageCheckPricesList, _program.Screen);
                    // Three scans in all bring the read counter to 3.
                    Assert.Equal("3", Text("PricesReadTotalLabel"));
                    var grid = _program.Find<DataGrid>("BadPricesDataGrid"); // shown a second time: its columns kept
                    // The grid has six column styles and two rows: milk with format 1 and 3
                    // labels, and milk with no format and 1 + 2 = 3 labels.
                    Assert.Equal(new[] { 6, 2 }, new[] { grid.TableStyles[0].GridColumnStyles.Count, grid.VisibleRowCount });
                    // A null ReportId joins as nothing, which produces the double space.
                    Assert.Equal(new[] { "A-0001 3 1 89.9", "A-0001 3  89.9" },
                                 BadPrices.GetBadPrices().Select(p => string.Join(" ", p.AssortmentExtCode, p.LabelsToPrint, p.ReportId, p.Price.ToString(CultureInfo.InvariantCulture))));
                });
            Assert.Empty(_program.Log);
        }

        [Fact]
        public void AShelfLabelWithAnotherPriceOrTooOldIsReported()
        {
            _program.Setting(SettingName.PriceTicketPrefix, "22");
            _program.Setting(SettingName.PriceTicketMaxDays, "30");
            _program.Setting(SettingName.PriceTicketWarnDays, "5");
            _program.Setting(SettingName.AllowCheckPricesManualInputExtCode, "false");
            // Builds a shelf-label barcode from the prefix 22 set above, the code 123456 the
            // screen shows, the date daysAgo days back as yyMMdd, and then kopecks.
            Func<int, string, string> ticket = (daysAgo, kopecks) => "22123456" + DateTime.Today.AddDays(-daysAgo).ToString("yyMMdd", CultureInfo.InvariantCulture) + kopecks;
            _program.Run(() =>
                {
                    ToTheMode("3. Проверка");
                    _program.Click("Далее");

                    _program.Scan(ticket(10, "5000"));
                    Assert.Equal("123456", Text("CodeLabel"));
                    _program.Answer("OK");
                    // Dated 40 days ago with a maximum of 30, the label was valid until 10 days
                    // ago. Its 4900 also differs from the goods' price, and both messages appear
                    // in one dialog.
                    _program.Scan(ticket(40, "4900"));
                    Assert.Equal("123456", Text("CodeLabel"));
                    Assert.Contains("Цена товара не совпадает с ценой на ценнике.", _program.Dialogs.Last());
                    Assert.Contains("Ценник просрочен, он был действителен до '" + DateTime.Today.AddDays(-10).ToString("dd.MM.yy") + "'.", _program.Dialogs.Last());
                    _program.Answer("OK");
                    // A label 27 days old has 3 days left, which is within the warning period of
                    // 5.
                    _program.Scan(ticket(27, "5000"));
                    Assert.StartsWith("Ценник скоро будет просрочен", _program.Dialogs.Last());
                    // Only the 40-day and 27-day labels raised a label dialog; the 10-day one at
                    // 5000 raised none.
                    Assert.Equal(2, _program.Dialogs.Count(d => d.Contains("Ценник")));
                    _program.Click("Добавить"); // the label carries no format: the goods' own one
                    // That format is report 1.
                    Assert.Equal(1, BadPrices.GetBadPrices().Single().ReportId);
                    _program.Answer("OK");
                    _program.Scan("A-0003"); // a local code, not allowed here
                    Assert.StartsWith("Товар не найден по ШК, а ручной ввод локального кода запрещён.", _program.Dialogs.Last());
                    Assert.Equal("", Text("CodeLabel"));
                });
            Assert.Empty(_program.Log);
        }

        [Fact]
        public void TheListFindsALabelByScanningDeletesItAndIsCleared()
        {
            _program.Run(() =>
                {
                    ToTheMode("3. Проверка");
                    _program.Click("Далее");
                    Add(Milk, "1");
                    Add(Kefir, "2");
                    _program.Click("Назад");
                    Assert.Equal(2, BadPrices.GetBadPrices().Count());

                    // Scanning on the list page selects that goods' row, which the confirmed
                    // delete then removes. The delete dialog names the goods.
                    _program.Scan(Kefir);
                    _program.Answer("ДА");
                    _program.Click("Удалить");
                    Assert.Contains("Кефир", _program.Dialogs.Last());
                    Assert.Equal(new[] { "A-0001" }, BadPrices.GetBadPrices().Select(p => p.AssortmentExtCode));

                    _program.Answer("ДА");
                    // After its confirmation, clearing removes every label.
                    _program.Click("Очистить");
                    Assert.Empty(BadPrices.GetBadPrices());
                    _program.Click("Назад"); // the emptied grid is left without an error
                    Assert.Equal(ViewState.PageChooseMode, _program.Screen);
                });
            Assert.Empty(_program.Log);
        }

        [Fact]
        public void TheLabelsAreSentToPrintAndUnlicensedOnlyUpToTwoAndAHundredRoubles()
        {
            // Sent lists are deleted after transmitting, so a successful print leaves the list
            // empty.
            _program.Setting(SettingName.DeleteDocumentsAfterTransmit, "true");
            _program.Run(() =>
                {
                    ToTheMode("3. Проверка");
                    _program.Click("Далее");
                    Add(Milk, "1");
                    Add(Kefir, "1");
                    _program.Click("Назад");

                    _program.Answer("ДА");
                    _program.Answer("OK");
                    // Milk and kefir together are refused without a licence, and nothing reaches
                    // the service.
                    _program.Click("Передать");
                    Assert.StartsWith("Данная функция не лицензирована", _program.Dialogs.Last());
                    Assert.Empty(Received("labels-*.txt"));

                    _program.Scan(Kefir);
                    _program.Answer("ДА");
                    _program.Click("Удалить");
                    _program.Answer("ДА");
                    _program.Answer("OK");
                    // With only milk's one label at 89.90 left, the print goes through.
                    _program.Click("Печать");
                    Assert.StartsWith("'Плохие' ценники успешно отправлены на печать.", _program.Dialogs.Last());
                    Assert.Empty(BadPrices.GetBadPrices());
                });
            var labels = Received("labels-*.txt").Single();
            Assert.Contains("A-0001;Молоко 3,2% 1 л;89.90", labels);
            // The first line of the sent file carries the print parameter.
            Assert.Contains("print=", labels.Split('\n')[0]);
        }

        [Fact]
        public void TheSettingsOfLabelChecksAndOfQBusterAreSaved()
        {
            _program.Run(() =>
                {
                    // An OK with empty input is queued before entering the settings.
                    _program.Answer("OK", "");
                    _program.Click("2. Настройки");
                    _program.Click("WorkButton");
                    _program.Click("PriceTicketButton");
                    // Each settings page is reached through its category button.
                    Assert.Equal(ViewState.PageSettingsCheckPrices, _program.Screen);
                    _program.Find<TextBox>("PriceTicketPrefixTextBox").Text = "22";
                    _program.Find<TextBox>("PriceTicketMaxDaysTextBox").Text = "30";
                    _program.Find<TextBox>("PriceTicketWarnDaysTextBox").Text = "5";
                    _program.Click("Сохранить");
                    // Saving returns to the settings categories page.
                    Assert.Equal(ViewState.PageSettingsDocCategories, _program.Screen);

                    _program.Click("PayCheckButton");
                    Assert.Equal(ViewState.PageSettingsPayCheck, _program.Screen);
                    _program.Find<CheckBox>("AskPayCheckBarcodeCheckBox").Checked = true;
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageSettingsDocCategories, _program.Screen);

                    // A new settings object from the factory shows that the values were saved, not
                    // just held by the page.
                    var settings = _program.Container.ResolveSettingsFactory().Create();
                    Assert.Equal(new int?[] { 22, 30, 5 }, new[] { settings.PriceTicketPrefix, settings.PriceTicketMaxDays, settings.PriceTicketWarnDays });
                    Assert.True(settings.AskPayCheckBarcode);
                });
        }

        [Fact]
        public void ReplenishmentGoodsAreScannedWithAQuantityAndSentToPrintWithTheChosenReport()
        {
            _program.Setting(SettingName.DeleteDocumentsAfterTransmit, "true");
            _program.Run(() =>
                {
                    ToTheMode("7. Пополнение");
                    Assert.Equal(ViewState.PageCheckMobilePricesList, _program.Screen);
                    _program.Answer("Выбрать");
                    // The queued "Выбрать" picks report 1, which is shown with its number.
                    _program.Click("Выбор отчёта");
                    Assert.Equal("1: Ценник стандартный 58x40", Text("ReportNameLabel"));

                    _program.Click("Далее");
                    Assert.Equal(ViewState.PageCheckMobilePricesInput, _program.Screen);
                    _program.Scan(Milk);
                    Assert.Equal("A-0001", Text("CodeLabel"));
                    // A comma decimal is accepted: 2.5 labels, plus 1 from the next scan, makes
                    // 3.5 on the single row.
                    _program.Find<TextBox>("QuantityToPrintTextBox").Text = "2,5";
                    _program.Click("Добавить");
                    Add(Milk, "1");
                    Assert.Equal("1", Text("PricesReadTotalLabel"));
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageCheckMobilePricesList, _program.Screen);
                    Assert.Equal(3.5m, BadPrices.GetBadMobilePrices().Single().LabelsToPrint);

                    _program.Answer("ДА");
                    _program.Answer("OK");
                    // The print is confirmed with "ДА". The list is then emptied because
                    // transmitted documents are deleted.
                    _program.Click("Печать");
                    Assert.StartsWith("Товары успешно отправлены на печать.", _program.Dialogs.Last());
                    Assert.Empty(BadPrices.GetBadMobilePrices());
                });
            var labels = Received("labels-*.txt").Single();
            Assert.Contains("A-0001;Молоко 3,2% 1 л;89.90", labels);
        }

        [Fact]
        public void ReplenishmentRowsAreDeletedAndClearedAndUnlicensedPrintingIsLimited()
        {
            _program.Run(() =>
                {
                    ToTheMode("7. Пополнение");
                    _program.Answer("Выбрать");
                    _program.Click("Выбор отчёта");
                    _program.Click("Далее");
                    Add(Milk, "1");
                    Add(Kefir, "1");
                    _program.Click("Назад");

                    _program.Answer("ДА");
                    _program.Answer("OK");
                    // Two goods exceed the unlicensed limit, so printing is refused.
                    _program.Click("Печать");
                    Assert.StartsWith("Данная функция не лицензирована", _program.Dialogs.Last());

                    _program.Scan(Kefir);
                    _program.Answer("ДА");
                    _program.Click("Удалить");
                    Assert.Equal(new[] { "A-0001" }, BadPrices.GetBadMobilePrices().Select(p => p.AssortmentExtCode));
                    _program.Answer("ДА");
                    _program.Click("Очистить");
                    Assert.Empty(BadPrices.GetBadMobilePrices());
                    _program.Click("Назад");
                    // Leaving the emptied list returns to the mode choice.
                    Assert.Equal(ViewState.PageChooseMode, _program.Screen);
                });
            // The refused print sent nothing to the service.
            Assert.Empty(Received("labels-*.txt"));
            Assert.Empty(_program.Log);
        }
    }
}

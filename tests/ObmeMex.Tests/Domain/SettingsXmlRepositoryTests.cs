/*
 * Round-trips settings through an XML file. Values are written into one SettingsXmlRepository,
 * saved, loaded into a fresh repository and turned into a SettingsObject by a SettingsFactory,
 * whose typed properties are then checked. Other tests show that Load replaces earlier contents,
 * that a broken file leaves them untouched, and that SettingsObjects from one factory share a
 * supplier-template list. Each test gets a new temporary directory, because xUnit builds a new
 * instance per test and calls Dispose after it.
 */
using System;
using System.IO;
using System.Linq;
using ObmeMex.Domain;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Settings;
using Xunit;

namespace ObmeMex.Tests.CoreDomain
{
    public class SettingsXmlRepositoryTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "obmemex-settings-" + Guid.NewGuid().ToString("N"));

        public SettingsXmlRepositoryTests()
        {
            Directory.CreateDirectory(_dir);
            // Enum, template, TimeSpan and scanner settings convert only once their parsers are
            // registered.
            Parsers.Register();
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// The factory gets _dir as the program directory, and DatabaseDirectoryPath is derived
        /// from it.
        /// </summary>
        private SettingsObject ReadBack(Action<SettingsXmlRepository> write)
        {
            var path = Path.Combine(_dir, "settings.xml");
            var repository = new SettingsXmlRepository();
            write(repository);
            // The write stream is closed before the file is read back, so the whole document is on
            // disk.
            using (var stream = File.Create(path))
                repository.Save(stream);

            var loaded = new SettingsXmlRepository();
            using (var stream = File.OpenRead(path))
                loaded.Load(stream);
            return new SettingsFactory(loaded, new Version(1, 0), _dir, ScreenResolution.Resolution240).Create();
        }

        [Fact]
        public void SettingsWrittenBySettingsPagesComeBackFromSettingsXml()
        {
            var scanner = new ScannerDefinition("Сканер", "заметка", Path.Combine(_dir, "ScanDriverX.dll"), "X.Scanner");
            var settings = ReadBack(r =>
            {
                r.SetSetting(SettingName.IncomeItemsShowMode, "1");
                r.SetSetting(SettingName.IncomeDefaultQtyMode, "3");
                // The setting named QuantityControlIndividual is read back through the
                // QuantityControlCountable property below.
                r.SetSetting(SettingName.QuantityControlIndividual, "2");
                r.SetSetting(SettingName.MaximimQuantityForIncoming, "10.5");
                r.SetSetting(SettingName.AllowIncomeManualInputBarcode, Convert.ToString(false));
                r.SetSetting(SettingName.PriceTicketMaxDays, "14");
                // Characters special to XML, and Cyrillic text, must survive Save and Load
                // unchanged.
                r.SetSetting(SettingName.SettingsPassword, "<&пароль>");
                // Pairs of prefix:length separated by ";" expand into template strings, as the
                // assertion shows. C marks code digits, W weight digits and K the check digit.
                r.SetSetting(SettingName.BarcodeTemplates, "22:5;27:6");
                r.SetSetting(SettingName.ScannerTimeout, Convert.ToString(TimeSpan.FromSeconds(15)));
                r.SetSetting(SettingName.ScannerDefinition, ScannerDefinition.Save(scanner));
                // A per-field name outside SettingName still reaches OutgoHeaderFields; here it
                // switches off the Date field.
                r.SetSetting("OutgoHeader_Date_IsUsed", "False");
            });

            Assert.Equal(IncomeItemsShowMode.DataGrid, settings.IncomeItemsShowMode);
            Assert.Equal(SettingsObject.DefaultQtyMode.ContinuousSubstruction, settings.IncomeDefaultQtyMode);
            Assert.Equal(SettingsObject.OnOffmodes.OnAndShowErrorMessage, settings.QuantityControlCountable);
            Assert.Equal(10.5m, settings.MaximimQuantityForIncoming);
            Assert.False(settings.AllowIncomeManualInputBarcode);
            Assert.Equal(14, settings.PriceTicketMaxDays);
            Assert.Equal("<&пароль>", settings.SettingsPassword);
            Assert.Equal(new[] { "22CCCCCWWWWWK", "27CCCCCCWWWWK" }, settings.BarcodeTemplates.Select(t => t.TemplateStr).ToArray());
            Assert.Equal(TimeSpan.FromSeconds(15), settings.ScannerTimeout);
            Assert.Equal(scanner, settings.ScannerDefinition);
            Assert.False(settings.OutgoHeaderFields.Single(f => f.Field.ToString() == "Date").IsUsed);
        }

        [Fact]
        public void MissingRemovedOrUnparsableSettingsGiveDefaults()
        {
            var settings = ReadBack(r =>
            {
                r.SetSetting(SettingName.PriceTicketMaxDays, "7");
                // Setting null after a value removes the entry, so PriceTicketMaxDays comes back
                // as null rather than 7.
                r.SetSetting(SettingName.PriceTicketMaxDays, null);
                // Empty text gives null for a nullable int. Unparsable text gives the enum default
                // ListView, or 0 for the decimal.
                r.SetSetting(SettingName.PriceTicketWarnDays, "");
                r.SetSetting(SettingName.IncomeItemsShowMode, "Таблица");
                r.SetSetting(SettingName.MaximimQuantityForOutgoing, "abc");
            });

            Assert.Null(settings.PriceTicketMaxDays);
            Assert.Null(settings.PriceTicketWarnDays);
            Assert.Equal(IncomeItemsShowMode.ListView, settings.IncomeItemsShowMode);
            Assert.Equal(0m, settings.MaximimQuantityForOutgoing);
            Assert.Null(settings.ScannerDefinition);
            // With no stored path, the database directory is the "Db" folder under the directory
            // given to the factory.
            Assert.Equal(Path.Combine(_dir, "Db"), settings.DatabaseDirectoryPath);
        }

        [Fact]
        public void LoadReplacesEverythingHeldBefore()
        {
            var repository = new SettingsXmlRepository();
            repository.SetSetting(SettingName.UseScanner, "True");
            using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(
                "<?xml version=\"1.0\"?><settings><setting name=\"RoundToMpp\">True</setting></settings>")))
                repository.Load(stream);

            // The key set before Load is gone afterwards, so the default false is returned.
            Assert.False(repository.GetSetting(SettingName.UseScanner, false));
            Assert.True(repository.GetSetting(SettingName.RoundToMpp, false));
        }

        [Fact]
        public void ABrokenFileIsRefusedAndTheSettingsStay()
        {
            var repository = new SettingsXmlRepository();
            repository.SetSetting(SettingName.UseScanner, "True");
            using (var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes("<settings><setting")))
                Assert.ThrowsAny<Exception>(() => repository.Load(stream));

            Assert.True(repository.GetSetting(SettingName.UseScanner, false));
        }

        [Fact]
        public void SupplierTemplatesAreSharedByEverySettingsObjectOfOneFactory()
        {
            var factory = new SettingsFactory(new SettingsXmlRepository(), new Version(1, 0), _dir, ScreenResolution.Resolution480);
            SupplierBarcodeTemplate template;
            Assert.True(SupplierBarcodeTemplate.TryCreate(
                new ObmeMex.Domain.Data.Sprav.AssortmentBarcodeTemplate { AssortmentId = 5, Template = "29WWWWW" }, out template));

            // A template added through one SettingsObject must be the same instance seen by a
            // later one from the same factory.
            factory.Create().SupplierBarcodeTemplates.Add(template);

            Assert.Same(template, factory.Create().SupplierBarcodeTemplates.Single());
        }
    }
}

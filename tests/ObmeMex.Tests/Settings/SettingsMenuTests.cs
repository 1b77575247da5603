/*
 * Walks the settings menu and its pages through the running program. ToTheSettingsMenu opens the
 * categories with the empty password, and each test edits one page by control names and saves.
 * Where a value must last, a second Run reads it back through a SettingsObject from the container.
 * Some tests prepare the program folder before the first Run. One reads the control port held in
 * settings.xml and overrides the setting to 1; another copies this test assembly beside the
 * program as a ScanDriver*.dll. HarnessScannerDescriptor gives the scanners page a name to choose
 * and HarnessScanner's type name.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Settings;
using ObmeMex.Tests.Program;
using ObmeMex.Ui.Logic.ViewStates;
using Xunit;

namespace ObmeMex.Tests.Settings
{
    /// <summary>
    /// The settings menu and its pages (common, barcode templates, restrictions, scanners), run as Program.Main starts
    /// the program: what is saved on a page is written to settings.xml on exit and read back at the next start.
    /// </summary>
    [Collection("ContainerKernel")]
    public class SettingsMenuTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test has its own harness until
        /// Dispose.
        /// </summary>
        private readonly ProgramHarness _program = new ProgramHarness();

        public void Dispose()
        {
            _program.Dispose();
        }

        // Start screen, "2. Настройки", the empty settings password.
        private void ToTheSettingsMenu()
        {
            // The answer is set before the click, so the password question is answered with the
            // empty password as it appears.
            _program.Answer("OK", "");
            _program.Click("2. Настройки");
            Assert.Equal(ViewState.PageSettingsCategories, _program.Screen);
        }

        private SettingsObject Settings
        {
            get { return _program.Container.ResolveSettingsFactory().Create(); }
        }

        [Fact]
        public void TheSettingsMenuOpensEachGroupByButtonOrKeyAndComesBack()
        {
            // Each entry holds the button text, the key and the page expected from both.
            var groups = new[]
                {
                    Tuple.Create("1. Общие", '1', ViewState.PageSettingsCommon), Tuple.Create("2. Шаблоны ШК", '2', ViewState.PageSettingsTemplates),
                    Tuple.Create("3. Режим работы", '3', ViewState.PageSettingsDocCategories), Tuple.Create("4. Ограничения", '4', ViewState.PageSettingsRestrictions),
                    Tuple.Create("5. Сканеры", '5', ViewState.Settings)
                };
            _program.Run(() =>
                {
                    ToTheSettingsMenu();
                    foreach (var group in groups)
                    {
                        _program.Click(group.Item1);
                        Assert.Equal(group.Item3, _program.Screen);
                        // The document categories page has its own back button, "7. Назад"; the
                        // other pages use "Назад".
                        _program.Click(group.Item3 == ViewState.PageSettingsDocCategories ? "7. Назад" : "Назад");
                        Assert.Equal(ViewState.PageSettingsCategories, _program.Screen);
                        // The same group is then opened by key, proving that the button and the
                        // key lead to the same page.
                        _program.Key(group.Item2);
                        Assert.Equal(group.Item3, _program.Screen);
                        _program.Click(group.Item3 == ViewState.PageSettingsDocCategories ? "7. Назад" : "Назад");
                    }
                    // Key '6' on the categories page returns to the start screen.
                    _program.Key('6');
                    Assert.Equal(ViewState.PageStart, _program.Screen);
                });
        }

        [Fact]
        public void CommonSettingsPointTheExchangeAtTheServiceTheirPasswordsGuardTheSettingsAndTheExitAndTheyComeBack()
        {
            // The port is read from settings.xml before the start and the setting is then
            // overridden to 1, so the page shows 1 until the test types the file's port back.
            var port = Settings_ControlPortInFile();
            _program.Setting(SettingName.ControlPort, "1");
            _program.Run(() =>
                {
                    ToTheSettingsMenu();
                    _program.Click("1. Общие");
                    Assert.Equal("1", _program.Find<TextBox>("ControlPortTextBox").Text);
                    // "+" shows the collapsed panel, which is checked through its Visible
                    // property.
                    _program.Click("+");
                    Assert.True(_program.Find<Control>("CollapsePanel").Visible);
                    _program.Find<TextBox>("ControlPortTextBox").Text = port;
                    _program.Find<TextBox>("PasswordTextbox").Text = "55";
                    _program.Find<CheckBox>("checkBoxPasswordForExit").Checked = true;
                    _program.Answer("OK");
                    _program.Click("Пр.");
                    Assert.StartsWith("Связь с сервисом 127.0.0.1:" + port + " есть.", _program.Dialogs.Last());

                    // Back with changes asks; "НЕТ" stays on the page.
                    _program.Answer("НЕТ");
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageSettingsCommon, _program.Screen);
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageSettingsCategories, _program.Screen);
                    // The saved port is already seen through a new SettingsObject within the same
                    // Run.
                    Assert.Equal(int.Parse(port), Settings.ControlPort);
                    _program.Click("6. Назад");

                    // The exchange uses the saved port at once.
                    _program.Click("buttonStart");
                    _program.Answer("ДА");
                    _program.Click("Получить");
                    // Three divisions arrive, so the exchange reached the service on the saved
                    // port without a restart.
                    Assert.Equal(3, _program.Find<ListView>("listViewDivisions").Items.Count);
                    _program.Click("Назад");

                    // The new settings password guards the settings.
                    _program.Answer("OK", "55");
                    _program.Click("2. Настройки");
                    Assert.Equal(ViewState.PageSettingsCategories, _program.Screen);
                });
            _program.Run(() =>
                {
                    // The port and the password come back at the next start.
                    Assert.Equal(int.Parse(port), Settings.ControlPort);
                    Assert.Equal("55", Settings.SettingsPassword);
                    _program.Answer("OK", "55"); // the exit asks the settings password now
                    _program.Click("3. Выход");
                    Assert.True(_program.Closed);
                });
        }

        /// <summary>
        /// Loads settings.xml from the program folder with SettingsXmlRepository and returns
        /// ControlPort as a string, with null passed as the default.
        /// </summary>
        private string Settings_ControlPortInFile()
        {
            var repository = new SettingsXmlRepository();
            using (var stream = File.OpenRead(Path.Combine(_program.CurrentDir, "settings.xml")))
                repository.Load(stream);
            return repository.GetSetting<string>(SettingName.ControlPort, null);
        }

        [Fact]
        public void CommonSettingsRefuseAWrongAddress()
        {
            _program.Run(() =>
                {
                    ToTheSettingsMenu();
                    _program.Click("1. Общие");
                    // A name instead of a dotted address fails the check, so the save is refused
                    // and the page stays.
                    _program.Find<TextBox>("IpTextbox").Text = "сервер";
                    _program.Answer("OK");
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageSettingsCommon, _program.Screen);
                    Assert.StartsWith("IP-адрес сервиса должен быть вида 192.168.0.1.", _program.Dialogs.Last());
                    // ДА confirms leaving without saving, so the stored address stays 127.0.0.1.
                    _program.Answer("ДА");
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageSettingsCategories, _program.Screen);
                    Assert.Equal("127.0.0.1", Settings.DeviceServiceIpAddress);
                });
        }

        [Fact]
        public void WeightBarcodeTemplatesAreAddedCheckedDeletedAndKept()
        {
            _program.Run(() =>
                {
                    ToTheSettingsMenu();
                    _program.Click("2. Шаблоны ШК");
                    // The same text box is reused for every prefix; the radio button changes the
                    // template between adds.
                    var prefix = _program.Find<TextBox>("textBoxPrefix");
                    prefix.Text = "22";
                    _program.Click("Добавить");
                    prefix.Text = "27";
                    // radioButton6 gives six C positions, 27CCCCCCWWWWK, against five in the first
                    // template, 22CCCCCWWWWWK.
                    _program.Find<RadioButton>("radioButton6").Checked = true;
                    _program.Click("Добавить");
                    // 5 is outside the range from 10 to 99, so it is refused with a message.
                    prefix.Text = "5";
                    _program.Answer("OK");
                    _program.Click("Добавить");
                    Assert.Contains("от 10 до 99", _program.Dialogs.Last());
                    // 27 is already in the list, so adding it again is refused.
                    prefix.Text = "27";
                    _program.Answer("OK");
                    _program.Click("Добавить");
                    Assert.Contains("уже используется", _program.Dialogs.Last());
                    var list = _program.Find<ListBox>("listBoxTemplates");
                    // The items are compared by the text the list box shows for them.
                    Assert.Equal(new[] { "22CCCCCWWWWWK", "27CCCCCCWWWWK" }, list.Items.Cast<object>().Select(i => list.GetItemText(i)));

                    // After ДА confirms, deleting the first item leaves only the 27 template,
                    // which is the single one read back at the next start.
                    list.SelectedIndex = 0;
                    _program.Answer("ДА");
                    _program.Click("Удалить");
                    Assert.Equal(new[] { "27CCCCCCWWWWK" }, list.Items.Cast<object>().Select(i => list.GetItemText(i)));
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageSettingsCategories, _program.Screen);
                });
            _program.Run(() =>
                {
                    var template = Settings.BarcodeTemplates.Single();
                    Assert.Equal(27, template.Prefix);
                    Assert.Equal("27CCCCCCWWWWK", template.TemplateStr);
                });
        }

        [Fact]
        public void QuantityRestrictionsAreChosenAndKept()
        {
            _program.Run(() =>
                {
                    ToTheSettingsMenu();
                    _program.Click("4. Ограничения");
                    // As the second Run asserts, Предупреждение is stored as On for countable
                    // items and Включено as OnAndShowErrorMessage for weighed ones.
                    _program.Choose("comboBoxQuantityControlIndividual", "Предупреждение");
                    _program.Choose("comboBoxQuantityControlWeight", "Включено");
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageSettingsCategories, _program.Screen);
                });
            _program.Run(() =>
                {
                    Assert.Equal(SettingsObject.OnOffmodes.On, Settings.QuantityControlCountable);
                    Assert.Equal(SettingsObject.OnOffmodes.OnAndShowErrorMessage, Settings.QuantityControlWeight);
                    ToTheSettingsMenu();
                    _program.Click("4. Ограничения");
                    // The combo box is filled again from the stored value and shows the same text.
                    Assert.Equal("Предупреждение", _program.Find<ComboBox>("comboBoxQuantityControlIndividual").Text);
                    _program.Click("Назад"); // unchanged: no question
                    Assert.Equal(ViewState.PageSettingsCategories, _program.Screen);
                });
        }

        [Fact]
        public void TheScannerDriverFoundBesideTheProgramIsChosenAndStartedWithItsTimeout()
        {
            // A ScanDriver*.dll beside the program: this assembly (its HarnessScannerDescriptor describes HarnessScanner).
            File.Copy(typeof(HarnessScannerDescriptor).Assembly.Location, Path.Combine(_program.CurrentDir, "ScanDriverHarness.dll"));
            // Because of the copied assembly, the scanners page can offer Тест-сканер by the
            // descriptor's Name.
            _program.Run(() =>
                {
                    ToTheSettingsMenu();
                    _program.Click("5. Сканеры");
                    _program.Find<CheckBox>("UseScannerCheckBox").Checked = true;
                    _program.Choose("DriverTypeComboBox", "Тест-сканер");
                    _program.Choose("TimeoutComboBox", "3 сек.");
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageSettingsCategories, _program.Screen);
                    _program.Click("6. Назад");
                    // After the save, starting work makes Scanner.Current a HarnessScanner with
                    // the 3 second timeout chosen on the page.
                    _program.Click("buttonStart");
                    Assert.IsType<HarnessScanner>(Scanner.Current);
                    Assert.Equal(TimeSpan.FromSeconds(3), Scanner.Current.Timeout);
                });
            _program.Run(() =>
                {
                    Assert.True(Settings.UseScanner);
                    // The stored type name is HarnessScanner's full name, the same string that the
                    // descriptor's TypeName returns.
                    Assert.Equal(typeof(HarnessScanner).FullName, Settings.ScannerDefinition.TypeName);
                });
        }
    }

    /// <summary>The description of HarnessScanner that the scanners page finds in a ScanDriver*.dll.</summary>
    public class HarnessScannerDescriptor : IScannerDescriptor
    {
        /// <summary>
        /// This is the text shown in DriverTypeComboBox, which the scanner test chooses.
        /// </summary>
        public string Name
        {
            get { return "Тест-сканер"; }
        }

        public string Note
        {
            get { return "Сканер тестов"; }
        }

        /// <summary>
        /// After a save this full type name is kept in ScannerDefinition.TypeName.
        /// </summary>
        public string TypeName
        {
            get { return typeof(HarnessScanner).FullName; }
        }
    }
}

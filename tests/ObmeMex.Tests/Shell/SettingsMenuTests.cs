#if PROGRAM_TESTS
using System;
using System.Linq;
using System.Windows.Forms;
using ObmeMex.Tests.Program;
using ObmeMex.Ui.Logic.ViewStates;
using Xunit;

namespace ObmeMex.Tests.Shell
{
    /// <summary>The settings menu and the common settings page (PageSettingsCategories/CommonPresenter), in the program.</summary>
    [Collection("ContainerKernel")]
    public class SettingsMenuTests : IDisposable
    {
        private readonly ProgramHarness _program = new ProgramHarness();

        public void Dispose()
        {
            _program.Dispose();
        }

        private void ToTheSettingsMenu()
        {
            _program.Answer("OK");
            _program.Click("2. Настройки");
            Assert.Equal(ViewState.PageSettingsCategories, _program.Screen);
        }

        [Fact]
        public void TheSettingsMenuLeadsToItsPagesAndBack()
        {
            _program.Run(() =>
                {
                    ToTheSettingsMenu();
                    _program.Click("1. Общие");
                    Assert.Equal(ViewState.PageSettingsCommon, _program.Screen);
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageSettingsCategories, _program.Screen);

                    _program.Key('3');
                    Assert.Equal(ViewState.PageSettingsDocCategories, _program.Screen);
                    _program.Key('2');
                    Assert.Equal(ViewState.PageSettingsIncome, _program.Screen);
                    _program.Click("Назад");
                    Assert.Equal(ViewState.PageSettingsDocCategories, _program.Screen);
                    _program.Click("7. Назад");
                    Assert.Equal(ViewState.PageSettingsCategories, _program.Screen);

                    _program.Key('6');
                    Assert.Equal(ViewState.PageStart, _program.Screen);
                });
        }

        [Fact]
        public void CommonSettingsAreSavedAndAWrongPortIsRefused()
        {
            _program.Run(() =>
                {
                    ToTheSettingsMenu();
                    _program.Click("1. Общие");

                    _program.Find<TextBox>("ControlPortTextBox").Text = "0";
                    _program.Answer("OK");
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageSettingsCommon, _program.Screen);
                    Assert.Contains("Порт сервиса", _program.Dialogs.Last());

                    _program.Find<TextBox>("ControlPortTextBox").Text = "9100";
                    _program.Find<CheckBox>("checkBoxPasswordForExit").Checked = true;
                    _program.Click("Сохранить");
                    Assert.Equal(ViewState.PageSettingsCategories, _program.Screen);

                    var settings = _program.Container.ResolveSettingsFactory().Create();
                    Assert.Equal(9100, settings.ControlPort);
                    Assert.True(settings.PasswordForExit);
                });
        }

        [Fact]
        public void TheConnectionCheckFindsTheServiceAndNoneAtAnotherPort()
        {
            _program.Run(() =>
                {
                    ToTheSettingsMenu();
                    _program.Click("1. Общие");

                    _program.Answer("OK");
                    _program.Click("Пр.");
                    Assert.StartsWith("Связь с сервисом", _program.Dialogs.Last());

                    _program.Find<TextBox>("ControlPortTextBox").Text = "1";
                    _program.Answer("OK");
                    _program.Click("Пр.");
                    Assert.StartsWith("Нет связи с сервисом 127.0.0.1:1.", _program.Dialogs.Last());
                });
        }
    }
}
#endif

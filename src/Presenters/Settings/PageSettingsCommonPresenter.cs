/*
 * Edits the general settings. Activate copies the stored values into the view, and Save checks
 * every field before writing each one to the settings repository as an invariant-culture string.
 * Back asks for confirmation only when HaveSettingsChanged finds a difference between the view and
 * the stored settings. A separate check opens a TCP connection to the entered address and port
 * within a timeout. The only state kept is whether the extra settings block is shown, and Activate
 * resets it to hidden.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using ObmeMex.Domain;
using ObmeMex.Domain.Ambient;
using ObmeMex.Domain.Settings;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Settings;

namespace ObmeMex.Presenters.Settings
{
    /// <summary>
    /// Common settings: the device service's address, port and timeouts (with a connection check), the device id,
    /// the passwords, the database and temporary folders, the font sizes and the keeping of documents.
    /// </summary>
    public class PageSettingsCommonPresenter : Presenter
    {
        #region Fields
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof(PageSettingsCommonPresenter));

        private readonly IPageSettingsCommonView _currentView;

        /// <summary>
        /// True while the extra settings block is shown; the expand event toggles it and every
        /// Activate resets it.
        /// </summary>
        private bool _extraSettingsShown;
        #endregion

        #region Constructors...
        public PageSettingsCommonPresenter(IPageSettingsCommonView currentView)
            : base(currentView)
        {
            _currentView = currentView;

            BindViewEvents();
        }
        #endregion

        #region Base Presenter implementation...
        public override string PageTitle { get { return "Общие настройки"; } }

        public override ViewState ViewState { get { return ViewState.PageSettingsCommon; } }

        /// <summary>
        /// Runs each time the page is shown, so edits left unsaved on an earlier visit are replaced
        /// by the stored values.
        /// </summary>
        public override void Activate(ViewState viewState)
        {
            var settings = Settings;
            _currentView.DeviceServiceIpAddress = settings.DeviceServiceIpAddress;
            _currentView.ControlPort = settings.ControlPort;
            _currentView.ConnectionOpenTimeout = settings.ConnectionOpenTimeout;
            _currentView.ConnectionCloseTimeout = settings.ConnectionCloseTimeout;
            _currentView.TransmitTimeout = settings.TransmitTimeout;
            _currentView.DeviceId = settings.DeviceId;
            _currentView.SettingsPassword = settings.SettingsPassword;
            _currentView.UsePasswordForDbList = settings.UsePasswordForDbList;
            _currentView.UsePasswordForExit = settings.PasswordForExit;
            _currentView.DatabaseDirectoryPath = settings.DatabaseDirectoryPath;
            _currentView.TempDirectoryPath = settings.TempDirectoryPath;
            // The view holds font sizes as decimals, and HaveSettingsChanged uses the same casts,
            // so an untouched value compares equal.
            _currentView.TitleFontSize = (decimal)settings.TitleFontSize;
            _currentView.RegularFontSize = (decimal)settings.RegularFontSize;
            _currentView.SmallFontSize = (decimal)settings.SmallFontSize;
            _currentView.DeleteDocumentsAfterTransmit = settings.DeleteDocumentsAfterTransmit;
            _currentView.DocumentRetentionIntervals = settings.DocumentRetentionIntervals;

            _extraSettingsShown = false;
            _currentView.HideExtraSettings();
        }

        public override void Deactivate(ViewState viewState)
        {
        }
        #endregion

        #region Methods...
        private void BindViewEvents()
        {
            _currentView.SaveEvent += (s, e) => OnSave();
            _currentView.BackEvent += (s, e) =>
                {
                    // Leaving needs no question when nothing differs; otherwise the page is left
                    // only if the user answers yes.
                    if (!HaveSettingsChanged() || DialogPresenter.ShowQuestion("Выйти без сохранения настроек?", "Вопрос"))
                        MoveNext(Command.Back);
                };
            _currentView.CheckConnectionEvent += (s, e) => OnCheckConnection();
            _currentView.ExpandExtraSettingsEvent += (s, e) =>
                {
                    // Each press flips the block between shown and hidden.
                    _extraSettingsShown = !_extraSettingsShown;
                    if (_extraSettingsShown)
                        _currentView.ShowExtraSettings();
                    else
                        _currentView.HideExtraSettings();
                };
            // Text editing goes to the dialog presenter, which receives the event's text, title
            // and result action.
            _currentView.TextEditEvent += (s, e) => DialogPresenter.ShowTextEdit(e.EditText, e.Title, false, e.ResultAction);
        }

        private void OnSave()
        {
            DocumentRetentionIntervals retention;
            // Nothing is written unless every field passes, and the retention value comes out of
            // validation so the view is not read for it a second time.
            if (!ValidateView(out retention))
                return;

            try
            {
                var repository = Container.ResolveSettingsRepository();
                // Addresses and folder paths are stored trimmed. Numbers go through ToInvariant,
                // so a decimal 12.5 is written as "12.5" in any locale, and booleans go through
                // the invariant ToString.
                repository.SetSetting(SettingName.DeviceServiceIpAddress, _currentView.DeviceServiceIpAddress.Trim());
                repository.SetSetting(SettingName.ControlPort, ToInvariant(_currentView.ControlPort));
                repository.SetSetting(SettingName.ConnectionOpenTimeout, ToInvariant(_currentView.ConnectionOpenTimeout));
                repository.SetSetting(SettingName.ConnectionCloseTimeout, ToInvariant(_currentView.ConnectionCloseTimeout));
                repository.SetSetting(SettingName.TransmitTimeout, ToInvariant(_currentView.TransmitTimeout));
                repository.SetSetting(SettingName.DeviceId, _currentView.DeviceId);
                repository.SetSetting(SettingName.SettingsPassword, _currentView.SettingsPassword);
                repository.SetSetting(SettingName.UsePasswordForDbList, _currentView.UsePasswordForDbList.ToString(CultureInfo.InvariantCulture));
                repository.SetSetting(SettingName.PasswordForExit, _currentView.UsePasswordForExit.ToString(CultureInfo.InvariantCulture));
                repository.SetSetting(SettingName.DatabaseDirectoryPath, _currentView.DatabaseDirectoryPath.Trim());
                repository.SetSetting(SettingName.TempDirectoryPath, _currentView.TempDirectoryPath.Trim());
                repository.SetSetting(SettingName.TitleFontSize, ToInvariant(_currentView.TitleFontSize));
                repository.SetSetting(SettingName.RegularFontSize, ToInvariant(_currentView.RegularFontSize));
                repository.SetSetting(SettingName.SmallFontSize, ToInvariant(_currentView.SmallFontSize));
                repository.SetSetting(SettingName.DeleteDocumentsAfterTransmit, _currentView.DeleteDocumentsAfterTransmit.ToString(CultureInfo.InvariantCulture));
                repository.SetSetting(SettingName.DocumentRetentionIntervals, retention.ToString());

                // The temporary files go to the new folder from now on.
                TempProvider.Current = new OptionsTempProvider(Settings);
            }
            catch (Exception ex)
            {
                // The error is shown and logged, and control then falls through to the Save move
                // below.
                DialogPresenter.ShowErrorMessage("Ошибка сохранения настроек.");
                Log.Error("Ошибка сохранения настроек.", ex);
            }

            // Runs both after a successful save and after a caught failure.
            MoveNext(Command.Save);
        }

        private bool ValidateView(out DocumentRetentionIntervals retention)
        {
            // Assigned first because an out parameter needs a value on every return path,
            // including the early refusals.
            retention = DocumentRetentionIntervals.Never;

            IPAddress address;
            // Checks run in order and the first failing one shows its message, so a blank address
            // stops here even if the port is also wrong.
            if (string.IsNullOrEmpty(_currentView.DeviceServiceIpAddress) || !IPAddress.TryParse(_currentView.DeviceServiceIpAddress.Trim(), out address))
                return Refuse("IP-адрес сервиса должен быть вида 192.168.0.1.");
            // Null means no port value is given, and 1 to 65535 is the range of TCP ports.
            if (_currentView.ControlPort == null || _currentView.ControlPort < 1 || _currentView.ControlPort > 65535)
                return Refuse("Порт сервиса должен быть целым числом от 1 до 65535.");
            if (_currentView.ConnectionOpenTimeout == null || _currentView.ConnectionOpenTimeout <= 0 ||
                _currentView.ConnectionCloseTimeout == null || _currentView.ConnectionCloseTimeout <= 0 ||
                _currentView.TransmitTimeout == null || _currentView.TransmitTimeout <= 0)
                return Refuse("Таймауты соединения и передачи данных должны быть целыми положительными числами (секунд).");
            // A path of only spaces counts as missing, which matches the trimmed value that OnSave
            // stores.
            if (string.IsNullOrEmpty(_currentView.DatabaseDirectoryPath) || _currentView.DatabaseDirectoryPath.Trim().Length == 0)
                return Refuse("Не указана папка баз данных.");
            if (string.IsNullOrEmpty(_currentView.TempDirectoryPath) || _currentView.TempDirectoryPath.Trim().Length == 0)
                return Refuse("Не указана папка временных файлов.");
            if (_currentView.TitleFontSize == null || _currentView.TitleFontSize <= 0 ||
                _currentView.RegularFontSize == null || _currentView.RegularFontSize <= 0 ||
                _currentView.SmallFontSize == null || _currentView.SmallFontSize <= 0)
                return Refuse("Размеры шрифтов должны быть положительными числами.");
            try
            {
                // An InvalidOperationException from the getter is treated as no retention option
                // being chosen.
                retention = _currentView.DocumentRetentionIntervals;
            }
            catch (InvalidOperationException)
            {
                return Refuse("Не выбран срок хранения документов.");
            }
            return true;
        }

        /// <summary>
        /// Returns false so that a check can refuse and exit in one statement.
        /// </summary>
        private bool Refuse(string message)
        {
            DialogPresenter.ShowInfoMessage(message, "Ошибка");
            return false;
        }

        private bool HaveSettingsChanged()
        {
            var settings = Settings;
            DocumentRetentionIntervals? retention;
            // A missing retention choice becomes null, which compares unequal to any stored
            // non-null value and so counts as a change.
            try
            {
                retention = _currentView.DocumentRetentionIntervals;
            }
            catch (InvalidOperationException)
            {
                retention = null;
            }
            // The comparison uses the raw view values, so an address that differs only by
            // surrounding spaces counts as changed even though Save would trim it.
            return _currentView.DeviceServiceIpAddress != settings.DeviceServiceIpAddress
                   || _currentView.ControlPort != settings.ControlPort
                   || _currentView.ConnectionOpenTimeout != settings.ConnectionOpenTimeout
                   || _currentView.ConnectionCloseTimeout != settings.ConnectionCloseTimeout
                   || _currentView.TransmitTimeout != settings.TransmitTimeout
                   || _currentView.DeviceId != settings.DeviceId
                   || _currentView.SettingsPassword != settings.SettingsPassword
                   || _currentView.UsePasswordForDbList != settings.UsePasswordForDbList
                   || _currentView.UsePasswordForExit != settings.PasswordForExit
                   || _currentView.DatabaseDirectoryPath != settings.DatabaseDirectoryPath
                   || _currentView.TempDirectoryPath != settings.TempDirectoryPath
                   || _currentView.TitleFontSize != (decimal)settings.TitleFontSize
                   || _currentView.RegularFontSize != (decimal)settings.RegularFontSize
                   || _currentView.SmallFontSize != (decimal)settings.SmallFontSize
                   || _currentView.DeleteDocumentsAfterTransmit != settings.DeleteDocumentsAfterTransmit
                   || retention != settings.DocumentRetentionIntervals;
        }

        /// <summary>Tries to connect to the device service at the address and port on the page.</summary>
        private void OnCheckConnection()
        {
            IPAddress address;
            // Only the address and port are needed, so the timeouts and other fields are not
            // validated for a check.
            var port = _currentView.ControlPort;
            if (string.IsNullOrEmpty(_currentView.DeviceServiceIpAddress) || !IPAddress.TryParse(_currentView.DeviceServiceIpAddress.Trim(), out address)
                || port == null || port < 1 || port > 65535)
            {
                Refuse("Укажите IP-адрес и порт сервиса.");
                return;
            }

            // The timeout falls back from the page value to the stored one and then to 30 seconds;
            // for example, an empty page field with 10 stored gives 10 s.
            var timeout = TimeSpan.FromSeconds(_currentView.ConnectionOpenTimeout ?? Settings.ConnectionOpenTimeout ?? 30);
            try
            {
                // The wait cursor and the client are both disposed on leaving the block, whether
                // the connection succeeded or threw.
                using (new WaitCursor())
                using (var client = new TcpClient(address.AddressFamily))
                {
                    var connect = client.BeginConnect(address, port.Value, null, null);
                    // WaitOne caps the wait at the chosen timeout; on expiry the TimeoutException
                    // goes to the catch below after the using blocks close the client.
                    if (!connect.AsyncWaitHandle.WaitOne(timeout))
                        throw new TimeoutException(string.Format("Сервис не ответил за {0} с.", timeout.TotalSeconds));
                    // EndConnect rethrows a connection failure such as a refused port, so reaching
                    // the message below means the connection opened.
                    client.EndConnect(connect);
                }
                DialogPresenter.ShowInfoMessage(string.Format("Связь с сервисом {0}:{1} есть.", address, port), "Проверка связи");
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка проверки связи с сервисом.", ex);
                // The address and port are shown as entered, together with the exception.
                DialogPresenter.ShowErrorMessage(string.Format("Нет связи с сервисом {0}:{1}.", address, port), ex);
            }
        }

        /// <summary>
        /// Formats numbers with the invariant culture, and null passes through as null.
        /// </summary>
        private static string ToInvariant(IFormattable value)
        {
            return value == null ? null : value.ToString(null, CultureInfo.InvariantCulture);
        }
        #endregion
    }
}

/*
 * Hosts the application window: it shows one presenter's view at a time inside PagesPanel and
 * swaps presenters whenever the view state machine reports a new current state. A one-second timer
 * drives the status bar clock, whose separator blinks, and the battery level. A global keyboard
 * hook turns barcode trigger keys into scan requests for presenters that can scan, and key presses
 * are forwarded to the current presenter. Closing the form stops the timer and releases the hook.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using KeyHook;
using log4net;
using ObmeMex.Ambient;
using ObmeMex.Domain;
using ObmeMex.Helpers;
using ObmeMex.Initialization;
using ObmeMex.Presenters;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using System.Linq;

namespace ObmeMex.Views.Resolution240x320
{
    public class MainForm : Form, IMainForm
    {
        #region Поля

        /// <summary>
        /// Журнал событий.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof(MainForm));

        /// <summary>
        /// Конечный автомат экранных представлений.
        /// </summary>
        private readonly IViewStateMachine _viewStateMachine;

        /// <summary>
        /// Контейнер программы.
        /// </summary>
        private readonly IRunMobileContainer _container;

        /// <summary>
        /// Текущий презентер.
        /// </summary>
        private Presenter _currentPresenter;

        /// <summary>
        /// Счётчик секунд. При чётном значении разделитель минут и часов видно,
        /// при нечётном - скрыто.
        /// </summary>
        private int _cycle;

        /// <summary>
        /// Последнее установленное значение часа.
        /// </summary>
        private int _hour;

        /// <summary>
        /// Последнее установленное значение минуты.
        /// </summary>
        private int _minute;

        /// <summary>
        /// Обработчик нажатий на клавиатуру.
        /// </summary>
        private KeyboardHook _keyboardHook;
        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор главного окна.
        /// </summary>
        public MainForm()
        {
            // Must run first: the labels and timer it creates are used by UpdateTime later in this
            // constructor.
            InitializeComponent();

            _container = ContainerKernel.GetContainer<IRunMobileContainer>();
            _viewStateMachine = _container.ResolveViewStateMachine();
            // From here on every state change swaps the displayed presenter through ChangeView.
            _viewStateMachine.CurrentChanged += (sender, args) => ChangeView();
            // int.MinValue is even, so the separator starts visible; after the first tick the
            // count is odd and it hides.
            _cycle = int.MinValue;
            // Stops the clock and releases the hook so neither keeps firing into a closed form.
            Closed += (s, e) =>
                {
                    WindowTimer.Enabled = false;
                    // ReSharper disable once RedundantCheckBeforeAssignment
                    if (_keyboardHook != null)
                    {
                        _keyboardHook.HookEvent -= KeyboardHookEvent;
                        _keyboardHook.Dispose();
                        _keyboardHook = null;
                    }
                };
            // A hook failure is only logged here; OnMainFormLoad tells the user once the window
            // exists.
            try
            {
                _keyboardHook = new KeyboardHook(this);
                _keyboardHook.HookEvent += KeyboardHookEvent;
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка установки хука на клавиатуру.", ex);
                _keyboardHook = null;
            }
            UpdateTime(_cycle%2 == 0);
        }

        /// <summary>
        /// Обработчик события "Текущий элемент изменён в конечном автомате экранных представлений".
        /// </summary>
        private void ChangeView()
        {
            Presenter previousPresenter;
            IView currentView;
            using (new WaitCursor())
            {
                // The outgoing presenter is hidden, deactivated with the incoming state's
                // ViewState, and detached from the scanner if it had been attached.
                if (_currentPresenter != null)
                {
                    _currentPresenter.View.Hide();
                    _currentPresenter.Deactivate(_viewStateMachine.Current.ViewState);
                    if (_currentPresenter.UsesScanner())
                    {
                        ScannerHelper.Deactivate(_currentPresenter.DialogPresenter);
                        ScannerHelper.RemoveHandler(_currentPresenter.OnScanEvent);
                    }
                    Refresh();
                }
                // A state without a view ends the switch here: the old view stays hidden and
                // nothing new is shown.
                if (_viewStateMachine.Current.View != null)
                {
                    previousPresenter = _currentPresenter;
                    _currentPresenter = _viewStateMachine.Current;
                    currentView = _currentPresenter.View;
                    Refresh();
                    // A view is added to PagesPanel and sized to it only on first display; later
                    // switches reuse the same control.
                    if (!PagesPanel.Controls.Contains((Control) currentView))
                    {
                        currentView.SetSize(PagesPanel.Width, PagesPanel.Height);
                        PagesPanel.Controls.Add((Control) currentView);
                    }
                    PageTitleLabel.Text = _currentPresenter.PageTitle;
                    GC.Collect();
                }
                else
                {
                    return;
                }
            }
            // Font sizes are reread on every switch, so changed settings apply from the next page
            // shown.
            var settings = _container.ResolveSettingsFactory().Create();
            _currentPresenter.View.SetFontSize(settings.TitleFontSize, settings.RegularFontSize,
                                               settings.SmallFontSize);
            _currentPresenter.View.Show();
            // Activate receives the previous presenter's state; on the very first display there is
            // none, so the presenter's own state is passed.
            _currentPresenter.Activate(previousPresenter == null
                                           ? _currentPresenter.ViewState
                                           : previousPresenter.ViewState);
            _currentPresenter.View.Refresh();
            // Mirrors the detach step above, so only presenters that use the scanner receive scan
            // events.
            if (_currentPresenter.UsesScanner())
            {
                ScannerHelper.Activate(_currentPresenter.DialogPresenter);
                ScannerHelper.AddHandler(_currentPresenter.OnScanEvent);
            }
            _currentPresenter.SetFocus();
            Refresh();
        }

        /// <summary>
        /// Unsubscribing the tick handler stops the timer from calling back into a disposed form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                WindowTimer.Tick -= OnTimerTick;
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent

        /// <summary>
        /// Lays out a 640x480 form with a 20-pixel status bar above the page panel; the timer is
        /// enabled with a 1000 ms interval and Load is wired to OnMainFormLoad.
        /// </summary>
        private void InitializeComponent()
        {
            this.PagesPanel = new System.Windows.Forms.Panel();
            this.TopPanel = new System.Windows.Forms.Panel();
            this.TimeSeparatorLabel = new System.Windows.Forms.Label();
            this.BattLifeLabel = new System.Windows.Forms.Label();
            this.HourLabel = new System.Windows.Forms.Label();
            this.MinuteLabel = new System.Windows.Forms.Label();
            this.PageTitleLabel = new System.Windows.Forms.Label();
            this.SeparatorLabel = new System.Windows.Forms.Label();
            this.WindowTimer = new System.Windows.Forms.Timer();
            this.TopPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // PagesPanel
            // 
            this.PagesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PagesPanel.Location = new System.Drawing.Point(0, 20);
            this.PagesPanel.Name = "PagesPanel";
            this.PagesPanel.Size = new System.Drawing.Size(640, 300);
            // 
            // TopPanel
            // 
            this.TopPanel.BackColor = System.Drawing.Color.Gainsboro;
            this.TopPanel.Controls.Add(this.TimeSeparatorLabel);
            this.TopPanel.Controls.Add(this.BattLifeLabel);
            this.TopPanel.Controls.Add(this.HourLabel);
            this.TopPanel.Controls.Add(this.MinuteLabel);
            this.TopPanel.Controls.Add(this.PageTitleLabel);
            this.TopPanel.Controls.Add(this.SeparatorLabel);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(640, 20);
            // 
            // TimeSeparatorLabel
            // 
            this.TimeSeparatorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TimeSeparatorLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.TimeSeparatorLabel.ForeColor = System.Drawing.Color.Blue;
            this.TimeSeparatorLabel.Location = new System.Drawing.Point(591, 1);
            this.TimeSeparatorLabel.Name = "TimeSeparatorLabel";
            this.TimeSeparatorLabel.Size = new System.Drawing.Size(4, 14);
            this.TimeSeparatorLabel.Text = ":";
            this.TimeSeparatorLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BattLifeLabel
            // 
            this.BattLifeLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Right)));
            this.BattLifeLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.BattLifeLabel.ForeColor = System.Drawing.Color.Blue;
            this.BattLifeLabel.Location = new System.Drawing.Point(607, 1);
            this.BattLifeLabel.Name = "BattLifeLabel";
            this.BattLifeLabel.Size = new System.Drawing.Size(34, 14);
            this.BattLifeLabel.Text = "100%";
            this.BattLifeLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // HourLabel
            // 
            this.HourLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Right)));
            this.HourLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.HourLabel.ForeColor = System.Drawing.Color.Blue;
            this.HourLabel.Location = new System.Drawing.Point(577, 1);
            this.HourLabel.Name = "HourLabel";
            this.HourLabel.Size = new System.Drawing.Size(16, 14);
            this.HourLabel.Text = "00";
            // 
            // MinuteLabel
            // 
            this.MinuteLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Right)));
            this.MinuteLabel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
            this.MinuteLabel.ForeColor = System.Drawing.Color.Blue;
            this.MinuteLabel.Location = new System.Drawing.Point(593, 1);
            this.MinuteLabel.Name = "MinuteLabel";
            this.MinuteLabel.Size = new System.Drawing.Size(16, 14);
            this.MinuteLabel.Text = "00";
            this.MinuteLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PageTitleLabel
            // 
            this.PageTitleLabel.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.PageTitleLabel.Location = new System.Drawing.Point(0, 1);
            this.PageTitleLabel.Name = "PageTitleLabel";
            this.PageTitleLabel.Size = new System.Drawing.Size(177, 16);
            this.PageTitleLabel.Text = "ЗАГОЛОВОК СТРАНИЦЫ";
            // 
            // SeparatorLabel
            // 
            this.SeparatorLabel.ForeColor = System.Drawing.Color.Red;
            this.SeparatorLabel.Location = new System.Drawing.Point(0, 6);
            this.SeparatorLabel.Name = "SeparatorLabel";
            this.SeparatorLabel.Size = new System.Drawing.Size(640, 20);
            this.SeparatorLabel.Text = "___________________________________________________________________________________";
            // 
            // WindowTimer
            // 
            this.WindowTimer.Enabled = true;
            this.WindowTimer.Interval = 1000;
            this.WindowTimer.Tick += new System.EventHandler(this.OnTimerTick);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.PagesPanel);
            this.Controls.Add(this.TopPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.OnMainFormLoad);
            this.TopPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private Panel PagesPanel;
        private Panel TopPanel;
        private Label BattLifeLabel;
        private Label PageTitleLabel;
        private Timer WindowTimer;
        private Label HourLabel;
        private Label SeparatorLabel;
        private Label MinuteLabel;
        private Label TimeSeparatorLabel;
        #endregion
        #region Методы

        /// <summary>
        /// Only key-down messages are considered, so one press of a barcode key gives one scan
        /// request, and only while the current presenter reports it can scan.
        /// </summary>
        private void KeyboardHookEvent(object sender, KeyboardHook.HookEventArgs args)
        {
            var wParam = (WindowsMessages.WM_MESG) ((int) args.wParam);
            if (_currentPresenter != null && _currentPresenter.CanScan() &&
                ((wParam == WindowsMessages.WM_MESG.WM_KEYDOWN) || (wParam == WindowsMessages.WM_MESG.WM_SYSKEYDOWN)))
            {
                var keys = ScannerHelper.GetBarcodeKeys();
                if (keys.Any(x => args.hookstruct.vkCode == x))
                    ScannerHelper.ScanRequest(_currentPresenter.DialogPresenter);
            }
        }

        /// <summary>
        /// The base call runs first so any handler can mark the key handled; only unhandled keys
        /// reach the presenter.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (_currentPresenter != null && !e.Handled)
            {
                _currentPresenter.OnKeyPress(e);
            }
        }

        /// <summary>
        /// Обработчик события "Загружено главное окно программы".
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Параметры.</param>
        private void OnMainFormLoad(object sender, EventArgs e)
        {
            // Shows the initial page and the clock once the window is loaded, then reports a
            // missing keyboard hook.
            TopPanel.Height = 20;
            FormParams.Adjust(this);
            ChangeView();
            UpdateTime(_cycle%2 == 0);
            if (_keyboardHook == null)
            {
                // ReSharper disable once PossibleNullReferenceException
                _container.ResolveDialogPresenter(null).ShowErrorMessage(
                    "Не удалось захватить управление клавиатурой. Драйверы сканера не смогут фиксировать нажатие клавиш и, как следствие, работать.");
            }
        }

        /// <summary>
        /// Обработчик события "Пришло время обновить информацию в полосе состояния".
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Параметры.</param>
        private void OnTimerTick(object sender, EventArgs e)
        {
            // Wraps before incrementing to avoid overflow. int.MaxValue is odd and the wrapped
            // count MinValue+1 is odd too, so the separator stays hidden for two ticks at the
            // wrap.
            if (_cycle == int.MaxValue)
            {
                _cycle = int.MinValue;
            }
            _cycle++;
            UpdateTime(_cycle%2 == 0);
            // Battery refresh runs when the count is a multiple of 60. Starting from int.MinValue,
            // whose remainder by 60 is -8, the first refresh comes on the 8th tick, and the label
            // shows "100%" until then.
            if (_cycle%60 == 0)
            {
                UpdateBatteryLife();
            }
        }

        /// <summary>
        /// Explicit interface method that closes the form, which also triggers the Closed cleanup
        /// wired in the constructor.
        /// </summary>
        void IMainForm.Close()
        {
            Close();
        }

        /// <summary>
        /// Readings above 100 are clamped. Above 60 shows green, 21 to 60 blue, 20 or less red; for
        /// example 45 shows "45%" in blue.
        /// </summary>
        private void UpdateBatteryLife()
        {
            var value = Math.Min(DeviceInfo.GetBatteryLife(), 100);
            BattLifeLabel.Text = value + "%";
            if (value > 60)
            {
                BattLifeLabel.ForeColor = Color.Green;
            }
            else
            {
                BattLifeLabel.ForeColor = value > 20 ? Color.Blue : Color.Red;
            }
        }

        /// <summary>
        /// Only a changed hour or minute rewrites its label, formatted to two digits (7 becomes
        /// "07"). Both fields start at 0, so at hour 0 the label keeps its initial "00", which is
        /// already correct.
        /// </summary>
        private void UpdateTime(bool even)
        {
            DateTime time = TimeProvider.Current.Now;
            TimeSeparatorLabel.Visible = even;
            if (_hour != time.Hour)
            {
                _hour = time.Hour;
                HourLabel.Text = string.Format("{0:00}", time.Hour);
            }
            if (_minute != time.Minute)
            {
                _minute = time.Minute;
                MinuteLabel.Text = string.Format("{0:00}", time.Minute);
            }
        }
        #endregion
    }
}

/*
 * Shows one presenter's view at a time inside the page panel and swaps it whenever the view state
 * machine raises CurrentChanged. The outgoing presenter is hidden, deactivated and loses the
 * scanner, and the incoming one is attached, activated and given the scanner. A one-second timer
 * drives the header clock, whose separator blinks on even cycles, and refreshes the battery charge
 * every 60 cycles. A keyboard hook is set up in the constructor and released on close. It turns
 * barcode key presses into scan requests, and if it can't be installed the load handler shows an
 * error.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using KeyHook;
using log4net;
using ObmeMex.Ambient;
using ObmeMex.Domain;
using ObmeMex.Domain.Settings;
using ObmeMex.Helpers;
using ObmeMex.Initialization;
using ObmeMex.Presenters;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;

namespace ObmeMex.Views.Resolution480x640
{
    public class MainForm : Form, IMainForm
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(MainForm));

        private readonly IViewStateMachine _viewStateMachine;
        private readonly IRunMobileContainer _container;
        /// <summary>
        /// The presenter whose view is on screen. It is null until the first successful ChangeView,
        /// and key, scan and timer handlers check it before use.
        /// </summary>
        private Presenter _currentPresenter;
        private int _cycle;
        /// <summary>
        /// Last hour and minute written to the labels, so the labels are only rewritten when the
        /// value changes. Both start at 0, which matches the designer text "00".
        /// </summary>
        private int _hour;
        private int _minute;
        private KeyboardHook _keyboardHook;

        private IContainer components;
        private Panel PagesPanel;
        private Panel TopPanel;
        private Label BattLifeLabel;
        private Label PageTitleLabel;
        private Timer WindowTimer;
        private Label HourLabel;
        private Label SeparatorLabel;
        private Label MinuteLabel;
        private Label TimeSeparatorLabel;

        public MainForm()
        {
            InitializeComponent();
            _container = ContainerKernel.GetContainer<IRunMobileContainer>();
            _viewStateMachine = _container.ResolveViewStateMachine();
            _viewStateMachine.CurrentChanged += (sender, args) => ChangeView();
            // Starting at int.MinValue makes the first UpdateTime call see an even cycle, so the
            // separator starts visible.
            _cycle = int.MinValue;

            // Stops the timer and detaches the hook when the form closes, so no tick or hook
            // callback reaches a closed form.
            Closed += (s, e) =>
            {
                WindowTimer.Enabled = false;

                if (_keyboardHook != null)
                {
                    _keyboardHook.HookEvent -= KeyboardHookEvent;
                    _keyboardHook.Dispose();
                    _keyboardHook = null;
                }
            };

            try
            {
                _keyboardHook = new KeyboardHook(this);
                _keyboardHook.HookEvent += KeyboardHookEvent;
            }
            catch (Exception e)
            {
                Log.Error("Ошибка установки хука на клавиатуру.", e);
                _keyboardHook = null;
            }

            UpdateTime(_cycle % 2 == 0);
        }

        private void ChangeView()
        {
            Presenter prev;
            IView view;

            using (new WaitCursor())
            {
                if (_currentPresenter != null)
                {
                    _currentPresenter.View.Hide();
                    // The outgoing presenter is passed the ViewState of the presenter that is
                    // becoming current, not its own.
                    _currentPresenter.Deactivate(_viewStateMachine.Current.ViewState);
                    
                    if (_currentPresenter.UsesScanner())
                    {
                        ScannerHelper.Deactivate(_currentPresenter.DialogPresenter);
                        ScannerHelper.RemoveHandler(_currentPresenter.OnScanEvent);
                    }

                    Refresh();
                }

                // If the new current presenter has no view, the method returns with the old
                // presenter already hidden and deactivated, and _currentPresenter still points to
                // it.
                if (!ReferenceEquals(_viewStateMachine.Current.View, null))
                {
                    prev = _currentPresenter;
                    _currentPresenter = _viewStateMachine.Current;
                    view = _currentPresenter.View;

                    Refresh();

                    // Each view is added to the panel and sized only once. Later switches reuse it
                    // through Show and Hide.
                    if (!PagesPanel.Controls.Contains((Control)view))
                    {
                        view.SetSize(PagesPanel.Width, PagesPanel.Height);
                        PagesPanel.Controls.Add((Control)view);
                    }

                    PageTitleLabel.Text = _currentPresenter.PageTitle;
                    GC.Collect();
                }
                else
                {
                    return;
                }
            }

            // Settings are created anew on every switch, so font-size changes apply to the next
            // view shown.
            SettingsObject settings = _container.ResolveSettingsFactory().Create();

            _currentPresenter.View.SetFontSize(settings.TitleFontSize, settings.RegularFontSize, settings.SmallFontSize);
            _currentPresenter.View.Show();
            // Activation receives the previous presenter's ViewState, or the presenter's own on
            // the very first switch.
            _currentPresenter.Activate(ReferenceEquals(prev, null) ? _currentPresenter.ViewState : prev.ViewState);
            _currentPresenter.View.Refresh();

            if (_currentPresenter.UsesScanner())
            {
                ScannerHelper.Activate(_currentPresenter.DialogPresenter);
                ScannerHelper.AddHandler(_currentPresenter.OnScanEvent);
            }

            _currentPresenter.SetFocus();
            Refresh();
        }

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

        private void InitializeComponent()
        {
            PagesPanel = new Panel();
            TopPanel = new Panel();
            TimeSeparatorLabel = new Label();
            BattLifeLabel = new Label();
            HourLabel = new Label();
            MinuteLabel = new Label();
            PageTitleLabel = new Label();
            SeparatorLabel = new Label();
            WindowTimer = new Timer();
            TopPanel.SuspendLayout();
            SuspendLayout();
            // 
            // PagesPanel
            // 
            PagesPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            PagesPanel.Location = new Point(1, 35);
            PagesPanel.Name = "PagesPanel";
            PagesPanel.Size = new Size(480, 600);
            // 
            // TopPanel
            // 
            TopPanel.BackColor = Color.Gainsboro;
            TopPanel.Controls.Add(BattLifeLabel);
            TopPanel.Controls.Add(HourLabel);
            TopPanel.Controls.Add(MinuteLabel);
            TopPanel.Controls.Add(PageTitleLabel);
            TopPanel.Controls.Add(SeparatorLabel);
            TopPanel.Controls.Add(TimeSeparatorLabel);
            TopPanel.Dock = DockStyle.Top;
            TopPanel.Location = new Point(0, 0);
            TopPanel.Name = "TopPanel";
            TopPanel.Size = new Size(480, 34);
            // 
            // TimeSeparatorLabel
            // 
            TimeSeparatorLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            TimeSeparatorLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            TimeSeparatorLabel.ForeColor = Color.Blue;
            TimeSeparatorLabel.Location = new Point(387, 0);
            TimeSeparatorLabel.Name = "TimeSeparatorLabel";
            TimeSeparatorLabel.Size = new Size(30, 31);
            TimeSeparatorLabel.Text = ":";
            TimeSeparatorLabel.TextAlign = ContentAlignment.TopCenter;
            // 
            // BattLifeLabel
            // 
            BattLifeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            BattLifeLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            BattLifeLabel.ForeColor = Color.Blue;
            BattLifeLabel.Location = new Point(425, 1);
            BattLifeLabel.Name = "BattLifeLabel";
            BattLifeLabel.Size = new Size(52, 30);
            BattLifeLabel.Text = "100%";
            BattLifeLabel.TextAlign = ContentAlignment.TopRight;
            // 
            // HourLabel
            // 
            HourLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            HourLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            HourLabel.ForeColor = Color.Blue;
            HourLabel.Location = new Point(377, 0);
            HourLabel.Name = "HourLabel";
            HourLabel.Size = new Size(22, 31);
            HourLabel.Text = "00";
            // 
            // MinuteLabel
            // 
            MinuteLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            MinuteLabel.Font = new Font("Tahoma", 11F, FontStyle.Regular);
            MinuteLabel.ForeColor = Color.Blue;
            MinuteLabel.Location = new Point(405, 1);
            MinuteLabel.Name = "MinuteLabel";
            MinuteLabel.Size = new Size(23, 30);
            MinuteLabel.Text = "00";
            MinuteLabel.TextAlign = ContentAlignment.TopRight;
            // 
            // PageTitleLabel
            // 
            PageTitleLabel.Font = new Font("Tahoma", 12F, FontStyle.Bold);
            PageTitleLabel.Location = new Point(0, 1);
            PageTitleLabel.Name = "PageTitleLabel";
            PageTitleLabel.Size = new Size(381, 33);
            PageTitleLabel.Text = "ЗАГОЛОВОК СТРАНИЦЫ ОЧЕНЬ БОЛЬШОЙ";
            // 
            // SeparatorLabel
            // 
            SeparatorLabel.ForeColor = Color.Red;
            SeparatorLabel.Location = new Point(0, 20);
            SeparatorLabel.Name = "SeparatorLabel";
            SeparatorLabel.Size = new Size(480, 31);
            SeparatorLabel.Text = "___________________________________________________________________________________";
            // 
            // WindowTimer
            // 
            WindowTimer.Enabled = true;
            WindowTimer.Interval = 1000;
            WindowTimer.Tick += OnTimerTick;
            // 
            // MainForm
            // 
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoScroll = true;
            ClientSize = new Size(480, 640);
            ControlBox = false;
            Controls.Add(PagesPanel);
            Controls.Add(TopPanel);
            FormBorderStyle = FormBorderStyle.None;
            KeyPreview = true;
            MinimizeBox = false;
            Name = "MainForm";
            WindowState = FormWindowState.Maximized;
            Load += OnMainFormLoad;
            TopPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        private void KeyboardHookEvent(object sender, KeyboardHook.HookEventArgs args)
        {
            // wParam carries the message type. Only key-down and sys-key-down of a configured
            // barcode key trigger a request, so a key release does not send a second one.
            var msg = (WindowsMessages.WM_MESG)(int)args.wParam;

            if (_currentPresenter != null && _currentPresenter.CanScan() &&
                (msg == WindowsMessages.WM_MESG.WM_KEYDOWN || msg == WindowsMessages.WM_MESG.WM_SYSKEYDOWN) &&
                ScannerHelper.GetBarcodeKeys().Any(keys => args.hookstruct.vkCode == keys))
            {
                ScannerHelper.ScanRequest(_currentPresenter.DialogPresenter);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);

            // KeyPreview is set, so the form sees key presses before child controls. Only presses
            // that nothing has handled reach the presenter.
            if (_currentPresenter != null && !e.Handled)
            {
                _currentPresenter.OnKeyPress(e);
            }
        }

        private void OnMainFormLoad(object sender, EventArgs e)
        {
            TopPanel.Height = 20;
            FormParams.Adjust(this);
            // The first ChangeView shows whichever presenter the state machine already holds at
            // load time.
            ChangeView();
            UpdateTime(_cycle % 2 == 0);

            if (_keyboardHook == null)
            {
                IDialogPresenter presenter = _container.ResolveDialogPresenter(null);
                presenter.ShowErrorMessage(
                    "Не удалось захватить управление клавиатурой. Драйверы сканера не смогут фиксировать нажатие клавиш и, как следствие, работать.");
            }
        }

        private void OnTimerTick(object sender, EventArgs e)
        {
            // Resetting before the increment keeps _cycle from going past int.MaxValue.
            if (_cycle == int.MaxValue)
            {
                _cycle = int.MinValue;
            }

            _cycle++;
            UpdateTime(_cycle % 2 == 0);

            // Starting from int.MinValue, the first multiple of 60 is MinValue + 8, so the battery
            // label leaves its "100%" default after 8 ticks and then updates every 60.
            if (_cycle % 60 == 0)
            {
                UpdateBatteryLife();
            }
        }

        void IMainForm.Close()
        {
            Close();
        }

        private void UpdateBatteryLife()
        {
            // Readings above 100 are capped. Above 60 shows green, 21 to 60 blue, and 20 or less
            // red; for example 75 is green, 40 blue and 20 red.
            int batteryLife = Math.Min(DeviceInfo.GetBatteryLife(), 100);
            BattLifeLabel.Text = batteryLife + "%";

            if (batteryLife > 60)
            {
                BattLifeLabel.ForeColor = Color.Green;
            }
            else
            {
                BattLifeLabel.ForeColor = batteryLife > 20 ? Color.Blue : Color.Red;
            }
        }

        private void UpdateTime(bool even)
        {
            DateTime now = TimeProvider.Current.Now;

            TimeSeparatorLabel.Visible = even;

            if (_hour != now.Hour)
            {
                _hour = now.Hour;
                // The "00" format pads to two digits, so hour 7 shows as "07".
                HourLabel.Text = string.Format("{0:00}", now.Hour);
            }

            if (_minute != now.Minute)
            {
                _minute = now.Minute;
                MinuteLabel.Text = string.Format("{0:00}", now.Minute);
            }
        }
    }
}

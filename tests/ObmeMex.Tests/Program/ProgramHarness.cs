// Needs the program (src/ObmeMex.csproj) referenced and a display (xvfb-run). Tests that use it belong to
// [Collection("ContainerKernel")]: the program keeps its container, scanner and temp folder in statics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Threading;
using System.Windows.Forms;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Ambient;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Settings;
using ObmeMex.Helpers;
using ObmeMex.Initialization;
using ObmeMex.Presenters;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Ui.Logic.ViewStates;
using log4net.Appender;
using log4net.Config;

namespace ObmeMex.Tests.Program
{
    /// <summary>
    /// The program started as Program.Main starts it (its own SetUpContainer, AddParsers, LoadSettings and SaveSettings,
    /// the real container, view-state machine, 240x320 views and dialog forms), in a temporary folder, pointed at the
    /// device service stand-in hosted in-process on a free 127.0.0.1 port over a copy of the stand-in's sample data.
    /// Run(body) runs the program's message loop on its own thread and the body inside it; the body drives the screens
    /// as a user: Click, Type, Scan, Key, and Answer for the modal dialogs to come. A dialog left unanswered is closed
    /// and fails the run, as does an error in the program's event handlers.
    /// </summary>
    public sealed class ProgramHarness : IDisposable
    {
        private static readonly Type ProgramType = typeof(RunMobileContainer).Assembly.GetType("ObmeMex.Program", true);
        private readonly ServiceHost _service;
        private readonly Queue<KeyValuePair<string, string>> _answers = new Queue<KeyValuePair<string, string>>();
        private readonly List<string> _unanswered = new List<string>();
        private readonly List<Exception> _errors = new List<Exception>();
        private readonly MemoryAppender _log = new MemoryAppender();
        private Form _mainForm;
        private static Thread _hanging; // a run that did not finish: its thread keeps Mono's windowing from the next runs

        public ProgramHarness()
        {
            CurrentDir = Path.Combine(Path.GetTempPath(), "obmemex-program-" + Guid.NewGuid().ToString("N"));
            ServiceData = Path.Combine(CurrentDir, "service-data");
            Directory.CreateDirectory(ServiceData);
            var sample = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ProgramHarness).Assembly.CodeBase).LocalPath), "data");
            foreach (var file in Directory.GetFiles(sample, "*.csv"))
            {
                var copy = Path.Combine(ServiceData, Path.GetFileName(file));
                File.Copy(file, copy);
                File.SetLastWriteTime(copy, DateTime.Now); // the reference books' date: fresh ones
            }
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _service = DeviceService.DeviceService.Open(ServiceData, Path.Combine(CurrentDir, "service-received"), port);
            Setting(SettingName.DeviceServiceIpAddress, "127.0.0.1");
            Setting(SettingName.ControlPort, port.ToString());
            Setting(SettingName.ConnectionOpenTimeout, "5");
            Dialogs = new List<string>();
        }

        /// <summary>The program's folder (settings.xml, Db\ with the divisions' files).</summary>
        public string CurrentDir { get; private set; }

        /// <summary>The stand-in's data folder (its CSV files; see stubs/DeviceService/data/README.txt).</summary>
        public string ServiceData { get; private set; }

        /// <summary>The texts of the dialogs shown so far (header, message, the rows of a grid), in order.</summary>
        public List<string> Dialogs { get; private set; }

        /// <summary>The last dialog shown (closed by now).</summary>
        public Form LastDialog { get; private set; }

        public IRunMobileContainer Container
        {
            get { return ContainerKernel.GetContainer<IRunMobileContainer>(); }
        }

        /// <summary>The view-state machine's current presenter, and its view.</summary>
        public Presenter Presenter
        {
            get { return Container.ResolveViewStateMachine().Current; }
        }

        public ViewState Screen
        {
            get { return Presenter.ViewState; }
        }

        public Control View
        {
            get { return (Control)Presenter.View; }
        }

        /// <summary>The main form has been closed (IMainForm.Close).</summary>
        public bool Closed { get; private set; }

        /// <summary>Writes a setting into settings.xml, which the program reads at its next start.</summary>
        public void Setting(SettingName name, string value)
        {
            var file = Path.Combine(CurrentDir, "settings.xml");
            var settings = new SettingsXmlRepository();
            if (File.Exists(file))
                using (var stream = File.OpenRead(file))
                    settings.Load(stream);
            settings.SetSetting(name, value);
            using (var stream = File.Create(file))
                settings.Save(stream);
        }

        /// <summary>Starts with a scanner driver (HarnessScanner, loaded by the program from its settings), for Scan.</summary>
        public void UseScanner()
        {
            Setting(SettingName.UseScanner, "true");
            Setting(SettingName.ScannerDefinition, ScannerDefinition.Save(new ScannerDefinition("Тест", "", typeof(HarnessScanner).Assembly.Location, typeof(HarnessScanner).FullName)));
        }

        /// <summary>
        /// Starts the program, runs body once its main form is shown, closes the form if the body has not, and saves
        /// the settings as Main does after its message loop.
        /// </summary>
        public void Run(Action body)
        {
            if (_hanging != null && _hanging.IsAlive)
                throw new InvalidOperationException("An earlier run of the program still hangs.");
            _errors.Clear();
            _unanswered.Clear();
            _answers.Clear();
            Exception error = null;
            var thread = new Thread(() =>
                {
                    try
                    {
                        RunProgram(body);
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                }) { Name = "ObmeMex UI", IsBackground = true };
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(60)))
            {
                _hanging = thread;
                throw new TimeoutException("The program did not finish in 60 s; dialogs: " + string.Join(" || ", Dialogs) + Log + ThreadDump());
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            if (_unanswered.Count > 0)
                throw new InvalidOperationException("Dialogs nobody answered: " + string.Join(" || ", _unanswered) + Log);
            if (_answers.Count > 0)
                throw new InvalidOperationException("Answers no dialog took: " + string.Join(", ", _answers.Select(a => a.Key)) + Log);
        }

        /// <summary>The errors the program has logged (log4net), with their exceptions.</summary>
        public string Log
        {
            get
            {
                return string.Concat(_log.GetEvents().Where(e => e.Level >= log4net.Core.Level.Error)
                                         .Select(e => Environment.NewLine + e.RenderedMessage + " " + e.ExceptionObject));
            }
        }

        private void RunProgram(Action body)
        {
            // Mono's WindowsFormsSynchronizationContext posts to one control made on the first thread that made a
            // control in the process (another test's, or an earlier run's): the program's own UI thread stands in.
            WindowsFormsSynchronizationContext.AutoInstall = false;
            var parking = new Control();
            parking.CreateControl();
            SynchronizationContext.SetSynchronizationContext(new UiContext(parking));
            var previousTemp = TempProvider.Current;
            log4net.LogManager.ResetConfiguration();
            _log.Clear();
            BasicConfigurator.Configure(_log);
            Closed = false;
            ProgramType.GetField("_settingsPath", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Path.Combine(CurrentDir, "settings.xml"));
            if (!(bool)Call("SetUpContainer", CurrentDir, ProgramType.Assembly.GetName().Version, new RestrictLicenseManager()))
                throw new InvalidOperationException("SetUpContainer failed." + Log);
            Call("AddParsers");
            if (!(bool)Call("LoadSettings"))
                throw new InvalidOperationException("LoadSettings failed." + Log);
            TempProvider.Current = new OptionsTempProvider(Container.ResolveSettingsFactory().Create());
            ThreadExceptionEventHandler onError = (s, e) => _errors.Add(e.Exception);
            Application.ThreadException += onError;
            var answering = new System.Windows.Forms.Timer { Interval = 20 };
            answering.Tick += (s, e) => AnswerDialog();
            try
            {
                _mainForm = (Form)Container.ResolveMainForm();
                _mainForm.Closed += (s, e) => Closed = true;
                _mainForm.Shown += (s, e) => _mainForm.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            body();
                        }
                        catch (Exception ex)
                        {
                            _errors.Add(ex);
                        }
                        if (!Closed)
                            _mainForm.Close();
                    }));
                answering.Start();
                Application.Run(_mainForm);
                _mainForm.Dispose();
                if (!(bool)Call("SaveSettings"))
                    throw new InvalidOperationException("SaveSettings failed." + Log);
            }
            finally
            {
                answering.Dispose();
                parking.Dispose();
                Application.ThreadException -= onError;
                Scanner.Current.Dispose();
                Scanner.Reset();
                TempProvider.Current = previousTemp;
            }
            if (_errors.Count > 0)
                ExceptionDispatchInfo.Capture(_errors[0]).Throw();
        }

        [DllImport("libc")] private static extern int dup(int fd);
        [DllImport("libc")] private static extern int dup2(int fd, int fd2);
        [DllImport("libc")] private static extern int getpid();
        [DllImport("libc")] private static extern int kill(int pid, int signal);

        // Where the threads that touch the windows stand: Mono writes every thread's stack to the standard output at
        // SIGQUIT, which the test host does not show; it is written to a file for the time.
        private static string ThreadDump()
        {
            var file = Path.Combine(Path.GetTempPath(), "obmemex-threads-" + Guid.NewGuid().ToString("N"));
            using (var dump = File.Create(file))
            {
                var output = dup(1);
                dup2((int)dump.SafeFileHandle.DangerousGetHandle(), 1);
                kill(getpid(), 3);
                Thread.Sleep(2000);
                dup2(output, 1);
            }
            var threads = File.ReadAllText(file).Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries);
            File.Delete(file);
            return string.Concat(threads.Where(t => t.Contains("System.Windows.Forms") || t.Contains("ObmeMex")).Select(t => Environment.NewLine + t));
        }

        private static object Call(string method, params object[] args)
        {
            return ProgramType.GetMethod(method, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
        }

        /// <summary>The answer to the next dialog: type text into its input box, or choose it in its list (if given), then press button.</summary>
        public void Answer(string button, string text = null)
        {
            _answers.Enqueue(new KeyValuePair<string, string>(button, text));
        }

        // The timer's tick, inside whichever message loop runs (a dialog's ShowDialog runs its own): answers the top
        // open dialog. The exchange dialog closes itself when its work ends.
        private void AnswerDialog()
        {
            try
            {
                var dialog = Application.OpenForms.Cast<Form>()
                    .LastOrDefault(f => f != _mainForm && f.Modal && f.Visible && !f.IsDisposed && !(f is IDialogReceiveView));
                if (dialog == null)
                    return;
                var text = string.Join(" | ", Controls(dialog).Where(c => (c is Label || c is TextBoxBase) && !(c.Parent is DataGrid) && c.Visible && !string.IsNullOrEmpty(c.Text) && c.Text != "...").Select(c => c.Text)
                                                  .Concat(Controls(dialog).OfType<DataGrid>().SelectMany(Cells)));
                Dialogs.Add(text);
                LastDialog = dialog;
                if (_answers.Count == 0)
                {
                    _unanswered.Add(text);
                    dialog.Close();
                    return;
                }
                var answer = _answers.Dequeue();
                try
                {
                    var list = Controls(dialog).FirstOrDefault(c => c is ListBox || c is TreeView);
                    if (answer.Value != null && list != null)
                        Choose(list, answer.Value);
                    else if (answer.Value != null)
                        Controls(dialog).OfType<TextBox>().First(t => !t.ReadOnly && t.Enabled && t.Visible).Text = answer.Value;
                    Click(dialog, answer.Key);
                }
                catch (Exception ex)
                {
                    _errors.Add(new InvalidOperationException("Can't answer '" + answer.Key + "' to the dialog: " + text, ex));
                    dialog.Close();
                }
            }
            catch (Exception ex)
            {
                _errors.Add(ex);
            }
        }

        /// <summary>The current view's control of that name (or caption).</summary>
        public T Find<T>(string nameOrText) where T : Control
        {
            return (T)Find(View, nameOrText);
        }

        /// <summary>Presses the current view's button of that name or caption.</summary>
        public void Click(string nameOrText)
        {
            Click(View, nameOrText);
        }

        /// <summary>Taps the item of that text in the current view's list (ListView, ListBox, ComboBox or TreeView).</summary>
        public void Choose(string list, string item)
        {
            Choose(Find<Control>(list), item);
        }

        private static void Choose(Control control, string item)
        {
            var listView = control as ListView;
            var treeView = control as TreeView;
            if (listView != null)
            {
                var found = listView.Items.Cast<ListViewItem>().Single(i => i.Text == item);
                foreach (ListViewItem other in listView.Items)
                    other.Selected = other == found;
                listView.FocusedItem = found;
            }
            else if (treeView != null)
                treeView.SelectedNode = Nodes(treeView.Nodes).Single(n => n.Text == item);
            else
                ((ListControl)control).SelectedIndex = control is ComboBox ? ((ComboBox)control).FindStringExact(item) : ((ListBox)control).FindStringExact(item);
        }

        // The texts a grid shows: the cells of its visible rows, by the columns of its table style.
        private static IEnumerable<string> Cells(DataGrid grid)
        {
            var columns = grid.TableStyles.Count == 0 ? 0 : grid.TableStyles[0].GridColumnStyles.Count;
            return Enumerable.Range(0, grid.VisibleRowCount).SelectMany(r => Enumerable.Range(0, columns).Select(c => Convert.ToString(grid[r, c])));
        }

        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        /// <summary>Types text into the focused text box of the current view (or its first open one) and presses Enter.</summary>
        public void Type(string text)
        {
            var boxes = Controls(View).OfType<TextBox>().Where(t => t.Visible && t.Enabled && !t.ReadOnly).ToList();
            var box = boxes.FirstOrDefault(t => t.Focused) ?? boxes.OrderBy(t => t.TabIndex).FirstOrDefault();
            if (box == null)
                throw new InvalidOperationException(View.Name + " has no text box to type into.");
            box.Text = text;
            var enter = new KeyEventArgs(Keys.Enter);
            Raise(box, "OnKeyDown", enter);
            if (!enter.SuppressKeyPress)
                Raise(box, "OnKeyPress", new KeyPressEventArgs('\r'));
            Raise(box, "OnKeyUp", new KeyEventArgs(Keys.Enter));
        }

        /// <summary>A key pressed on the main form (its KeyPreview hands it to the current presenter).</summary>
        public void Key(char key)
        {
            Raise(_mainForm, "OnKeyPress", new KeyPressEventArgs(key));
        }

        /// <summary>A barcode read by the scanner driver (needs UseScanner before Run, and Start pressed).</summary>
        public void Scan(string barcode)
        {
            ((HarnessScanner)Scanner.Current).Read(barcode);
        }

        private static Control Find(Control root, string nameOrText)
        {
            var all = Controls(root).ToList();
            var found = all.FirstOrDefault(c => c.Name == nameOrText) ?? all.FirstOrDefault(c => Caption(c) == nameOrText)
                        ?? all.FirstOrDefault(c => Caption(c) != null && Caption(c).Contains(nameOrText));
            if (found == null)
                throw new InvalidOperationException(string.Format("{0} has no control '{1}'.", root.Name, nameOrText));
            return found;
        }

        private static void Click(Control root, string nameOrText)
        {
            var control = Find(root, nameOrText);
            if (!control.Visible || !control.Enabled)
                throw new InvalidOperationException(string.Format("'{0}' of {1} can't be pressed: hidden or disabled.", nameOrText, root.Name));
            var button = control as Button;
            if (button != null)
                button.PerformClick();
            else
                Raise(control, "OnClick", EventArgs.Empty);
        }

        private static string Caption(Control control)
        {
            var image = control as ButtonImg;
            return image != null ? image.ButtonTextTop : control.Text;
        }

        private static IEnumerable<Control> Controls(Control root)
        {
            foreach (Control child in root.Controls)
            {
                yield return child;
                foreach (var grandChild in Controls(child))
                    yield return grandChild;
            }
        }

        private static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                           .Invoke(control, new object[] { e });
        }

        public void Dispose()
        {
            _service.Close();
            try
            {
                Directory.Delete(CurrentDir, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>Posts to the program's UI thread, as WindowsFormsSynchronizationContext does in a one-window process.</summary>
    internal sealed class UiContext : SynchronizationContext
    {
        private readonly Control _control;

        public UiContext(Control control)
        {
            _control = control;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _control.BeginInvoke(d, new[] { state });
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            _control.Invoke(d, new[] { state });
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }

    /// <summary>A scanner driver as a ScanDriver*.dll holds one; the harness reads barcodes through it.</summary>
    public class HarnessScanner : Scanner
    {
        public override int[] BarcodeKeys
        {
            get { return new int[0]; }
        }

        public override bool IsBusy
        {
            get { return false; }
        }

        public override void Activate()
        {
        }

        public override void Deactivate()
        {
        }

        public override void ScanRequest()
        {
        }

        public void Read(string barcode)
        {
            OnScan(barcode);
        }
    }
}

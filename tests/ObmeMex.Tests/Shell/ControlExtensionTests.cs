using System;
using System.Threading;
using System.Windows.Forms;
using ObmeMex.Extensions;
using Xunit;

namespace ObmeMex.Tests.Shell
{
    [Collection("ContainerKernel")] // makes windows, as the program tests do
    public class ControlExtensionTests
    {
        // The exchange dialog's progress bar is hidden until the first progress, which the exchange reports from its
        // own thread: the change is made on the dialog's thread.
        [Fact]
        public void AHiddenControlIsChangedOnItsFormsThreadFromAnother()
        {
            // These are written on other threads and compared only after Join, which makes the
            // writes visible to the asserts.
            Thread formThread = null, changedOn = null;
            // A background thread cannot keep the test process alive if the form's message loop
            // hangs.
            var ui = new Thread(() =>
                {
                    using (var form = new Form())
                    {
                        var progress = new ProgressBar { Visible = false };
                        form.Controls.Add(progress);
                        // The change is requested only after Shown, when the form's message loop
                        // runs, so the worker's call has a thread to be carried to.
                        form.Shown += (s, e) => new Thread(() =>
                            {
                                progress.InvokeIfRequired(() => changedOn = Thread.CurrentThread);
                                // The close is posted to the form's thread; ending Application.Run
                                // lets the ui thread finish and Join return.
                                form.BeginInvoke(new Action(form.Close));
                            }).Start();
                        formThread = Thread.CurrentThread;
                        Application.Run(form);
                    }
                }) { IsBackground = true };
            ui.Start();

            // The 30 s bound turns a loop that never closes into a failure rather than a hang.
            Assert.True(ui.Join(TimeSpan.FromSeconds(30)));
            Assert.Same(formThread, changedOn);
        }
    }
}

/*
 * Base class for screen presenters. It holds the view it drives and resolves shared services
 * (container, dialogs, settings, state) from the container kernel on each property read, with no
 * caching. It runs scanner events on the view's thread before passing them to an overridable
 * handler. It moves to other screens through the view state machine, where any failure is logged
 * and shown as an error dialog instead of being thrown. Subclasses supply the title, their
 * ViewState, and Activate/Deactivate.
 */
using System;
using System.Windows.Forms;
using log4net;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Settings;
using ObmeMex.Initialization;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;

namespace ObmeMex.Presenters
{
    public abstract class Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(Presenter));

        /// <summary>
        /// A presenter cannot exist without a view, because InvokeRequared, SetFocus and scan
        /// marshalling all use View directly.
        /// </summary>
        protected Presenter(IView currentView)
        {
            if (currentView == null)
                throw new ArgumentNullException("currentView");
            View = currentView;
        }               

        public abstract string PageTitle { get; }

        public abstract ViewState ViewState { get; }

        public IRunMobileContainer Container
        {
            get { return ContainerKernel.GetContainer<IRunMobileContainer>(); }
        }

        public IDialogPresenter DialogPresenter
        {
            get { return Container.ResolveDialogPresenter(this); }
        }

        public bool InvokeRequared
        {
            get { return View.InvokeRequired; }
        }

        /// <summary>
        /// Each read calls the settings factory's Create, so two reads are separate calls to the
        /// factory.
        /// </summary>
        public SettingsObject Settings
        {
            get { return Container.ResolveSettingsFactory().Create(); }
        }

        public IState State
        {
            get { return Container.ResolveState(); }
        }

        public IView View { get; private set; }

        public virtual bool CanScan()
        {
            return false;
        }

        /// <summary>
        /// The state machine picks the next presenter from this presenter's current state and the
        /// command. Any exception, including an undefined transition, is logged with this
        /// presenter's type and the command, shown to the user, and not rethrown, so the caller
        /// carries on as if nothing moved.
        /// </summary>
        protected void MoveNext(Command command)
        {
            try
            {
                using (new WaitCursor())
                {
                    Container.ResolveViewStateMachine().MoveNext(command);
                }
            }
            catch (TypeLoadException tle)
            {
                // TypeLoadException is caught ahead of the general handler so it gets its own
                // message, which advises reinstalling .NET CF 3.5 on the device.
                Log.Error(string.Format("Ошибка перехода на новую страницу из презентера '{0}' командой '{1}'.\r\n{2}.", GetType().FullName, command, tle.Message), tle);
                DialogPresenter.ShowErrorMessage("Ошибка перехода. Невозможно осуществить переход. Выдана ошибка вида 'Невозможно загрузить тип'. Это с большой долей вероятности означает, что на ТСД необходимо переустановить .NET CF 3.5. Обратитесь в службу поддержки.", tle);
            }
            catch (Exception ex)
            {
                Log.Error(string.Format("Ошибка перехода на новую страницу из презентера '{0}' командой '{1}'.\r\n{2}.", GetType().FullName, command, ex.Message), ex);
                DialogPresenter.ShowErrorMessage("Ошибка перехода. Невозможно осуществить переход.", ex);
            }
        }

        /// <summary>
        /// Returns true when the license manager reports the function as unlicensed, so callers
        /// write "if (NoLicense(...)) return;".
        /// </summary>
        protected bool NoLicense(LicensedFunctions licensedFunctions)
        {
            return !Container.ResolveLicenseManager().HasLicense(licensedFunctions);
        }

        public virtual void OnKeyPress(KeyPressEventArgs e) { }

        /// <summary>
        /// Scanner events may be raised off the UI thread. When InvokeRequared is true the call is
        /// sent through View.Invoke, which blocks until the view's thread has run the handler.
        /// Either way, subclasses only override the protected OnScanEvent(ScanArgs).
        /// </summary>
        public void OnScanEvent(object source, ScanArgs e)
        {            
            if (!InvokeRequared)
            {
                OnScanEvent(e);
            }
            else
            {
                View.Invoke(new Action(() => OnScanEvent(e)));
            }
        }

        protected virtual void OnScanEvent(ScanArgs args) { }

        public virtual void SetFocus()
        {
            View.SetFocus();
        }

        public virtual bool UsesScanner()
        {
            return false;
        }

        public abstract void Activate(ViewState viewState);

        public abstract void Deactivate(ViewState viewState);
    }
}

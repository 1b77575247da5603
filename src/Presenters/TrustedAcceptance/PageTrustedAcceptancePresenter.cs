/*
 * Runs the page where a document is accepted by its barcode, from scanning the barcode to sending
 * it and reporting the result. The scanner fills the view's barcode, and the view's transmit
 * button starts the send. The send runs inside the dialog presenter's transmit dialog, and every
 * validation it returns goes into a local list. Once that dialog returns, the list's levels decide
 * between success, success with remarks, or failure. The view is cleared on activation, on
 * deactivation, and after any result that has no errors.
 */
namespace ObmeMex.Presenters.TrustedAcceptance
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using log4net;

    using ObmeMex.Domain;
    using ObmeMex.Domain.Data;
    using ObmeMex.Ui.Logic;
    using ObmeMex.Ui.Logic.ViewStates;
    using ObmeMex.Ui.Logic.Views.TrustedAcceptance;
    using ObmeMex.WcfClient;
    using ObmeMex.Domain.Helpers;

    using OperationCanceledException = ObmeMex.Domain.Helpers.OperationCanceledException;

    public class PageTrustedAcceptancePresenter : Presenter
    {
        #region Static Fields

        private static readonly ILog Log = LogManager.GetLogger(typeof(PageTrustedAcceptancePresenter));

        #endregion

        #region Fields

        /// <summary>
        /// The view typed as ITrustedAcceptanceView, kept beside the base class's copy so the
        /// page-specific members (Barcode, Refresh, the events) can be reached without casts.
        /// </summary>
        private readonly ITrustedAcceptanceView _currentView;

        #endregion

        #region Constructors and Destructors

        public PageTrustedAcceptancePresenter(ITrustedAcceptanceView currentView)
            : base(currentView)
        {
            // Rejects a null view before BindViewEvents, which would otherwise fail on the first
            // event subscription.
            if (currentView == null)
            {
                throw new ArgumentNullException("currentView");
            }

            _currentView = currentView;

            this.BindViewEvents();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The state that identifies this page to the navigation logic in the base presenter.
        /// </summary>
        public override ObmeMex.Ui.Logic.ViewStates.ViewState ViewState
        {
            get
            {
                return ViewState.ViewPageTrustedAcceptance;
            }
        }

        public override string PageTitle
        {
            get
            {
                return "Доверительная приёмка";
            }
        }

        #endregion

        #region Public Methods and Operators

        public override void Activate(ObmeMex.Ui.Logic.ViewStates.ViewState viewState)
        {
            ((ObmeMex.Ui.Logic.Abstract.IView) _currentView).ClearView();
        }

        public override bool CanScan()
        {
            return true;
        }

        public override void Deactivate(ObmeMex.Ui.Logic.ViewStates.ViewState viewState)
        {
            ((ObmeMex.Ui.Logic.Abstract.IView)_currentView).ClearView();
        }

        public override bool UsesScanner()
        {
            return true;
        }

        #endregion

        #region Methods

        private void BindViewEvents()
        {
            this._currentView.BackEvent += (s, e) => this.MoveBack();
            this._currentView.TransmitEvent += (s, e) => this.Transmit();
            // Marks every barcode typed into the view as handled and does nothing else, so a
            // barcode is sent only through TransmitEvent.
            this._currentView.BarcodeEntered += (s, e) => e.Handled = true;
        }

        private void MoveBack()
        {
            // Back navigation goes through the base presenter's state machine rather than hiding
            // the view directly.
            MoveNext(Ui.Logic.ViewStates.Command.Back);
        }

        protected override void OnScanEvent(ScanArgs e)
        {
            // An empty scan is ignored, so it cannot wipe a barcode that is already in the view.
            if (!string.IsNullOrEmpty(e.ScanData.Text))
            {
                _currentView.Barcode = e.ScanData.Text;
            }
        }

        private void Transmit()
        {
            var barcode = _currentView.Barcode;
            // A null or empty barcode only shows a message, and nothing is resolved or sent.
            if (string.IsNullOrEmpty(barcode))
            {
                DialogPresenter.ShowInfoMessage("Нужен не пустой штриход.", "Ошибка отправки.");
            }
            else
            {
                // Repaints the view before the transmit dialog opens.
                _currentView.Refresh();

                const string reportTitle = "Обрабатываю ШК.";

                try
                {
                    var externalDataSource = this.Container.ResolveExternalDataSource();

                    // The lambda below captures this list and fills it, and the code after
                    // ShowTransmit reads it; it is the only channel from the send back to this
                    // method.
                    var validationSummary = new List<Validation>();

                    this.DialogPresenter.ShowTransmit(
                        reportTitle, 
                        externalDataSource, 
                        () =>
                            {
                                // Each exception from the send is turned into an Error validation
                                // instead of escaping, so it lands in the summary. The outer
                                // catches only see failures from resolving the source or from the
                                // dialog itself.
                                try
                                {
                                    var result = externalDataSource.SendAndAcceptDocumentByBarcode(barcode);
                                    validationSummary.AddRange(result.Validations);
                                }
                                catch (MobileCommException e)
                                {
                                    validationSummary.Add(
                                        Validation.CreateError(
                                            string.Format("Ошибка отправки ШК."), 
                                            e.Message));
                                }
                                catch (OperationCanceledException)
                                {
                                    validationSummary.Add(
                                        Validation.CreateError(
                                            string.Format("Ошибка отправки ШК."), 
                                            "Операция отменена."));
                                }
                                catch (Exception e)
                                {
                                    validationSummary.Add(
                                        Validation.CreateError(
                                            string.Format("Ошибка отправки накладной ШК."), 
                                            e.ToString()));
                                }
                            });

                    // All is true on an empty list, so a send that returns no validations counts
                    // as success. For example, [Info] means success and the view is cleared;
                    // [Warn] means success with remarks; [Warn, Error] means not processed.
                    if (
                        validationSummary.All(
                            obj => obj.Level != ValidationLevel.Error && obj.Level != ValidationLevel.Warn))
                    {
                        DialogPresenter.ShowInfoMessage("Документ по ШК проведён успешно.");
                        _currentView.ClearView();
                    }
                    else
                    {
                        // This branch is reached only if at least one validation is Error or Warn;
                        // a single Error outweighs any number of warnings.
                        if (validationSummary.Any(obj => obj.Level == ValidationLevel.Error))
                        {
                            DialogPresenter.ShowErrorMessage("Документ по ШК не проведён.\r\nЕсть замечания.");
                        }
                        else
                        {
                            DialogPresenter.ShowInfoMessage("Документ по ШК проведён успешно.\r\nЕсть замечания.");
                            // The view is cleared only when nothing failed, so after an error the
                            // barcode stays in place for another try.
                            _currentView.ClearView();
                        }

                        // Both non-clean outcomes end by listing every collected validation,
                        // including the Info ones.
                        DialogPresenter.ShowValidations("ШК.", validationSummary);
                    }
                }
                catch (MobileCommException e)
                {
                    // Only communication failures and unexpected errors are logged; a cancellation
                    // is reported to the user without logging.
                    Log.Error(string.Format("Ошибка отправки ШК: {0}.", e.Message), e);
                    DialogPresenter.ShowErrorMessage(string.Format("Ошибка отправки ШК: {0}.", e.Message), e);
                }
                catch (OperationCanceledException)
                {
                    DialogPresenter.ShowInfoMessage("ШК не отправлен, т.к. операция отменена.", "Операция отменена.");
                }
                catch (Exception e)
                {
                    Log.Error("Ошибка отправки ШК.", e);
                    DialogPresenter.ShowErrorMessage("Ошибка отправки ШК.", e);
                }
            }
        }

        #endregion
    }
}

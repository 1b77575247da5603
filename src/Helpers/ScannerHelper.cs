/*
 * Wraps the shared Scanner.Current instance in static calls that track whether it is ready.
 * Activation, deactivation and scan failures become logged errors and optional dialog messages
 * instead of exceptions. A successful Activate sets the ready flag, and Deactivate clears it.
 * Until the flag is set, AddHandler and ScanRequest do nothing and GetBarcodeKeys returns an empty
 * array. Each method taking an IDialogPresenter has an overload that passes null, so no dialog is
 * shown then.
 */
namespace ObmeMex.Helpers
{
    using System;
    using Domain;
    using Domain.Data;
    using log4net;
    using Ui.Logic.Abstract;

    public static class ScannerHelper
    {
        static readonly ILog Log = LogManager.GetLogger(typeof (ScannerHelper));
        static volatile object _syncRoot = new object();
        /// <summary>
        /// Set true only by a successful Activate and cleared by Deactivate whether it succeeds or
        /// throws; ActivateFrom and Reset leave it unchanged.
        /// </summary>
        static bool _isReady;

        public static bool IsReady
        {
            get { return _isReady; }
        }

        public static bool Activate(IDialogPresenter dialogPresenter)
        {
            try
            {
                Scanner.Current.Activate();
                _isReady = true;
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(@"Не удалось активировать сканер.", ex);

                if (dialogPresenter != null)
                {
                    dialogPresenter.ShowErrorMessage(@"Не удалось активировать сканер.", ex);
                }
                // A failed activation leaves the helper not ready, so AddHandler, ScanRequest and
                // GetBarcodeKeys keep returning early.
                _isReady = false;
                return false;
            }
        }

        public static bool Activate()
        {
            return Activate(null);
        }

        public static void ActivateFrom(ScannerDefinition scannerDefinition, TimeSpan timeout)
        {
            if (scannerDefinition == null) throw new ArgumentNullException("scannerDefinition");
            Scanner.ActivateFrom(scannerDefinition, timeout);
        }

        public static void AddHandler(EventHandler<ScanArgs> handler)
        {
            if (!_isReady) return;
            Scanner.Current.ScanEvent += handler;
        }

        public static bool Deactivate(IDialogPresenter dialogPresenter)
        {
            // An already inactive helper counts as success without touching Scanner.Current.
            if (!_isReady) return true;
            try
            {
                Scanner.Current.Deactivate();
                _isReady = false;
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(@"Не удалось деактивировать сканер.", ex);
                if (dialogPresenter != null)
                {
                    dialogPresenter.ShowErrorMessage(@"Не удалось деактивировать сканер.", ex);
                }
                // The flag is cleared even when deactivation throws, so later calls treat the
                // scanner as inactive until Activate succeeds again.
                _isReady = false;
                return false;
            }
        }

        public static bool Deactivate()
        {
            return Deactivate(null);
        }

        public static int[] GetBarcodeKeys()
        {
            // A new empty array rather than null lets callers loop over the result without a null
            // check.
            if (!_isReady) return new int[0];
            return Scanner.Current.BarcodeKeys;
        }

        public static void RemoveHandler(EventHandler<ScanArgs> handler)
        {
            // Unsubscribes regardless of the ready flag, so a handler added while ready can still
            // be removed after deactivation.
            Scanner.Current.ScanEvent -= handler;
        }

        public static void Reset()
        {
            Scanner.Reset();
        }

        public static void ScanRequest(IDialogPresenter dialogPresenter)
        {
            if (!_isReady) return;

            try
            {
                // Checking IsBusy and issuing the request under one lock keeps two callers from
                // both seeing an idle scanner and starting overlapping scans; a busy scanner makes
                // the call return with no message.
                lock (_syncRoot)
                {
                    if (Scanner.Current.IsBusy) return;
                    Scanner.Current.ScanRequest();
                }
            }
            catch (Exception ex)
            {
                if (dialogPresenter != null)
                {
                    dialogPresenter.ShowErrorMessage(@"Не удалось выполнить сканирование.", ex);
                }
            }
        }

        public static void ScanRequest()
        {
            ScanRequest(null);
        }
    }
}

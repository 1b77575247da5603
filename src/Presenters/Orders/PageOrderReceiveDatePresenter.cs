/*
 * Drives a page where the user picks a date and then either receives all orders for it or goes on
 * to a list of orders. Activate builds a division context from the shared State and restores the
 * last chosen date. Deactivate writes that date back to State. ReceiveAll downloads the order
 * database for the date into a temporary file and replaces the data source's file with it. On
 * success it moves to the progress step; on any error it stays on this page.
 */
namespace ObmeMex.Presenters.Orders
{
    using System;
    using System.IO;
    using Ambient;
    using Contexts;
    using DAL.Abstract;
    using Domain.Abstract;
    using Domain.Helpers;
    using log4net;
    using Ui.Logic.Abstract;
    using Ui.Logic.ViewStates;
    using Ui.Logic.Views.Orders;
    using WcfClient;

    public class PageOrderReceiveDatePresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageOrderReceiveDatePresenter));

        private readonly IPageOrderReceiveDateView _currentView;

        private DivisionContext _context;

        private IOrderDataSource OrderDataSource
        {
            get
            {
                return Container.ResolveOrderDataSource(_context.Division);
            }
        }

        public override string PageTitle
        {
            get { return "Получение заказов"; }
        }

        public override ViewState ViewState
        {
            get { return ViewState.ReceiveOrderDate; }
        }

        public PageOrderReceiveDatePresenter(IPageOrderReceiveDateView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            BindViewEvents();
        }

        /// <summary>
        /// If the context cannot be built, the page shows the error and navigates back instead of
        /// continuing. Every later use of OrderDataSource depends on _context being set here.
        /// </summary>
        public override void Activate(ViewState viewState)
        {
            try
            {
                _context = DivisionContext.Create(State);
            }
            catch (Exception e)
            {
                Log.Error(e.Message, e);
                DialogPresenter.ShowErrorMessage(e.Message, "Внутренняя ошибка.");
                MoveBack();
                return;
            }

            // The first visit falls back to the current time; later visits get the date saved by
            // Deactivate under the same key.
            _currentView.Date = State.GetOrDefault("OrderReceiveDate", TimeProvider.Current.Now);
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => MoveBack();
            _currentView.ChooseFromListEvent += (s, e) => ChoooseFromList();
            _currentView.ReceiveAllEvent += (s, e) => ReceiveAll();
        }

        private void ChoooseFromList()
        {
            MoveNext(Command.List);
        }

        public override void Deactivate(ViewState viewState)
        {
            _currentView.ClearView();
            State.AddOrReplaceState("OrderReceiveDate", _currentView.Date);
        }

        private void MoveBack()
        {
            MoveNext(Command.Back);
        }

        private void ReceiveAll()
        {
            try
            {
                // The flag is assigned inside the transmit callback and read after ShowTransmit
                // returns. If it stays false without an exception, no message is shown, but the
                // method still reaches MoveNext(Command.Progress).
                var orderDbAll = false;

                // The target path is read before the transfer starts, so resolving the data source
                // happens outside the transmit callback.
                var fullFileName = OrderDataSource.FullFileName;

                var externalDataSource = Container.ResolveExternalDataSource();
                var date = _currentView.Date;
                var year = date.Year;
                var month = date.Month;
                date = _currentView.Date;
                // Rebuilding the date from its year, month and day drops the time of day. For
                // example, a picked value of 14:35 on some day becomes midnight of that same day.
                var dateTime = new DateTime(year, month, date.Day);

                DialogPresenter.ShowTransmit("Получаю заказы.", externalDataSource, () =>
                {
                    using (var tempFile = new TempFile())
                    {
                        orderDbAll = externalDataSource.GetOrderDbAll(tempFile.FullFileName, dateTime);

                        if (orderDbAll)
                        {
                            // File.Move throws when the destination already exists, so the old
                            // file is deleted first. The download goes to a temp file so that a
                            // failed download leaves the existing file untouched.
                            if (File.Exists(fullFileName))
                            {
                                File.Delete(fullFileName);
                            }

                            File.Move(tempFile.FullFileName, fullFileName);
                        }
                    }
                });

                if (orderDbAll)
                {
                    DialogPresenter.ShowInfoMessage("Заказы получены.", "Сообщение.");
                }
            }
            catch (MobileCommException e)
            {
                Log.Error("Ошибка получения данных по заказам.", e);

                DialogPresenter.ShowErrorMessage(string.Format("Ошибка получения данных по заказам: {0}.", e.Message), e);
                return;
            }
            catch (Exception e)
            {
                Log.Error("Ошибка получения данных по заказам.", e);

                DialogPresenter.ShowErrorMessage("Ошибка получения данных по заказам.", e);
                return;
            }

            MoveNext(Command.Progress);
        }
    }
}

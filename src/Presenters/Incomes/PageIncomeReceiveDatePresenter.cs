/*
 * Presenter for the page where the user picks a date and downloads income documents for it from
 * the external data source. It resolves the division context on activation, restores the date kept
 * in shared State, and saves it back on deactivation. View events lead either to the list page,
 * back, or to ReceiveAll. ReceiveAll downloads into a temp file and then either merges it into the
 * local store or replaces the reference and local files. On success it moves on to the incomes
 * page.
 */
using System;
using System.IO;
using log4net;
using ObmeMex.Ambient;
using ObmeMex.DAL.Abstract;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views.Incomes;
using ObmeMex.WcfClient;
using ObmeMex.Contexts;

namespace ObmeMex.Presenters.Incomes
{
   public class PageIncomeReceiveDatePresenter : Presenter
   {
      private static readonly ILog Log = LogManager.GetLogger(typeof (PageIncomeReceiveDatePresenter));
      private readonly IPageIncomeReceiveDateView _currentView;
      /// <summary>
      /// Set in Activate; IncomeDataSource reads _context.Division, so nothing that uses the data
      /// source can run before Activate has succeeded.
      /// </summary>
      private DivisionContext _context;

      private IIncomeDataSource IncomeDataSource
      {
         get { return Container.ResolveIncomeDataSource(_context.Division); }
      }

      #region Overrides

      public override string PageTitle
      {
         get { return "Получение накладных"; }
      }

      public override ViewState ViewState
      {
         get { return ViewState.PageIncomesReceiveDate; }
      }

      #endregion

      #region Представление

      public PageIncomeReceiveDatePresenter(IPageIncomeReceiveDateView currentView)
         : base(currentView)
      {
         _currentView = currentView;

         BindViewEvents();
      }

      public override void Activate(ViewState viewState)
      {
         try
         {
            // If the context cannot be built, the presenter shows the error and navigates back. It
            // returns early, so IncomeDataSource is never resolved without a context.
            _context = DivisionContext.Create(State);
         }
         catch (Exception error)
         {
            Log.Error(error.Message, error);
            DialogPresenter.ShowErrorMessage(error.Message, "Внутренняя ошибка.");
            MoveBack();
            return;
         }

         IncomeDataSource.CreateIfNotExists();
         // Reads the key that Deactivate writes, so a return visit keeps the chosen date; on a
         // first visit it falls back to the current time.
         _currentView.Date = State.GetOrDefault("IncomeReceiveDate", TimeProvider.Current.Now);
      }

      private void BindViewEvents()
      {
         _currentView.BackEvent += (s, e) => MoveBack();
         _currentView.ChooseFromListEvent += (s, e) => ChoooseFromList();
         _currentView.ReceiveAllEvent += (s, e) => ReceiveAll();
         _currentView.GetAllEvent += (s, e) => GetAll();
      }
      
      private void ChoooseFromList()
      {
         MoveNext(Command.PageIncomesReceiveList);
      }

      public override void Deactivate(ViewState viewState)
      {
         _currentView.ClearView();
         // Saved under the same key that Activate reads.
         State.AddOrReplaceState("IncomeReceiveDate", _currentView.Date);
      }

      //Операции представления.
      #endregion

      private void GetAll()
      {
         // GetAll replaces the local documents only after the user confirms the question;
         // answering no does nothing.
         var cleanResult = DialogPresenter.ShowQuestion(
            "Все имеющиеся сейчас на ТСД приходные документы будут удалены и заменены полученными с сервера. Продолжить?",
            "Очистка данных",
            true
            );
         if (cleanResult)
         {
            ReceiveAll(true);
         }
      }

      private void MoveBack()
      {
         MoveNext(Command.Back);
      }

      private void ReceiveAll()
      {
         ReceiveAll(false);
      }

      private void ReceiveAll(bool deleteLocal)
      {
         try
         {
            // Set inside the transfer callback and checked after ShowTransmit returns, so the
            // success message appears only when the download reported success.
            var incomeDbAll = false;
            var referenceFullFileName = IncomeDataSource.ReferenceFullFileName;
            var externalDataSource = Container.ResolveExternalDataSource();
            // Drops the time of day, so the request always carries midnight of the chosen day.
            var dateTime = new DateTime(_currentView.Date.Year, _currentView.Date.Month, _currentView.Date.Day);
            DialogPresenter.ShowTransmit("Получаю приходные накладные.", externalDataSource,
               () =>
               {
                  // The downloaded database is held in a temp file that is disposed when the block
                  // ends.
                  using (var incomeDbTempFile = new TempFile())
                  {
                     incomeDbAll = externalDataSource.GetIncomeDbAll(incomeDbTempFile.FullFileName, dateTime);
                     if (incomeDbAll)
                     {
                        if (!deleteLocal)
                        {
                           // Merge mode keeps the existing local documents and adds what was
                           // downloaded.
                           IncomeDataSource.Merge(incomeDbTempFile.FullFileName);
                        }
                        else
                        {
                           // File.Move throws if the destination already exists, so the old
                           // reference file is deleted first.
                           if (File.Exists(referenceFullFileName))
                           {
                              File.Delete(referenceFullFileName);
                           }
                           File.Move(incomeDbTempFile.FullFileName, referenceFullFileName);
                           // The local file is deleted and recreated through CreateIfNotExists,
                           // but only when it already existed.
                           if (File.Exists(IncomeDataSource.LocalFullFileName))
                           {
                              File.Delete(IncomeDataSource.LocalFullFileName);
                              IncomeDataSource.CreateIfNotExists();
                           }
                        }
                     }
                  }
               }
               );

            if (incomeDbAll)
            {
               DialogPresenter.ShowInfoMessage("Приходные накладные получены.",
                  "Сообщение.");
            }
         }
         catch (MobileCommException error)
         {
            Log.Error("Ошибка получения данных по приходным накладным.", error);
            DialogPresenter.ShowErrorMessage(string.Format("Ошибка получения данных по приходным накладным: {0}.", error.Message), error);
            return;
         }
         catch (Exception error)
         {
            Log.Error("Ошибка получения данных по приходным накладным.", error);
            DialogPresenter.ShowErrorMessage("Ошибка получения данных по приходным накладным.", error);
            return;
         }
         // Reached only when no exception was thrown, even if the download returned false.
         MoveNext(Command.IncomesReceiveIncomes);
      }
   }
}

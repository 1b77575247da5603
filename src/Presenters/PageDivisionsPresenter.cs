/*
 * Lets the user pick the division to work with from a list read out of the local file
 * divisions.sqlite, and can download a fresh copy of that file from the server. The chosen
 * division is stored in State under "Division", where DivisionContext.Create reads it later, and
 * going back removes it. The Next and DbList handlers apply the same checks, then move on with
 * different commands; DbList can also require a password.
 */
using System;
using System.Collections.Generic;
using System.IO;
using log4net;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Helpers;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.WcfClient;

namespace ObmeMex.Presenters
{
    /// <summary>
    /// Статическая страница выбора подразделения
    /// </summary>
    public class PageDivisionsPresenter : Presenter
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageDivisionsPresenter));

        private readonly IPageDivisionsView _currentView;
        /// <summary>
        /// Set by Activate and replaced after each download. The Next and DbList handlers read its
        /// Count, so they depend on it having been loaded.
        /// </summary>
        private IList<Division> _divisions;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="currentView">Реализация интерфейса представления</param>
        public PageDivisionsPresenter(IPageDivisionsView currentView)
            : base(currentView)
        {
            _currentView = currentView;
            BindViewEvents();
        }

        /// <summary>
        /// Тег страницы
        /// </summary>
        public override string PageTitle
        {
            get { return "Подразделения"; }
        }

        /// <summary>
        /// Состояние представления, с которым взаимодействует данный презентер
        /// </summary>
        public override ViewState ViewState
        {
            get { return ViewState.PageDivisions; }
        }

        /// <summary>
        /// Обработка активации представления
        /// </summary>
        /// <param name="viewState">Состояние представления</param>
        public override void Activate(ViewState viewState)
        {
            try
            {
                // The list is read from the local file, so no server call is made on activation.
                string fullFileName = Path.Combine(Settings.DatabaseDirectoryPath, "divisions.sqlite");
                _divisions = Container.ResolveDivisionDataSource(fullFileName).GetDivisions();
            }
            catch (Exception ex)
            {
                Log.Error("Ошибка чтения списка подразделений.", ex);
                DialogPresenter.ShowErrorMessage("Невозможно получить список подразделений для отображения.", "Внутренняя ошибка.");
                // On failure MoveBack also clears any stored division before leaving the page.
                MoveBack();
                return;
            }

            _currentView.SetDivisions(_divisions);
            // Preselects the division chosen on an earlier visit, if State holds one.
            _currentView.SelectedDivision = State.GetOrDefault<Division>("Division");
        }

        /// <summary>
        /// Связывает события представления, с методами класса
        /// </summary>
        private void BindViewEvents()
        {
            _currentView.BackEvent += (o, e) => MoveBack();

            _currentView.NextEvent += (o, e) =>
                                          {
                                              // An empty list means no database has been
                                              // downloaded yet, so the user is pointed to the load
                                              // button.
                                              if (_divisions.Count < 1)
                                              {
                                                  DialogPresenter.ShowInfoMessage(
                                                      "Чтобы продолжить работу необходимо сначала загрузить список подразделений, " +
                                                      "воспользовавшись кнопкой 'Получить'.");
                                                  return;
                                              }

                                              // With no selection, a single division is taken
                                              // automatically. For example, a list of one selects
                                              // that division, while three with none selected
                                              // gives null and the prompt below.
                                              Division division = _currentView.SelectedDivision ??
                                                                  (_divisions.Count == 1 ? _divisions[0] : null);

                                              if (division == null)
                                              {
                                                  DialogPresenter.ShowInfoMessage("Выберите подразделение, с которым желаете работать.");
                                                  return;
                                              }

                                              State.AddOrReplaceState("Division", division);
                                              MoveNext(Command.Next);
                                          };

            _currentView.DbListEvent += (o, e) =>
                                       {
                                           if (_divisions.Count < 1)
                                           {
                                               DialogPresenter.ShowInfoMessage(
                                                   "Чтобы продолжить работу необходимо сначала загрузить список подразделений, " +
                                                   "воспользовавшись кнопкой 'Получить'.");
                                               return;
                                           }

                                           // Same checks as the Next handler; only the command
                                           // used at the end differs.
                                           Division division = _currentView.SelectedDivision ??
                                                               (_divisions.Count == 1 ? _divisions[0] : null);

                                           if (division == null)
                                           {
                                               DialogPresenter.ShowInfoMessage("Выберите подразделение, с которым желаете работать.");
                                               return;
                                           }

                                           // Checked only when the setting is on. The validator
                                           // returns the error text for any input other than
                                           // Settings.SettingsPassword and an empty string
                                           // otherwise, and a null result returns without storing
                                           // the division.
                                           if (Settings.UsePasswordForDbList &&
                                               DialogPresenter.ShowInput("Введите пароль:", "Пароль", true, string.Empty,
                                                   t => t != Settings.SettingsPassword ? ("Неверный пароль!") : string.Empty) == null)
                                               return;

                                           State.AddOrReplaceState("Division", division);
                                           // Menu here instead of Next sends the user to a
                                           // different following view with the same stored
                                           // division.
                                           MoveNext(Command.Menu);
                                       };

            _currentView.LoadEvent += (sender, e) =>
                {
                    if (!DialogPresenter.ShowQuestion("Получить список подразделений с сервера?", "Вопрос"))
                    {
                        return;
                    }

                    // Redraws the view after the question dialog closes and before the transfer
                    // starts.
                    _currentView.Refresh();
                    try
                    {
                        var fullFileName = Path.Combine(Settings.DatabaseDirectoryPath, "divisions.sqlite");
                        IExternalDataSource externalDataSource = Container.ResolveExternalDataSource();

                        DialogPresenter.ShowTransmit("Получаю список подразделений.",
                                                  externalDataSource, delegate
                                                  {
                                                      // The file is downloaded into a temporary file, and
                                                      // the current database is deleted only after
                                                      // GetDivisionsDb returns true. A failed download
                                                      // therefore leaves the old file in place. The delete
                                                      // is needed because File.Move in the .NET Framework
                                                      // throws if the target exists.
                                                      using (var tempFile = new TempFile())
                                                      {
                                                          if (externalDataSource.GetDivisionsDb(tempFile.FullFileName))
                                                          {
                                                              if (File.Exists(fullFileName))
                                                              {
                                                                  File.Delete(fullFileName);
                                                              }

                                                              string path = Settings.DatabaseDirectoryPath;
                                                              // The directory is created for a first download,
                                                              // when it may not exist yet.
                                                              if (!Directory.Exists(path))
                                                              {
                                                                  Directory.CreateDirectory(path);
                                                              }

                                                              File.Move(tempFile.FullFileName, fullFileName);
                                                          }
                                                      }
                                                  });

                        using (new WaitCursor())
                        {
                            // The list is reloaded from disk even when the download returned
                            // false, in which case the old file is read again.
                            _divisions = Container.ResolveDivisionDataSource(fullFileName).GetDivisions();
                            _currentView.SetDivisions(_divisions);
                        }

                        _currentView.SetFocus();
                    }
                    catch (MobileCommException ex)
                    {
                        Log.Error(String.Format("Ошибка получения данных по списку подразделений: {0}.", ex.Message), ex);
                        DialogPresenter.ShowErrorMessage(String.Format("Ошибка получения данных по списку подразделений: {0}.", ex.Message), ex);
                    }
                    catch (ObmeMex.Domain.Helpers.OperationCanceledException)
                    {
                        DialogPresenter.ShowInfoMessage("Список подразделений не получен, т.к. операция отменена.", "Операция отменена.");
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Общая ошибка получения данных по списку подразделений.", ex);
                        DialogPresenter.ShowErrorMessage("Общая ошибка получения данных по списку подразделений.", ex);
                    }
                };
        }

        /// <summary>
        /// Обработка деактивации представления
        /// </summary>
        /// <param name="viewState">Состояние представления</param>
        public override void Deactivate(ViewState viewState)
        {
        }

        private void MoveBack()
        {
            // Removing the stored division on the way back means no later page can pick up a
            // selection that was left behind.
            State.Remove("Division");
            MoveNext(Command.PreviousView);
        }
    }
}

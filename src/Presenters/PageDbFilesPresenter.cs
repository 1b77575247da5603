/*
 * Presenter that lists the division's SQLite database files on the device and deletes either one
 * file or all of the division's data. The division comes from the shared state on activation. Its
 * files live in a folder named by the division's ExtCode under Settings.DatabaseDirectoryPath and
 * are matched by the *.sqlite mask. RefreshFiles rebuilds the list from disk after each deletion,
 * and a failure to read the list sends the user back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ObmeMex.Contexts;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Ui.Logic.Views;
using ObmeMex.Ui.Logic.ViewStates;
using log4net;


namespace ObmeMex.Presenters
{
    public class PageDbFilesPresenter : Presenter
    {
        /// <summary>
        /// Only files matching this mask are listed or deleted; other files in the folder are left
        /// alone.
        /// </summary>
        private const string FileMask = "*.sqlite";
        private static readonly ILog Log = LogManager.GetLogger(typeof(PageDbFilesPresenter));
        private readonly IPageDbFilesView _currentView;
        private IList<DbFile> _dbfiles;
        private DivisionContext _context;
        private Division _division;
        private string _currentFullDataDirName;

        public override string PageTitle
        {
            get { return @"Файлы бд подразделения"; }
        }

        public override ViewState ViewState { get { return ViewState.DbFiles; } }

        public PageDbFilesPresenter(IPageDbFilesView currentView) : base(currentView)
        {
            _currentView = currentView;
            BindViewEvents();
        }

        public override void Activate(ViewState viewState)
        {
            try
            {
                _context = DivisionContext.Create(State);
                _division = _context.Division;
                // For example, with ExtCode "12" the folder is DatabaseDirectoryPath\12.
                _currentFullDataDirName = Path.Combine(Settings.DatabaseDirectoryPath, _context.Division.ExtCode);
                // A missing folder and an empty folder both only inform the user. RefreshFiles
                // still runs and shows an empty list.
                if (!Directory.Exists(_currentFullDataDirName))
                {
                    DialogPresenter.ShowInfoMessage(@"У выбранного подразделения нет ни одной базы данных на этом ТСД.", @"Информация.");
                }
                else if (!(Directory.GetFiles(_currentFullDataDirName, FileMask).Length > 0))
                {
                    DialogPresenter.ShowInfoMessage(@"У выбранного подразделения нет ни одной базы данных на этом ТСД.", @"Информация.");
                }

                RefreshFiles();
            }
            catch (Exception exc)
            {
                Log.Error("Ошибка чтения списка файлов БД подразделения.", exc);
                DialogPresenter.ShowErrorMessage("Невозможно получить список файлов БД для отображения.", @"Внутренняя ошибка.");
                MoveBack();
                return;
            }

            // Skipped when activation fails, because the catch returns first.
            _currentView.SetDivisionName(_division.Name);
        }

        private void BindViewEvents()
        {
            _currentView.BackEvent += (s, e) => MoveBack();
            _currentView.DeleteDbFileEvent += delegate
            {
                // Does nothing without a selection, and deletion also needs the user's
                // confirmation.
                if (_currentView.SelectedDbFile == null)
                {
                    return;
                }

                if (!DialogPresenter.ShowQuestion("Удалить выбранный файл?", "Вопрос", false))
                {
                    return;
                }

                // Rebuilds the same folder path as Activate and appends the selected file's name.
                string filename = Path.Combine(Path.Combine(Settings.DatabaseDirectoryPath, _context.Division.ExtCode.ToString(CultureInfo.InvariantCulture)), _currentView.SelectedDbFile.Name);
                try
                {
                    File.Delete(filename);
                }
                catch (Exception exc)
                {
                    Log.Error("Ошибка удаления файла БД.", exc);
                    DialogPresenter.ShowErrorMessage("Ошибка удаления файла БД.", @"Внутренняя ошибка.");
                }

                // Runs even when the delete failed, so the list shows whatever is actually left on
                // disk.
                try
                {
                    RefreshFiles();
                }
                catch (Exception exc)
                {
                    Log.Error("Ошибка чтения списка файлов БД подразделения.", exc);
                    DialogPresenter.ShowErrorMessage("Невозможно получить список файлов БД для отображения.", @"Внутренняя ошибка.");
                    MoveBack();
                }


            };
            _currentView.DeleteDivisionEvent += delegate
            {
                if (!DialogPresenter.ShowQuestion("Удалить все данные по подразделению?", "Вопрос", false))
                {
                    return;
                }

                try
                {
                    // Deletes each matching file in the folder, then removes the division record
                    // from the divisions.sqlite database. Any failure skips the remaining steps.
                    string[] files =
                        Directory.GetFiles(
                            Path.Combine(Settings.DatabaseDirectoryPath,
                                         _context.Division.ExtCode.ToString(CultureInfo.InvariantCulture)),
                            FileMask);
                    foreach (string filename in files)
                    {
                        File.Delete(filename);
                    }

                    string fullDbDivisionsPath =
                        Path.Combine(Settings.DatabaseDirectoryPath,
                                     "divisions.sqlite");
                    var dataSource = Container.ResolveDivisionDataSource(fullDbDivisionsPath);
                    dataSource.DeleteDivision(_division.Id);

                }
                catch (Exception exc)
                {
                    Log.Error("Ошибка удаления списка файлов БД подразделения.", exc);
                    DialogPresenter.ShowErrorMessage("Невозможно удалить список файлов БД.", @"Внутренняя ошибка.");
                }
                // Returns to the previous page whether or not the deletion succeeded.
                MoveBack();
            };

        }

        /// <summary>
        /// Nothing is released here; the next Activate reassigns the fields.
        /// </summary>
        public override void Deactivate(ViewState viewState)
        {

        }

        private void MoveBack()
        {
            MoveNext(Command.Back);
        }

        /// <summary>
        /// A missing folder yields an empty list. The first file, or null when there is none,
        /// becomes the selection.
        /// </summary>
        private void RefreshFiles()
        {
            _dbfiles = new List<DbFile>();
            if (Directory.Exists(_currentFullDataDirName))
            {
                string[] filenames = Directory.GetFiles(_currentFullDataDirName, FileMask);
                foreach (string filename in filenames)
                {
                    var dbFile = new DbFile { Name = Path.GetFileName(filename) };
                    _dbfiles.Add(dbFile);
                }
            }

            _currentView.SetDbFiles(_dbfiles);
            _currentView.SelectedDbFile = _dbfiles.FirstOrDefault();
        }

    }
}

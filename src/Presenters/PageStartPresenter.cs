/*
 * Drives the start page. It shows the assembly version and a build label derived from the
 * informational version, and offers a software update. On Activate, an update archive already
 * present in the application directory makes the update button visible at once. Otherwise a
 * thread-pool check asks the external data source to fetch the archive to that same path, and on
 * success sets _hasUpdates and shows the button through the view's Invoke. Starting resets the
 * scanner and activates it from settings, offers the pending update, then goes to the incomes
 * list. Updating unpacks an embedded updater next to the app, launches it with this process's id
 * and closes the main form. Keys 1–3 mirror the start, settings and exit buttons.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using ObmeMex.Domain;
using ObmeMex.Domain.Helpers;
using ObmeMex.Domain.Settings;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views;
using System.Diagnostics;
using ObmeMex.Ui.Logic.ViewStates;
using ViewState = ObmeMex.Ui.Logic.ViewStates.ViewState;

namespace ObmeMex.Presenters
{
	public class PageStartPresenter : Presenter
	{
		#region Constants...
		private const string UpdateFileName = "update.zip";
		#endregion

		#region Fields...
		private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(typeof (PageStartPresenter));

		private readonly IPageStartView _currentView;
		/// <summary>
		/// Set on the UI thread in Activate and also from the background update check; read when
		/// the user presses start.
		/// </summary>
		private bool _hasUpdates;
		#endregion

		#region Constructors...
		public PageStartPresenter(IPageStartView currentView)
			: base(currentView)
		{
			_currentView = currentView;
			BindViewEvents();
			_hasUpdates = false;
		}
		#endregion

		#region Base Presenter implementation...
		public override string PageTitle { get { return "ObmeMex"; } }
		public override ViewState ViewState { get { return ViewState.PageStart; } }

		public override void Activate(ViewState viewState)
		{
			var assembly = Assembly.GetExecutingAssembly();
			var ver = assembly.GetName().Version;

			Log.InfoFormat("Версия приложения: {0}", ver.ToString(4));

			var informationalVersionAttribute = assembly
				.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), true)
				.FirstOrDefault() as AssemblyInformationalVersionAttribute;

			var buildState = GetBuildState(informationalVersionAttribute);

			var buildDate = GetBuildDate(informationalVersionAttribute);

			_currentView.SetVersion(String.Format("RunMobile 2015 v{0}.{1}.{2}.{3}", ver.Major, ver.Minor, ver.Build, ver.Revision));
			// The date part is added only when GetBuildDate could decode one; "/" in the custom
			// format is replaced by the current culture's date separator.
			_currentView.SetBuild(buildDate == null ? buildState : string.Format("{0} от {1}", buildState, buildDate.Value.ToString("dd/MM/yyyy")));

			// Hidden first on each activation, so the button shows only when an archive exists or
			// the background check finds one.
			_currentView.SetUpdateInvisible();
			if (File.Exists(GetUpdateFullFileName()))
			{
				_currentView.SetUpdateVisible();
				_hasUpdates = true;
			}
			else
			{
				StartUpdateCheck();
			}
		}

		private void BindViewEvents()
		{
			_currentView.StartEvent += (s, e) => OnStart();
			_currentView.SettingsEvent += (s, e) => OnSettings();
			_currentView.ExitEvent += (s, e) => OnExit();
			_currentView.UpdateEvent += (s, e) => OnUpdate();
		}

		public override void Deactivate(ViewState viewState)
		{
			_currentView.ClearView();
		}
		#endregion

		#region Methods...
		/// <summary>
		/// The informational version's Build field packs (year − 2000) × 1000 + day of year. For
		/// example, Build 12045 gives year offset 12 and day 45, so the result is 1 January of that
		/// year plus 44 days. A Build below 1000, or a day part of 0, yields null.
		/// </summary>
		private DateTime? GetBuildDate(AssemblyInformationalVersionAttribute attr)
		{
			if (attr == null) return null;

			var informationalVersion = new Version(attr.InformationalVersion);
			Log.InfoFormat("Информационная версия: {0}", informationalVersion.ToString(4));

			const int baseYear = 2000;

			var build = informationalVersion.Build;
			var year = build/1000 + baseYear;
			var dayOfYear = build%1000;

			if (year <= baseYear || dayOfYear <=0)
				return null;

			var temp = new DateTime(year, 1, 1);
			return temp.AddDays(dayOfYear - 1);
		}

		/// <summary>
		/// A nonzero major number always means Release; otherwise the minor number selects the
		/// label, and unlisted values give "Unknown".
		/// </summary>
		private string GetBuildState(AssemblyInformationalVersionAttribute attr)
		{
			if (attr == null) return "Unknown";

			var informationalVersion = new Version(attr.InformationalVersion);

			var major = informationalVersion.Major;
			var minor = informationalVersion.Minor;

			if (major != 0) return "Release";
			switch (minor)
			{
				case 0: return "Debug";
				case 1: return "CI";
				case 2: return "QA";
				case 3: return "Night";
				default: return "Unknown";
			}
		}



		private String GetUpdateFullFileName()
		{
			return Path.Combine(Settings.CurrentDir, UpdateFileName);
		}

		private void OnExit()
		{
			if (Settings.PasswordForExit)
			{
				// The validator returns an error text for a wrong password and an empty string for
				// the right one; a null result from the dialog ends without closing.
				if (DialogPresenter.ShowInput("Введите пароль:", "Пароль", true, string.Empty, t => t != Settings.SettingsPassword ? ("Неверный пароль!") : string.Empty) == null)
					return;
			}
			else
			{
				if (!DialogPresenter.ShowQuestion("Вы действительно хотите выйти из программы?", "Вопрос", false))
					return;
			}

			Container.ResolveMainForm().Close();
		}

		public override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.Handled) return;
			// Digits 1–3 act like the start, settings and exit buttons; the base handler still
			// runs afterwards, seeing Handled set when a digit matched.
			switch (e.KeyChar)
			{
				case '1':
					OnStart();
					e.Handled = true;
					break;
				case '2':
					OnSettings();
					e.Handled = true;
					break;
				case '3':
					OnExit();
					e.Handled = true;
					break;
			}

			base.OnKeyPress(e);
		}

		private void OnSettings()
		{
			var res = DialogPresenter.ShowInput("Введите пароль:", "Пароль", true, string.Empty,
				t => t != Settings.SettingsPassword ? ("Неверный пароль!") : string.Empty);

			if (res == null) return;

			MoveNext(Ui.Logic.ViewStates.Command.ToSettings);

		}

		private void OnStart()
		{
			// The scanner is reset even when it is disabled in settings, so a previously activated
			// driver does not stay in use.
			ScannerHelper.Reset();

			if (Settings.ScannerDefinition != null && Settings.UseScanner)
			{
				try
				{
					// A failure to load the scanner driver is reported but does not stop the move
					// to the incomes list.
					ScannerHelper.ActivateFrom(Settings.ScannerDefinition, Settings.ScannerTimeout);
				}
				catch (Exception ex)
				{
					Log.Error("Невозможно установить драйвер сканера.", ex);
					DialogPresenter.ShowErrorMessage("Невозможно установить драйвер сканера.", ex);
				}
			}

			// Declining the update falls through to the normal start; accepting hands over to
			// OnUpdate, which closes the application.
			if (_hasUpdates)
			{
				if (DialogPresenter.ShowQuestion("Доступно обновление программного обеспечения. Настоятельно рекомендуется обновиться.\r\nЗапустить обновление ПО?","Обновление"))
				{
					OnUpdate();
					return;
				}

			}

			MoveNext(Ui.Logic.ViewStates.Command.ToIncomesList);
		}

		private void OnUpdate()
		{
			try
			{
				var temp = Path.Combine(Settings.CurrentDir, "Update.tmp");
				// The folder is recreated empty because WriteResource opens files with
				// File.OpenWrite, which does not truncate an existing file; a longer old file
				// would leave trailing bytes.
				if (Directory.Exists(temp))
				{
					Directory.Delete(temp, true);
				}

				Directory.CreateDirectory(temp);

				var updaterFullFileName = Path.Combine(temp, "Updater.exe");
				var ionicZipFullFileName = Path.Combine(temp, "Ionic.Zip.CF.dll");

				WriteResource(StaticResources.GetUpdaterStream, updaterFullFileName);
				WriteResource(StaticResources.GetIonicZipStream, ionicZipFullFileName);

				DialogPresenter.ShowInfoMessage(
					"Приложение будет закрыто, после чего через несколько секунд оно должно вновь запуститься само уже обновлённое, либо его нужно будет запустить вручную.");

				Log.Debug("Запускаю процесс автообновления приложения.");

				// The updater gets the current process id, the archive path, the application
				// directory and the executable to restart, each path quoted so spaces survive.
				var startInfo = new ProcessStartInfo(updaterFullFileName,
				                                     String.Format("{0} \"{1}\" \"{2}\" /k+ \"{3}\"",
				                                                   Process.GetCurrentProcess().Id,
				                                                   GetUpdateFullFileName(),
				                                                   Settings.CurrentDir,
				                                                   Path.Combine(Settings.CurrentDir, "ObmeMex.exe")))
					{
						WorkingDirectory = Settings.CurrentDir
					};

				Process.Start(startInfo);
				Container.ResolveMainForm().Close();
			}
			catch (Exception ex)
			{
				Log.Error("Что-то пошло не так с обновлением. Свяжитесь с разработчиками.", ex);
			}
		}

		private void StartUpdateCheck()
		{
			// Runs the check off the UI thread; the overload taking object matches the
			// WaitCallback signature.
			ThreadPool.QueueUserWorkItem(StartUpdateCheck);
		}

		private void StartUpdateCheck(object state)
		{
			try
			{
				var ds = Container.ResolveExternalDataSource();
				var assembly = Assembly.GetExecutingAssembly();

				if (ds.GetUpdate(GetUpdateFullFileName(), assembly.GetName().Version))
				{
					_hasUpdates = true;
					// The view is updated through Invoke because this code runs on a thread-pool
					// thread.
					_currentView.Invoke(new Action(_currentView.SetUpdateVisible));
				}
			}
			catch (Exception ex)
			{
				Log.Error("Ошибка получения обновления", ex);
			}

		}

		/// <summary>
		/// Copies the stream in 8 KB chunks until Read returns 0, disposing both streams even on
		/// error.
		/// </summary>
		private void WriteResource(Func<Stream> streamFunc, string targetFullFileName)
		{
			var buffer = new byte[8192];

			using (var stream = streamFunc())
			{
				using (var targetFileStream = File.OpenWrite(targetFullFileName))
				{
					while (true)
					{
						var c = stream.Read(buffer, 0, buffer.Length);
						if (c == 0) break;
						targetFileStream.Write(buffer, 0, c);
					}
				}
			}
		}
		#endregion
	}
}

/*
 * Starts the application: it configures log4net, gets a license manager, builds the DI container
 * and registers it under four container interfaces, registers string parsers with DataConversion,
 * loads settings, writes a one-time diagnostic file and runs the main form until it closes. On the
 * way out it saves settings, disposes the scanner, shuts down logging and ends its own process.
 * The container is shared static state: it must be created before LoadSettings, SaveSettings, the
 * temp provider and the main form resolve from it, and _settingsPath must be set before either
 * settings method runs. AddParsers runs before LoadSettings, so the parsers are registered by the
 * time settings are loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Ambient;
using ObmeMex.Domain.Data;
using ObmeMex.Domain.Data.Incomes;
using ObmeMex.Domain.Data.Inventories;
using ObmeMex.Domain.Data.Orders;
using ObmeMex.Domain.Data.Outgoes;
using ObmeMex.Domain.Extensions;
using ObmeMex.Domain.Settings;
using ObmeMex.Initialization;
using ObmeMex.DAL.Abstract;
using ObmeMex.Dtos.Conversion;
using ObmeMex.Helpers;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.Views.Incomes;
using ObmeMex.Ui.Logic.Views.Inventories;
using ObmeMex.Ui.Logic.Views.Orders;
using ObmeMex.Ui.Logic.Views.Outgoes;
using System.Diagnostics;
using ObmeMex.Domain.Data.QBuster;
using static ObmeMex.Domain.Settings.SettingsObject;
using SortOrder = ObmeMex.Domain.Data.SortOrder;
using log4net;
using log4net.Config;

namespace ObmeMex
{
	/// <summary>
	/// Static entry point that holds the startup state, namely the settings path, the container and
	/// the cached parser delegates, and sequences start-up and shut-down around Application.Run.
	/// </summary>
	static class Program
	{
        /// <summary>
        /// Created before SetupLogger runs; log4net loggers pick up configuration applied later, so
        /// this field can be initialized statically.
        /// </summary>
        private static readonly ILog Log = LogManager.GetLogger(typeof (Program));

        /// <summary>
        /// Путь к файлу настроек.
        /// </summary>
        private static string _settingsPath;

        /// <summary>
        /// Assigned only by SetUpContainer and stays null until then; LoadSettings, SaveSettings
        /// and Main dereference it, so they must run only after SetUpContainer has returned true.
        /// </summary>
        private static RunMobileContainer _container;

        /// <summary>
        /// Main runs a single fixed sequence: logging, licence, clearing the update folder,
        /// container, parsers, settings, diagnostics, temp provider, main form, then save and
        /// teardown. An early return happens only when no license manager is obtained or the
        /// container fails to build.
        /// </summary>
        [MTAThread]
		public static void Main()
		{
            // This handler only logs; it does not keep the process alive. The 'as' cast passes
            // null to Log.Error when the thrown object is not an Exception.
            AppDomain.CurrentDomain.UnhandledException += (s, e) => Log.Error("Неперехваченная ошибка.", e.ExceptionObject as Exception);

            // Paths are resolved against the folder of the executing assembly, not the working
            // directory, so settings.xml, logger.xml, the licence files, diag.txt and Update.tmp
            // all live next to the executable.
            var currentDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            _settingsPath = Path.Combine(currentDir, "settings.xml");

            // Logging is configured first, so the licence and container steps that follow can
            // already log to the configured appenders.
            SetupLogger(currentDir);

            // Only the Version of this name is used, as an argument to SetUpContainer.
            var assemblyName = Assembly.GetExecutingAssembly().GetName();

            // GetLicenseManager returns a RestrictLicenseManager on every failure path it has, so
            // a missing or invalid licence still lets start-up continue with that manager.
            var licenseManager = GetLicenseManager(currentDir);

            if (licenseManager == null)
            {
                // Shutdown is called before returning so that buffered appenders flush this
                // message.
                Log.Info("Приложение закрыто, т.к. нет валидной лицензии для запуска.");
                LogManager.Shutdown();
                return;
            }

            //удаление временной папки с обновлением, если она есть
            var tempSubDir = Path.Combine(currentDir, "Update.tmp");
            // Removes the Update.tmp folder recursively, including all its contents, on every
            // start.
            if (Directory.Exists(tempSubDir))
                Directory.Delete(tempSubDir, true);

            // A false result means the container constructor threw. Null arguments would throw out
            // of SetUpContainer instead, but all three values are set above.
            if (!SetUpContainer(currentDir, assemblyName.Version, licenseManager))
            {
                MessageBox.Show("Ошибка инициализации контейнера.", "Фатальная ошибка.");
                return;
            }

			// Parsers must be in place before LoadSettings so that the settings values read from
			// the file can be converted.
			AddParsers();

			// A load failure only produces a warning. The application keeps running with whatever
			// state the settings repository had when the exception occurred.
			if (!LoadSettings())
			{
				MessageBox.Show("Ошибка загрузки настроек, поведение приложения может быть некорректным.", "Проблема.");
			}
            
            // Writes diag.txt only when it does not already exist.
            CreateDiagnosticInfo(currentDir);

            // The settings object is created after LoadSettings, so the temp provider is built
            // from settings that were loaded from the file if that step succeeded.
            TempProvider.Current = new OptionsTempProvider(_container.ResolveSettingsFactory().Create());

            // Any failure while reading or formatting the version is only logged. ToString(4)
            // prints all four parts, for example 1.2.3.4.
            try
            {
                var ver = Assembly.GetExecutingAssembly().GetName().Version;
                Log.InfoFormat("Запуск приложения. Версия '{0}'", ver.ToString(4));
            }
            catch (Exception e)
            {
                Log.Error("Ошибка чтения версии приложения.", e);
            }

            // The resolved object must be a Form, otherwise the cast throws. Application.Run
            // blocks until that form closes.
            var mainForm = (Form)_container.ResolveMainForm();
			Application.Run(mainForm);
            // The form is disposed only after the message loop ends, so its resources are released
            // before settings are saved.
            mainForm.Dispose();

			// Settings are saved after the form has closed, so any changes made during the session
			// are included.
			if (!SaveSettings())
			{
				MessageBox.Show("Ошибка сохранения настроек.", "Проблема.");
			}

            // The current scanner instance is disposed first and then Reset is called on Scanner,
            // in that order.
            Scanner.Current.Dispose();
            Scanner.Reset();

            // Logging is flushed and closed before the process is killed, because Kill ends the
            // process without running any further managed cleanup.
            LogManager.Shutdown();

            // Грязный хак, проблема в том, что мутексы не освобождаются у потоков, задействованных в библиотечном вызове ClearUserNotification.
            Process.GetCurrentProcess().Kill();
		}

        /// <summary>
        /// Создает файл с диагностической информацией.
        /// </summary>
        /// <param name="currentDir">Папка приложения.</param>
        private static void CreateDiagnosticInfo(string currentDir)
        {
            // The file is written only once per installation. Deleting diag.txt makes the next
            // start regenerate it.
            const string diagFileName = "diag.txt";
            var path = Path.Combine(currentDir, diagFileName);
            // An existing file short-circuits everything, so the DeviceInfo calls below are
            // skipped on later starts.
            if (File.Exists(path)) return;

            // Each entry is written as "name", three tabs, "= value" and CRLF, for example
            // "IsWinCe\t\t\t= True\r\n".
            var text = new System.Text.StringBuilder();

            // These DeviceInfo members are read directly, without ValueOrError, so an exception
            // thrown here leaves CreateDiagnosticInfo and Main.
            text.AppendFormat("IsWinCe\t\t\t= {0}\r\n", DeviceInfo.IsWinCe);
            text.AppendFormat("ScreenSize.IsEmpty\t\t\t= {0}\r\n", DeviceInfo.ScreenSize.IsEmpty);
            text.AppendFormat("ScreenSize.Height\t\t\t= {0}\r\n", DeviceInfo.ScreenSize.Height);
            text.AppendFormat("ScreenSize.Width\t\t\t= {0}\r\n", DeviceInfo.ScreenSize.Width);
            text.AppendFormat("OemInfo\t\t\t= {0}\r\n", DeviceInfo.GetOemInfo());

            // The two device-ID lookups go through ValueOrError, so a failing lookup records its
            // exception message in the file instead of ending start-up.
            text.AppendFormat("DeviceIdByDeviceUniqueId\t\t\t= {0}\r\n", ValueOrError(DeviceInfo.GetDeviceIdByGetDeviceUniqueId));
            text.AppendFormat("DeviceIdByKernelIoControl\t\t\t= {0}\r\n", ValueOrError(DeviceInfo.GetDeviceIdByKernelIoControl));

            // FileMode.Create truncates any file that appears between the Exists check and this
            // call, and FileShare.None blocks other access while it is being written.
            using (var stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
            using (var writer = new StreamWriter(stream, System.Text.Encoding.UTF8))
            {
                // WriteLine adds one more line break after the final CRLF that the builder already
                // contains.
                writer.WriteLine(text.ToString());
            }
        }

        /// <summary>
        /// Runs the getter and returns its value. If it throws any exception, it returns the
        /// exception's Message text instead, so the caller always gets a string.
        /// </summary>
        private static string ValueOrError(Func<string> valueFunc)
        {
            try
            {
                return valueFunc();
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        /// <summary>
        /// Инициализирует DI контейнер.
        /// </summary>
        /// <param name="currentDir">Текущий каталог с ПО.</param>
        /// <param name="version">Версия ПО.</param>
        /// <param name="licenseManager">Менеджер лицензий.</param>
        /// <returns>Истина в случае успешной инициализации, иначе ложь.</returns>
        private static bool SetUpContainer(string currentDir, Version version, ILicenseManager licenseManager)
        {
            // The argument checks sit outside the try, so a null argument throws
            // ArgumentNullException to the caller instead of being turned into false.
            if (currentDir == null)
            {
                throw new ArgumentNullException("currentDir");
            }
            if (version == null)
            {
                throw new ArgumentNullException("version");
            }
            if (licenseManager == null)
            {
                throw new ArgumentNullException("licenseManager");
            }

            try
            {
                // One instance is registered under four interfaces, so each layer that resolves
                // its own container interface gets this same object.
                _container = new RunMobileContainer(currentDir, version, licenseManager);
                ContainerKernel.SetContainer<IRunMobileContainer, RunMobileContainer>(_container);
                ContainerKernel.SetContainer<IDomainContainer, RunMobileContainer>(_container);
                ContainerKernel.SetContainer<IUiLogicContainer, RunMobileContainer>(_container);
                ContainerKernel.SetContainer<IDalContainer, RunMobileContainer>(_container);
                return true;
            }
            catch (Exception e)
            {
                // Any exception from the constructor or from the registrations is logged and
                // reported as false. _container may already be assigned if only a registration
                // failed.
                Log.Error("Ошибка инициализации контейнера.", e);

                return false;
            }
        }

        /// <summary>
        /// If logger.xml is missing, log4net stays unconfigured and log calls produce no output.
        /// </summary>
        private static void SetupLogger(string currentDir)
        {
            var logConfigFile = Path.Combine(currentDir, "logger.xml");
            if (File.Exists(logConfigFile))
            {
                XmlConfigurator.Configure(new FileInfo(logConfigFile));
            }
        }

		/// <summary>
		/// Выполняется загрузка настроек.
		/// </summary>
		/// <returns></returns>
		private static bool LoadSettings()
		{
			// A missing settings.xml counts as success and leaves the repository as resolved. Any
			// exception, whether from resolving, opening or Load, is logged and yields false.
			try
			{
				// The repository is resolved before the file check, so a container failure is
				// reported as a load failure even when no settings file exists.
				var settingsRepository = _container.ResolveSettingsRepository();

				if (File.Exists(_settingsPath))
				{
					using (var stream = File.OpenRead(_settingsPath))
					{
						settingsRepository.Load(stream);
					}
				}

				return true;
			}
		    catch (Exception e)
		    {
		        Log.Error("Ошибка загрузки настроек.", e);
		    }

		    return false;
		}

		/// <summary>
		/// Выполняется сохранение настроек.
		/// </summary>
		/// <returns></returns>
		private static bool SaveSettings()
		{
			// The existing file is deleted before being recreated. If Save throws, the old file is
			// already gone and the new one may be partly written; the exception is logged and
			// false is returned.
			try
			{
				if (File.Exists(_settingsPath))
					File.Delete(_settingsPath);

				using (var stream = File.Create(_settingsPath))
				{
					_container.ResolveSettingsRepository().Save(stream);
				}

				return true;
			}
		    catch (Exception e)
		    {
				Log.Error("Ошибка сохранения настроек.", e);
		    }

		    return false;
		}

        /// <summary>
        /// Cached parser delegates, one per converted type. Because they are static and
        /// null-checked in AddParsers, each delegate is created once, and repeated calls register
        /// the same instances again.
        /// </summary>
        private static TryParseMethod<PriceDisplayModesWithNoEdit> _priceDisplayModesWithNoEditParser;
        private static TryParseMethod<PriceDisplayModesWithEdit> _priceDisplayModesWithEditParser;
        private static TryParseMethod<PermissionModes> _permissionModesParser;
        private static TryParseMethod<OnOffmodes> _onOffModesParser;
        private static TryParseMethod<List<BarcodeTemplate>> _barcodeTemplatesListParser;
        private static TryParseMethod<TimeSpan> _timeSpanParser;
        private static TryParseMethod<ScannerDefinition> _scannerDefinitionsParser;
        private static TryParseMethod<SortOrder> _sortOrderParser;
        private static TryParseMethod<IncomeSortOrderObject> _incomeSortOrderObjectParser;
        private static TryParseMethod<IncomeSortOrderParam> _incomeSortOrderParamParser;
        private static TryParseMethod<IncomeItemSortOrderObject> _incomeItemSortOrderObjectParser;
        private static TryParseMethod<IncomeItemSortOrderParam> _incomeItemSortOrderParamParser;
        private static TryParseMethod<IncomeItemsShowMode> _incomeItemsShowModeParser;
        private static TryParseMethod<InventoryItemSortOrderObject> _Inventory2016ItemSortOrderObjectParser;
        private static TryParseMethod<InventoryItemSortOrderParam> _InventoryItemSortOrderParamParser;
        private static TryParseMethod<InventoryItemsShowMode> _InventoryItemsShowModeParser;
        private static TryParseMethod<OutgoSortOrderObject> _outgoSortOrderObjectParser;
        private static TryParseMethod<OutgoSortOrderParam> _outgoSortOrderParamParser;
        private static TryParseMethod<OutgoItemSortOrderObject> _outgoItemSortOrderObjectParser;
        private static TryParseMethod<OutgoItemSortOrderParam> _outgoItemSortOrderParamParser;
        private static TryParseMethod<OutgoItemsShowMode> _outgoItemsShowModeParser;
        private static TryParseMethod<DocumentRetentionIntervals> _documentRetentionIntervalsParser;
        private static TryParseMethod<PayCheckItemSortOrderParam> _payCheckItemSortOrderParamParser;
        private static TryParseMethod<PayCheckQtyMode> _payCheckQtyModeParser;
        private static TryParseMethod<DefaultQtyMode> _defaultQtyModeParser;
        private static TryParseMethod<OutgoesShowMode> _outgoesShowModeParser;
        private static TryParseMethod<DefaultNewQty> _defaultNewQtyParser;
        private static TryParseMethod<OrderSortOrderObject> _orderSortOrderObjectParser;
        private static TryParseMethod<OrderSortOrderParam> _orderSortOrderParamParser;
        private static TryParseMethod<OrderItemSortOrderObject> _orderItemSortOrderObjectParser;
        private static TryParseMethod<OrderItemSortOrderParam> _orderItemSortOrderParamParser;
        private static TryParseMethod<OrderItemsShowMode> _orderItemsShowModeParser;

        /// <summary>
        /// Registers 32 TryParse delegates with DataConversion. The three for
        /// List&lt;BarcodeTemplate&gt;, TimeSpan and ScannerDefinition have their own logic, and
        /// the other 29 go through GetEnumValue. Every AddParser call runs on every invocation, and
        /// only the delegate creation is skipped when a field is already set.
        /// </summary>
        private static void AddParsers()
        {
            #region default generated parsers

            // Each block follows the same pattern: create the delegate if the cached field is
            // null, then register it.
            if (_priceDisplayModesWithNoEditParser == null)
                _priceDisplayModesWithNoEditParser =
                    new TryParseMethod<PriceDisplayModesWithNoEdit>((string input,
                                                                         out PriceDisplayModesWithNoEdit value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_priceDisplayModesWithNoEditParser);

            if (_priceDisplayModesWithEditParser == null)
                _priceDisplayModesWithEditParser =
                    new TryParseMethod<PriceDisplayModesWithEdit>((string input,
                                                                       out PriceDisplayModesWithEdit value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_priceDisplayModesWithEditParser);

            if (_permissionModesParser == null)
                _permissionModesParser =
                    new TryParseMethod<PermissionModes>((string input,
                                                             out PermissionModes value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_permissionModesParser);

            if (_onOffModesParser == null)
                _onOffModesParser =
                    new TryParseMethod<OnOffmodes>((string input,
                                                        out OnOffmodes value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_onOffModesParser);

            // Null or empty input yields a null list and false. Otherwise a new list is filled by
            // FromString.
            if (_barcodeTemplatesListParser == null)
                _barcodeTemplatesListParser =
                    new TryParseMethod<List<BarcodeTemplate>>((string input,
                                                                   out List<BarcodeTemplate> value) =>
                                                                                                     {
                                                                                                         if (string.IsNullOrEmpty(input))
                                                                                                         {
                                                                                                             value = null;
                                                                                                             return(false);
                                                                                                         }

                                                                                                         // If FromString throws, any partly filled list is
                                                                                                         // discarded and the result is null and false.
                                                                                                         try
                                                                                                         {
                                                                                                             var data = new List<BarcodeTemplate>();
                                                                                                             data.FromString(input);
                                                                                                             value = data;
                                                                                                             return (true);
                                                                                                         }
                                                                                                         catch
                                                                                                         {
                                                                                                             value = null;
                                                                                                             return (false);
                                                                                                         }
                                                                                                     });
            DataConversion.AddParser(_barcodeTemplatesListParser);

            // Null or empty input, or a string TimeSpan.Parse rejects, yields zero and false. For
            // example, "00:05:00" gives 5 minutes and "1.02:03:04" gives 1 day, 2 h, 3 min and 4
            // s.
            if (_timeSpanParser == null)
                _timeSpanParser =
                    new TryParseMethod<TimeSpan>((string input,
                                                      out TimeSpan value) =>
                                                   {
                                                       if (string.IsNullOrEmpty(input))
                                                       {
                                                           value = TimeSpan.FromSeconds(0);
                                                           return (false);
                                                       }

                                                       try
                                                       {
                                                           value = TimeSpan.Parse(input);
                                                           return (true);
                                                       }
                                                       catch
                                                       {
                                                           value = TimeSpan.FromSeconds(0);
                                                           return (false);
                                                       }
                                                   });
            DataConversion.AddParser(_timeSpanParser);

            // Parsing is delegated entirely to ScannerDefinition.TryParse, including how it
            // handles empty input.
            if (_scannerDefinitionsParser == null)
                _scannerDefinitionsParser =
                    new TryParseMethod<ScannerDefinition>((string input,
                                                               out ScannerDefinition value) =>
                                                          ScannerDefinition.TryParse(input, out value));
            DataConversion.AddParser(_scannerDefinitionsParser);

            // SortOrder here is the alias for ObmeMex.Domain.Data.SortOrder declared in the
            // usings, not the Windows Forms type of the same name.
            if (_sortOrderParser == null)
                _sortOrderParser =
                    new TryParseMethod<SortOrder>((string input,
                                                       out SortOrder value) => GetEnumValue(input, out value));
            DataConversion.AddParser(_sortOrderParser);

            if (_incomeSortOrderObjectParser == null)
                _incomeSortOrderObjectParser =
                    new TryParseMethod<IncomeSortOrderObject>(
                        (string input,
                             out IncomeSortOrderObject value) => GetEnumValue(input, out value));
            DataConversion.AddParser(_incomeSortOrderObjectParser);

            if (_incomeSortOrderParamParser == null)
                _incomeSortOrderParamParser =
                    new TryParseMethod<IncomeSortOrderParam>((string input,
                                                                  out IncomeSortOrderParam value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_incomeSortOrderParamParser);

            if (_incomeItemSortOrderObjectParser == null)
                _incomeItemSortOrderObjectParser =
                    new TryParseMethod<IncomeItemSortOrderObject>(
                        (string input,
                             out IncomeItemSortOrderObject
                                 value) => GetEnumValue(input, out value));
            DataConversion.AddParser(_incomeItemSortOrderObjectParser);

            if (_incomeItemSortOrderParamParser == null)
                _incomeItemSortOrderParamParser =
                    new TryParseMethod<IncomeItemSortOrderParam>((string input,
                                                                      out IncomeItemSortOrderParam value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_incomeItemSortOrderParamParser);

            if (_incomeItemsShowModeParser == null)
                _incomeItemsShowModeParser =
                    new TryParseMethod<IncomeItemsShowMode>((string input,
                                                                 out IncomeItemsShowMode value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_incomeItemsShowModeParser);

            // The field name differs from the pattern of the others, but it holds the parser for
            // InventoryItemSortOrderObject.
            if (_Inventory2016ItemSortOrderObjectParser == null)
                _Inventory2016ItemSortOrderObjectParser =
                    new TryParseMethod<InventoryItemSortOrderObject>(
                        (string input,
                             out InventoryItemSortOrderObject value) => GetEnumValue(input, out value));
            DataConversion.AddParser(_Inventory2016ItemSortOrderObjectParser);

            if (_InventoryItemSortOrderParamParser == null)
                _InventoryItemSortOrderParamParser =
                    new TryParseMethod<InventoryItemSortOrderParam>((string input,
                                                                         out InventoryItemSortOrderParam value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_InventoryItemSortOrderParamParser);

            if (_InventoryItemsShowModeParser == null)
                _InventoryItemsShowModeParser =
                    new TryParseMethod<InventoryItemsShowMode>((string input,
                                                                    out InventoryItemsShowMode value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_InventoryItemsShowModeParser);

            if (_outgoSortOrderObjectParser == null)
                _outgoSortOrderObjectParser =
                    new TryParseMethod<OutgoSortOrderObject>((string input,
                                                                  out OutgoSortOrderObject value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_outgoSortOrderObjectParser);

            if (_outgoSortOrderParamParser == null)
                _outgoSortOrderParamParser =
                    new TryParseMethod<OutgoSortOrderParam>((string input,
                                                                 out OutgoSortOrderParam value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_outgoSortOrderParamParser);

            if (_outgoItemSortOrderObjectParser == null)
                _outgoItemSortOrderObjectParser =
                    new TryParseMethod<OutgoItemSortOrderObject>(
                        (string input,
                             out OutgoItemSortOrderObject value) => GetEnumValue(input, out value));
            DataConversion.AddParser(_outgoItemSortOrderObjectParser);

            if (_outgoItemSortOrderParamParser == null)
                _outgoItemSortOrderParamParser =
                    new TryParseMethod<OutgoItemSortOrderParam>((string input,
                                                                     out OutgoItemSortOrderParam value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_outgoItemSortOrderParamParser);

            if (_outgoItemsShowModeParser == null)
                _outgoItemsShowModeParser =
                    new TryParseMethod<OutgoItemsShowMode>((string input,
                                                                out OutgoItemsShowMode value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_outgoItemsShowModeParser);

            // The retention intervals setting is parsed by enum name like the sort and show-mode
            // settings.
            if (_documentRetentionIntervalsParser == null)
                _documentRetentionIntervalsParser =
                    new TryParseMethod<DocumentRetentionIntervals>((string input,
                                                                        out DocumentRetentionIntervals value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_documentRetentionIntervalsParser);

            if (_payCheckItemSortOrderParamParser == null)
                _payCheckItemSortOrderParamParser =
                    new TryParseMethod<PayCheckItemSortOrderParam>((string input,
                                                                        out PayCheckItemSortOrderParam value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_payCheckItemSortOrderParamParser);

            if (_payCheckQtyModeParser == null)
                _payCheckQtyModeParser =
                    new TryParseMethod<PayCheckQtyMode>((string input,
                                                             out PayCheckQtyMode value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_payCheckQtyModeParser);

            if (_defaultQtyModeParser == null)
                _defaultQtyModeParser =
                    new TryParseMethod<DefaultQtyMode>((string input,
                                                            out DefaultQtyMode value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_defaultQtyModeParser);

            if (_outgoesShowModeParser == null)
                _outgoesShowModeParser =
                    new TryParseMethod<OutgoesShowMode>((string input,
                                                             out OutgoesShowMode value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_outgoesShowModeParser);

            if (_defaultNewQtyParser == null)
                _defaultNewQtyParser =
                    new TryParseMethod<DefaultNewQty>((string input,
                                                           out DefaultNewQty value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_defaultNewQtyParser);

            // The order-related parsers follow here: order sort object and parameter, order item
            // sort object and parameter, and order item show mode.
            if (_orderSortOrderObjectParser == null)
                _orderSortOrderObjectParser =
                    new TryParseMethod<OrderSortOrderObject>(
                        (string input,
                             out OrderSortOrderObject value) => GetEnumValue(input, out value));
            DataConversion.AddParser(_orderSortOrderObjectParser);

            if (_orderSortOrderParamParser == null)
                _orderSortOrderParamParser =
                    new TryParseMethod<OrderSortOrderParam>((string input,
                                                                 out OrderSortOrderParam value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_orderSortOrderParamParser);

            if (_orderItemSortOrderObjectParser == null)
                _orderItemSortOrderObjectParser =
                    new TryParseMethod<OrderItemSortOrderObject>(
                        (string input,
                             out OrderItemSortOrderObject value) => GetEnumValue(input, out value));
            DataConversion.AddParser(_orderItemSortOrderObjectParser);

            if (_orderItemSortOrderParamParser == null)
                _orderItemSortOrderParamParser =
                    new TryParseMethod<OrderItemSortOrderParam>((string input,
                                                                     out OrderItemSortOrderParam value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_orderItemSortOrderParamParser);

            if (_orderItemsShowModeParser == null)
                _orderItemsShowModeParser =
                    new TryParseMethod<OrderItemsShowMode>((string input,
                                                                out OrderItemsShowMode value) =>
                    GetEnumValue(input,
                                 out value));
            DataConversion.AddParser(_orderItemsShowModeParser);

            #endregion
        }

        /// <summary>
        /// Uses Enum.Parse with ignoreCase true, so member names match regardless of case. A
        /// numeric string such as "2" is also accepted and yields the value 2 even if no member
        /// defines it. Null, empty or unknown input, or a T that is not an enum, throws inside
        /// Enum.Parse, which is caught and returns default(T) and false.
        /// </summary>
        private static bool GetEnumValue<T>(string input,
                                            out T value)
        {
            try
            {
                value = (T)Enum.Parse(typeof(T), input, true);
                return (true);
            }
            catch
            {
                value = default(T);
                return (false);
            }
        }



        /// <summary>
        /// Создает менеджер лицензий.
        /// </summary>
        /// <param name="currentDir">Папка приложения.</param>
        /// <returns>Менеджер лицензий.</returns>
        private static ILicenseManager GetLicenseManager(string currentDir)
        {
            try
            {
                return TryGetLicenseManager(currentDir);
            }
            catch (Exception e)
            {
                Log.Error("Ошибка создания менеджера лицензий.", e);
                MessageBox.Show("При создании менеджера лицензий произошла неожиданная ошибка.", "Невозможно создать менеджера лицензий");
                return new RestrictLicenseManager();
            }            
        }

        /// <summary>
        /// With licence.lic present, the file is validated and turned into a manager, or the user
        /// is warned and gets a restricted manager. Without it, deviceid.dat is written with the
        /// device information and a restricted manager is returned.
        /// </summary>
        private static ILicenseManager TryGetLicenseManager(string currentDir)
        {
            var informator = new RunMobileInformator();
            var licenceFileName = "licence.lic";
            var deviceIdFileName = "deviceid.dat";
            var licenceFilePath = Path.Combine(currentDir, licenceFileName);
            var deviceIdFilePath = Path.Combine(currentDir, deviceIdFileName);

            if (File.Exists(licenceFilePath))
            {
                // The whole file is read as raw bytes. The encoding given to BinaryReader has no
                // effect on ReadBytes.
                byte[] content;
                using (var fs = File.OpenRead(licenceFilePath))
                using (var reader = new BinaryReader(fs, System.Text.Encoding.UTF8))
                {
                    // The length is cast to int, which is the size ReadBytes accepts.
                    content = reader.ReadBytes((int)fs.Length);
                }
                // Only content that passes IsLicenseValid is given to Create. Otherwise
                // ValidityCheckMessage is shown to explain the rejection.
                if (informator.IsLicenseValid(content))
                {
                    return informator.Create(content);
                }
                else
                {
                    MessageBox.Show(String.Format("Лицензия, содержащаяся в файле '{0}', не прошла проверку корректности: '{1}'.", licenceFilePath, informator.ValidityCheckMessage), "Лицензия");
                    return new RestrictLicenseManager();
                }
            }
            else
            {
                // File.OpenWrite does not truncate an existing file, so the old file is deleted
                // first to leave no trailing bytes from a longer previous version.
                if (File.Exists(deviceIdFilePath))
                {
                    File.Delete(deviceIdFilePath);
                }

                // The file is recreated on every start that has no licence file, so its content
                // always reflects the current GetLicenseInfo result.
                using (var fs = File.OpenWrite(deviceIdFilePath))
                using (var writer = new BinaryWriter(fs, System.Text.Encoding.UTF8))
                {
                    writer.Write(informator.GetLicenseInfo());
                    writer.Flush();
                }
                // Tells the user which device information file was created and that it must be
                // sent in with a licence request.
                MessageBox.Show(String.Format("Создан файл '{0}', содержащий информацию об устройстве. " +
                    "Создайте заявку в системе Help Desk (http://support.helpdesk.example) " +
                    "с описанием требования на получение лицензии и приложите к ней этот файл " +
                    "(копию файла отправьте по адресу info@helpdesk.example).", deviceIdFilePath), "Лицензия");
                // The caller continues start-up with this restricted manager.
                return new RestrictLicenseManager();
            }
        }
	}
}

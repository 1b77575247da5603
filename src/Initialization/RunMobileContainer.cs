/*
 * Builds and holds the application's services. Most are created once in the constructor and handed
 * out unchanged by the Resolve methods. The main form is built lazily. Per-division SQLite data
 * sources, division data sources and dialog presenters are created on first request and cached.
 * Every caching lookup takes the same lock, so concurrent callers get one instance per key.
 * Constructor order matters, because later services are built from Resolve calls that simply
 * return fields assigned earlier.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.WindowsCE.Forms;
using ObmeMex.DAL.Abstract;
using ObmeMex.DAL.DataSource.SQLite;
using ObmeMex.Domain;
using ObmeMex.Domain.Abstract;
using ObmeMex.Domain.Data.Sprav;
using ObmeMex.Domain.Settings;
using ObmeMex.DatabaseCreation.SQLite;
using ObmeMex.DatabaseCreation.SQLite.Abstract;
using ObmeMex.Helpers;
using ObmeMex.Presenters;
using ObmeMex.Ui.Logic;
using ObmeMex.Ui.Logic.Abstract;
using ObmeMex.Ui.Logic.ViewStates;
using ObmeMex.ViewStates;
using ObmeMex.WcfClient;

namespace ObmeMex.Initialization
{
  public class RunMobileContainer : IRunMobileContainer
  {
    #region Fields

    /// <summary>
    /// Keyed by the full database file name given to ResolveDivisionDataSource. The default string
    /// comparer is ordinal and case-sensitive, so paths that differ only in case get separate
    /// instances.
    /// </summary>
    private readonly IDictionary<string, IDivisionDataSource> _divisionDataSources;
    private readonly IExternalDataSource _externalDataSource;
    private readonly ISettingsFactory _settingsFactory;
    private readonly ISettingsRepository _settingsRepository;
    private readonly IState _state;
    private readonly IBeeper _beeper;
    private readonly IDictionary<Division, ISpravDataSource> _spravDataSources;
    private readonly IDictionary<Division, IBadPriceDataSource> _badPriceDataSources;
    private readonly IDictionary<Division, IIncomeDataSource> _incomeDataSources;
    private readonly IDictionary<Division, IOutgoDataSource> _outgoDataSources;
    private readonly IDictionary<Division, IInventoryDataSource> _inventoryDataSources;
    private readonly IDictionary<Division, IOrderDataSource> _orderDataSources;
    /// <summary>
    /// Holds one dialog presenter per non-null presenter; a null presenter is never stored here.
    /// </summary>
    private readonly Dictionary<Presenter, IDialogPresenter> _dialogPresenters; 
    /// <summary>
    /// Holds off building the main form until the first ResolveMainForm call, which creates it
    /// through the view state factory.
    /// </summary>
    private readonly ObmeMex.Domain.Lazy<IMainForm> _f;
    private readonly IViewStateFactory _viewStateFactory;
    private readonly IStateTransitionFactory _stateTransitionFactory;
    private readonly IDialogFactory _dialogFactory;
    private readonly IDbCommands _dbCommands;
    private readonly IKeyProvider _keyProvider;
    private readonly ILicenseManager _licenseManager;
    private readonly IViewStateMachine _viewStateMachine;
    private readonly IServerDateChecker _serverDateChecker;
    private readonly IOutgoHeaderService _outgoHeaderService;
    private readonly ITextBoxBehaviourFactory _defaultTextBoxBehaviourFactory;
    private readonly ITextBoxBehaviourFactory _scannerTextBoxBehaviourFactory;
    private readonly IListViewBehaviourFactory _defaultListViewBehaviourFactory;
    private readonly IListViewBehaviourFactory _scannerListViewBehaviourFactory;
    private readonly IDbCreator _dbCreator;
    private readonly IExecutionContextFactory _executionContextFactory;

    #endregion

    #region Properties

    public string CurrentDir { get; set; }
    public ScreenResolution ScreenResolution { get; set; }

    #endregion

    #region Private Fields

    /// <summary>
    /// Single lock shared by all the caching Resolve methods, so the contains-check and the insert
    /// on each dictionary happen as one step.
    /// </summary>
    private volatile object _syncRoot = new object();

    #endregion

    #region Constructors

    public RunMobileContainer( string currentDir, Version version, ILicenseManager licenseManager )
    {
      // Throws ArgumentNullException for a null directory, version or license manager before any
      // service is built.
      if ( currentDir == null ) throw new ArgumentNullException( "currentDir" );
      if ( version == null ) throw new ArgumentNullException( "version" );
      if ( licenseManager == null ) throw new ArgumentNullException( "licenseManager" );

      CurrentDir = currentDir;

      _licenseManager = licenseManager;
      // Taken once from the license manager and returned as-is by ResolveServerDateChecker.
      _serverDateChecker = _licenseManager.GetServerDateChecker();
      _dbCommands     = new SqLiteDbCommands( new DefaultCrud() );

      // Computed before the settings factory, which receives it.
      ScreenResolution = GetScreenResolution();

      _settingsRepository = new SettingsXmlRepository();
      // ResolveSettingsRepository only returns _settingsRepository, so it must be assigned on the
      // line above or the factory would receive null.
      _settingsFactory = new SettingsFactory( ResolveSettingsRepository(), version, currentDir, ScreenResolution );      
      
      _externalDataSource = new WcfDataSource();
      // These caches start empty; the Resolve methods add entries on demand and nothing here
      // removes them.
      _divisionDataSources = new Dictionary<string, IDivisionDataSource>();
      _spravDataSources = new Dictionary<Division, ISpravDataSource>();
      _badPriceDataSources = new Dictionary<Division, IBadPriceDataSource>();
      _incomeDataSources = new Dictionary<Division, IIncomeDataSource>();
      _outgoDataSources = new Dictionary<Division, IOutgoDataSource>();
      _inventoryDataSources = new Dictionary<Division, IInventoryDataSource>();
      _orderDataSources = new Dictionary<Division, IOrderDataSource>();
      
      _state = new DefaultState();
      _beeper = new Beeper();

      // Needs _settingsFactory already set. The factory is chosen from the raw device screen size,
      // not from the ScreenResolution computed above.
      _viewStateFactory = ResolutionViewFactory.Create(DeviceInfo.ScreenSize, ResolveSettingsFactory());
       
      _dialogPresenters = new Dictionary<Presenter, IDialogPresenter>();
      // The lambda runs on first access, by which time _viewStateFactory is set; no form is
      // created during construction.
      _f = new ObmeMex.Domain.Lazy<IMainForm>( () => ResolveViewStateFactory().Create() );
      _dialogFactory = new DialogFactory();

      _stateTransitionFactory  = new DefaultStateTransitionFactory();      
      // Starts at PageStart and needs both the view state factory and the transition factory to be
      // assigned above.
      _viewStateMachine        = new ViewStateMachine( ResolveViewStateFactory(), ResolveStateTransitionFactory(), ViewState.PageStart );

      _keyProvider            = new KeyProvider();

      _outgoHeaderService = new OutgoHeaderService();

      _defaultTextBoxBehaviourFactory   = new DefaultTextBoxBehaviourFactory();
      _scannerTextBoxBehaviourFactory   = new ScannerTextBoxBehaviourFactory();
      _defaultListViewBehaviourFactory  = new DefaultListViewBehaviourFactory();
      _scannerListViewBehaviourFactory  = new ScannerListViewBehaviourFactory();

      _executionContextFactory = new SqLiteExecutionContextFactory();
      // Built last because it takes the db commands, key provider and execution context factory
      // through Resolve calls that return those fields.
      _dbCreator = new SqLiteDbCreator( ResolveDbCommands(), ResolveKeyProvider(), ResolveExecutionContextFactory() );
    }

    #endregion

    #region Other Methods

    /// <summary>
    /// Maps the device screen size to a supported resolution and falls back to Resolution240. For
    /// example, 480x640 gives Resolution480, while 240x320, 480x800 and 320x240 all give
    /// Resolution240.
    /// </summary>
    private ScreenResolution GetScreenResolution()
    {
      var result = ScreenResolution.Resolution240;
      
      var screenSize = DeviceInfo.ScreenSize;

      if ( screenSize.Width == 240 )
      {
        if ( screenSize.Height == 320 )
          result = ScreenResolution.Resolution240;
      }
      else
      {
        if ( screenSize.Width == 480 && screenSize.Height == 640 )
          result = ScreenResolution.Resolution480;
      }

      return result;
    }

    #endregion
    #region Implementation of IRunMobileContainer

    public IBadPriceDataSource ResolveBadPriceDataSource( Division division )
    {
      if ( division == null ) throw new ArgumentNullException( "division" );

      IBadPriceDataSource result;
      lock ( _syncRoot )
      {
        // On first request the file path is built from freshly created settings. Later calls reuse
        // the cached instance, even if the database directory setting has since changed.
        if ( !_badPriceDataSources.ContainsKey( division ) )
        {
          var dbDirectory = division.GetDbDirectory( ResolveSettingsFactory().Create().DatabaseDirectoryPath );
          var dbFullFileName = Path.Combine( dbDirectory, "badprices.sqlite" );

          _badPriceDataSources[ division ] = new BadPriceDataSourceSqlite( ResolveDbCreator(), dbFullFileName );
        }

        result = _badPriceDataSources[ division ];
      }

      return result;
    }

    public IBeeper ResolveBeeper()
    {
      return _beeper;
    }

    public IDbCommands ResolveDbCommands()
    {
      return _dbCommands;
    }

    public IDbCreator ResolveDbCreator()
    {
      return _dbCreator;
    }

    public IDialogFactory ResolveDialogFactory()
    {
      return _dialogFactory;
    }

    public IDialogPresenter ResolveDialogPresenter( Presenter presenter )
    {
      lock ( _syncRoot )
      {
        if ( presenter != null )
        {
          // Add runs only when the key is absent and under the lock, so it cannot throw on a
          // duplicate key.
          if ( !_dialogPresenters.ContainsKey( presenter ) )
          {
            _dialogPresenters.Add( presenter, new DialogPresenter( ResolveDialogFactory(), presenter ) );
          }

          return _dialogPresenters[ presenter ];  
        }

        // A null presenter gets a new, uncached DialogPresenter with no owner on each call.
        return new DialogPresenter( ResolveDialogFactory(), null );
      }
    }

    public IDivisionDataSource ResolveDivisionDataSource( string fullFileName )
    {
      if ( fullFileName == null ) throw new ArgumentNullException( "fullFileName" );

      IDivisionDataSource result;
      lock ( _syncRoot )
      {
        // Unlike the per-division methods, the caller supplies the complete path, so no settings
        // are read and the cache key is the path itself.
        if ( !_divisionDataSources.ContainsKey( fullFileName ) )
        {
          _divisionDataSources[ fullFileName ] = new DivisionDataSourceSqlite( ResolveDbCreator(), fullFileName );
        }

        result = _divisionDataSources[ fullFileName ];
      }

      return result;
    }

    public IExecutionContextFactory ResolveExecutionContextFactory()
    {
      return _executionContextFactory;
    }

    public IExternalDataSource ResolveExternalDataSource()
    {
      return _externalDataSource;
    }

    public IIncomeDataSource ResolveIncomeDataSource( Division division )
    {
      if ( division == null ) throw new ArgumentNullException( "division" );

      IIncomeDataSource result;
      lock ( _syncRoot )
      {
        if ( !_incomeDataSources.ContainsKey( division ) )
        {
          // Income uses two files in the same division directory, the main income database and a
          // separate local one, and both are passed to one data source.
          var dbDirectory = division.GetDbDirectory( ResolveSettingsFactory().Create().DatabaseDirectoryPath );

          var fullFileName = Path.Combine( dbDirectory, "income.sqlite" );
          var localFullFileName = Path.Combine( dbDirectory, "income.local.sqlite" );

          _incomeDataSources[ division ] = new IncomeDataSourceSqlite( ResolveDbCreator(), fullFileName, localFullFileName );
        }

        result = _incomeDataSources[ division ];
      }

      return result;
    }

    public IInventoryDataSource ResolveInventoryDataSource( Division division )
    {
      if ( division == null ) throw new ArgumentNullException( "division" );

      IInventoryDataSource result;
      lock ( _syncRoot )
      {
        if ( !_inventoryDataSources.ContainsKey( division ) )
        {
          var dbDirectory = division.GetDbDirectory( ResolveSettingsFactory().Create().DatabaseDirectoryPath );
          var dbFullFileName = Path.Combine( dbDirectory, "inventory.sqlite" );

          _inventoryDataSources[ division ] = new InventoryDataSourceSqlite( ResolveDbCreator(), dbFullFileName );
        }

        result = _inventoryDataSources[ division ];
      }

      return result;
    }

    public IKeyProvider ResolveKeyProvider()
    {
      return _keyProvider;
    }

    public ILicenseManager ResolveLicenseManager()
    {
      return _licenseManager;
    }

    public IListViewBehaviourFactory ResolveListViewBehaviourFactory()
    {
      if ( Scanner.Current is NullScanner )
        return _scannerListViewBehaviourFactory;

      return _defaultListViewBehaviourFactory;
    }

    public IMainForm ResolveMainForm()
    {
      return _f.Value;
    }

    public IOrderDataSource ResolveOrderDataSource( Division division )
    {
      if ( division == null ) throw new ArgumentNullException( "division" );

      IOrderDataSource result;
      lock ( _syncRoot )
      {
        if ( !_orderDataSources.ContainsKey( division ) )
        {
          // Same lazy per-division pattern as the other data sources, with order.sqlite as the
          // file name.
          var dbDirectory = division.GetDbDirectory( ResolveSettingsFactory().Create().DatabaseDirectoryPath );
          var dbFullFileName = Path.Combine( dbDirectory, "order.sqlite" );

          _orderDataSources[ division ] = new OrderDataSourceSqlite( ResolveDbCreator(), dbFullFileName );
        }

        result = _orderDataSources[ division ];
      }

      return result;
    }

    public IOutgoDataSource ResolveOutgoDataSource( Division division )
    {
      if ( division == null ) throw new ArgumentNullException( "division" );

      IOutgoDataSource result;
      lock ( _syncRoot )
      {
        if ( !_outgoDataSources.ContainsKey( division ) )
        {
          var dbDirectory = division.GetDbDirectory( ResolveSettingsFactory().Create().DatabaseDirectoryPath );
          // Outgo keeps its data in a single outgo.sqlite file in the division directory.
          var dbFullFileName = Path.Combine( dbDirectory, "outgo.sqlite" );

          _outgoDataSources[ division ] = new OutgoDataSourceSqlite( ResolveDbCreator(), dbFullFileName );
        }

        result = _outgoDataSources[ division ];
      }

      return result;
    }

    public IOutgoHeaderService ResolveOutgoHeaderFactory()
    {
      return _outgoHeaderService;
    }

    public IServerDateChecker ResolveServerDateChecker()
    {
      return _serverDateChecker;
    }

    public ISettingsFactory ResolveSettingsFactory()
    {
      return _settingsFactory;
    }

    public ISettingsRepository ResolveSettingsRepository()
    {
      return _settingsRepository;
    }

    public ISpravDataSource ResolveSpravDataSource( Division division )
    {
      ISpravDataSource result;
      lock ( _syncRoot )
      {
        if ( !_spravDataSources.ContainsKey( division ) )
        {
          // The directory is resolved only when this division has no cached entry yet, so the
          // settings are read at most once per division.
          var dbDirectory = division.GetDbDirectory( ResolveSettingsFactory().Create().DatabaseDirectoryPath );
          var dbFullFileName = Path.Combine( dbDirectory, "sprav.sqlite" );

          _spravDataSources[ division ] = new SpravDataSourceSqlite( ResolveDbCreator(), dbFullFileName );
        }

        result = _spravDataSources[ division ];
      }

      return result;
    }

    public IState ResolveState()
    {
      return _state;
    }

    public IStateTransitionFactory ResolveStateTransitionFactory()
    {
      return _stateTransitionFactory;
    }

    public ITextBoxBehaviourFactory ResolveTextBoxBehaviourFactory()
    {
      if ( Scanner.Current is NullScanner )
        return _scannerTextBoxBehaviourFactory;
      return _defaultTextBoxBehaviourFactory;
    }

    /// <summary>
    /// Returns the factory chosen from the screen size at construction; it is never recomputed if
    /// the screen changes.
    /// </summary>
    public IViewStateFactory ResolveViewStateFactory()
    {
      return _viewStateFactory;
    }

    /// <summary>
    /// Every caller gets the one machine created in the constructor, which started at PageStart.
    /// </summary>
    public IViewStateMachine ResolveViewStateMachine()
    {
      return _viewStateMachine;
    }

    #endregion
  }
}

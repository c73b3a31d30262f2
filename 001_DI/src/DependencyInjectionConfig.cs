/*
 * Wires up the application's object graph. The constructor first registers shared services (the
 * given logger, resource fetcher, time wrapper and event notifier) in InstanceProvider. It then
 * builds the modules in dependency order: data access and entities first, then use cases from
 * both, then view models from all three. Each step is logged. Static helpers build the file
 * logger, the exception handler and the uninstall use case without needing an instance.
 * GetMainViewModel exposes the main view model that the view models module built.
 */
using System.IO;
using Data.Access;
using Domain.DataInterfaces;
using Domain.Entities;
using Domain.Interfaces;
using Domain.UseCases;
using Domain.Utils;
using Presentation.Interfaces;
using Presentation.ViewModels;
using Presentation.Localization;
using SetupCore;
using SetupLanbero.Tools;
using SetupLanbero.Tools.Logging;

namespace DI
{
  public class DependencyInjectionConfig
  {
    private static string _defaultLogFileName = "SynergyToolkit.log";
    private static string _defaultLogArchiveSuffix = ".old";
    /// <summary>
    /// Passed to ExceptionHandler by GetExceptionHandler as the sources whose exceptions are not
    /// ignorable.
    /// </summary>
    private static string[] _notIgnorableExceptionSources = new[]
    {
        "Presentation.ViewModels",
        "Presentation.Localization",
        "Domain.Utils",
        "Domain.UseCases",
        "Domain.Entities",
        "Data.Access",
        "ManagedTDK",
        "ManagedTDK.Interfaces"
    };

    private DataAccessModule _dataAccessModule;
    private EntitiesModule _entitiesModule;
    private UseCasesModule _useCasesModule;
    private ViewModelsModule _viewModelsModule;


    #region Public Methods

    public DependencyInjectionConfig(ILogger logger)
    {
      // The logger must be registered before any module is created, because the EntitiesModule
      // constructor reads InstanceProvider<ILogger>.Instance.
      InstanceProvider<ILogger>.Initialize(logger);
      InstanceProvider<IResourceFetcher>.Initialize(new ResourceFetcher());
      InstanceProvider<ITimeWrapper>.Initialize(new TimeWrapper());
      InstanceProvider<IEventNotifier>.Initialize(new EventNotifier());

      logger.InfoWithSeparator("Loading Modules");

      logger.InfoWithSeparator("Loading DataAccessModule");
      _dataAccessModule = new DataAccessModule();
      logger.Info("DataAccessModule Loaded");

      logger.InfoWithSeparator("Loading EntitiesModule");
      _entitiesModule = new EntitiesModule();
      logger.Info("EntitiesModule Loaded");

      logger.InfoWithSeparator("Loading UseCaseModule");
      // Use cases take the entities and data access modules, so both must already exist at this
      // point.
      _useCasesModule = new UseCasesModule(_entitiesModule, _dataAccessModule);
      logger.Info("UseCaseModule loaded");

      logger.InfoWithSeparator("Loading ViewModelsModule");
      // Created last because it depends on all three earlier modules.
      _viewModelsModule = new ViewModelsModule(_entitiesModule, _useCasesModule, _dataAccessModule);
      logger.Info("ViewModelsModule loaded");

      logger.Info("All Modules Loaded");
    }

    public IMainViewModel GetMainViewModel()
    {
      return _viewModelsModule.MainViewModel;
    }

    /// <summary>
    /// Static so that a logger can be built before the constructor, which requires one.
    /// </summary>
    public static ILogger GetLogger(string logDirPath)
    {
      var loggerConfig = GetLoggerConfig(logDirPath);
      var decoder = new ObjectDecoder();
      var formatter = new LogEntryFormatter(
      new[] {
        LogOutputField.UtcDateTime,
        LogOutputField.Module,
        LogOutputField.MESSAGE
      },
      new TimeWrapper(),
      "yyyy/MM/dd HH:mm:ss",
      "|");
      // This single file system instance is shared by the Logger and by the SecureDirectory and
      // SecureFile factories passed to it.
      var fileSystem = new SetupCore.SystemApi.FileSystem();

      return new Logger(
        loggerConfig,
        decoder,
        formatter,
        fileSystem,
        dir => new SecureDirectory(fileSystem, dir),
        fil => new SecureFile(fileSystem, fil));
    }

    public static IExceptionHandler GetExceptionHandler(ILogger logger)
    {
      return new ExceptionHandler(logger, new ResourceFetcher(), _notIgnorableExceptionSources);
    }

    public static IUninstallToolkitUseCase GetUninstallUseCase(ILogger logger)
    {
      // The installer provider is only created on the first call. Later calls reuse it, so their
      // logger reaches only the use case and not the InstallerLoggerWrapper.
      if (null == InstanceProvider<IAppInstallerProvider>.Instance)
      {
        InstanceProvider<IAppInstallerProvider>.Initialize(new AppInstallerProvider(new SetupCore.App.AppInstaller(new InstallerLoggerWrapper(logger))));
      }

      return new UninstallToolkitUseCase(InstanceProvider<IAppInstallerProvider>.Instance, logger);
    }
      #endregion
      #region Private Methods

    /// <summary>
    /// Returns <see cref="ILoggerConfig"/> object for logger config.
    /// </summary>
    private static LoggerConfig GetLoggerConfig(string logDirPath)
    {
      // Log file "SynergyToolkit.log" has archive name "SynergyToolkit.log.old", and
      // ArchiveAboveSize is 10 * 1024 * 1024 = 10,485,760 bytes.
      return new LoggerConfig()
      {
        LogDirPath = logDirPath,
        LogFileName = _defaultLogFileName,
        ArchiveFileName = _defaultLogFileName + _defaultLogArchiveSuffix,
        ArchiveAboveSize = 10 * 1024 * 1024,
      };
    }
    #endregion
  }
}

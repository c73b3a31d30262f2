/*
 * Turns the command line into a process exit code. Main parses and validates the switches, answers
 * -help, creates the file logger and hands over to Run. Run builds the resource extractor, the
 * repositories, the hardware and INF checks, and a SetupModel that maps each setup mode to its
 * list of setup procedures. A silent run executes that model directly and converts its result with
 * GetWindowsError. An interactive run goes through RunWizard, which builds the wizard with
 * StartWizard, blocks in App.Run and returns the code the wizard closed with. Exceptions raised
 * once the logger exists are logged and become INSTALL_FAILURE.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Interfaces;
using Interfaces.Config;
using Interfaces.EmbeddedResource;
using Interfaces.Repositories;
using Interfaces.SetupProcedures;
using Interfaces.ViewModels;
using SetupCore;
using SetupCore.App;
using SetupCore.Cim;
using SetupCore.Dism;
using SetupCore.Driver;
using SetupCore.DriverInjection;
using SetupCore.Hardware;
using SetupCore.Inf;
using SetupCore.Interfaces.Cim;
using SetupCore.Interfaces.Hardware;
using SetupCore.Interfaces.Inf;
using SetupCore.Interfaces.Logging;
using SetupCore.Interfaces.Platform;
using SetupCore.Interfaces.SystemApi;
using SetupCore.Platform;
using SetupCore.SystemApi;
using SetupLanbero.Config;
using SetupLanbero.EmbeddedResource;
using SetupLanbero.Repositories;
using SetupLanbero.SetupProcedures;
using SetupLanbero.Tools;
using SetupLanbero.Tools.Logging;
using ViewModels;

namespace SetupLanbero
{
    /// <summary>
    /// The setup's start. Reads and validates the command line, builds the setup's classes and
    /// either runs the setup silently, exiting with the result's code, or starts the wizard on its
    /// welcome step in its window, exiting with the code the wizard closes with.
    /// </summary>
    public static class Program
    {
        private const string LogArchiveSuffix = ".old";
        /// <summary>
        /// 10 * 1024 * 1024 is 10,485,760 bytes; it is passed to the logger config as
        /// ArchiveAboveSize, together with the ".old" archive file name.
        /// </summary>
        private const long LogArchiveAboveSize = 10 * 1024 * 1024;

        /// <summary>
        /// This returns a new array on each read. Config.Validate runs the rules in this order and
        /// stops at the first throw, so a driver/app conflict is reported before a missing EULA,
        /// and both before any path error.
        /// </summary>
        public static IEnumerable<IConfigValidationRule> ValidationRules => new IConfigValidationRule[]
        {
            new OnlyDriverOrOnlyAppRule(),
            new SilentModeEulaRule(),
            new PathsRule()
        };

        [STAThread]
        public static int Main(string[] args)
        {
            IConfig config;
            try
            {
                config = CommandLineParser.Parse(args, ValidationRules);
                config.Validate();
            }
            catch (SetupException ex)
            {
                Console.Error.WriteLine($"Invalid command line ({ex.InternalErrorCode}): {ex.Message}");
                Console.Error.WriteLine(Usage);
                // No logger exists yet, so parse and validation errors reach only the error
                // console.
                return (int)WindowsError.INVALID_COMMAND_LINE;
            }

            // Help is checked only after validation, so "-help -silent" without -accepteula still
            // fails as an invalid command line.
            if (config.SetupMode == SetupMode.Help)
            {
                Console.WriteLine(Usage);
                return (int)WindowsError.SUCCESS;
            }

            var fileSystem = new FileSystem();
            Logger logger;
            try
            {
                // Creating the logger can fail on its folder or file, or on a report path that
                // Path.GetFullPath cannot resolve; the setup then stops before doing anything
                // else.
                logger = CreateLogger(config, fileSystem);
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine($"Creating the setup log failed: {ex.Message} ({ex.GetBaseException().Message})");
                return (int)WindowsError.INSTALL_FAILURE;
            }

            // The logger is disposed after the exit code is chosen, whichever branch returns.
            using (logger)
            {
                try
                {
                    var exitCode = Run(config, fileSystem, logger);
                    logger.Info($"Setup exits with {exitCode} ({(int)exitCode})");
                    return (int)exitCode;
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "Setup failed");
                    Console.Error.WriteLine($"Setup failed, see {logger.LogPath}: {ex.Message}");
                    return (int)WindowsError.INSTALL_FAILURE;
                }
            }
        }

        private static string Usage =>
            "Usage: SetupLanbero [-silent -accepteula] [-onlydriver | -onlyapp] [-extract <folder>] [-log <folder>] [-report <file>] [-help]";

        private static Logger CreateLogger(IConfig config, IFileSystem fileSystem)
        {
            var loggerConfig = new LoggerConfig
            {
                LogDirPath = config.LogDirPath ?? Logger.GetDefaultLogDirectoryName(),
                LogFileName = Logger.DefaultLogFileName,
                ArchiveFileName = Logger.DefaultLogFileName + LogArchiveSuffix,
                ArchiveAboveSize = LogArchiveAboveSize,
                ReportFileSwitchUsed = config.ReportFileSwitch
            };

            // The report file names both the log's folder and its file.
            if (config.ReportFileSwitch)
            {
                // The report path is resolved against the current directory, so "-report
                // out\setup.log" writes setup.log into the out folder under it; PathsRule has
                // already ensured that the file name part is not empty.
                loggerConfig.LogDirPath = Path.GetDirectoryName(Path.GetFullPath(config.LogFilePath));
                loggerConfig.LogFileName = Path.GetFileName(config.LogFilePath);
            }

            var formatter = new LogEntryFormatter(new[] { LogOutputField.DATE_TIME, LogOutputField.LEVEL, LogOutputField.MESSAGE });
            return new Logger(loggerConfig, new ObjectDecoder(), formatter, fileSystem,
                dir => new SecureDirectory(fileSystem, dir),
                file => new SecureFile(fileSystem, file));
        }

        private static WindowsError Run(IConfig config, IFileSystem fileSystem, ILogger logger)
        {
            logger.Info($"Setup started: mode {config.SetupMode}, silent {config.SilentMode}, only driver {config.OnlyDriver}, only app {config.OnlyApp}");

            var extractor = new EmbeddedResourceExtractor(typeof(Program).Assembly);
            // The bundle directory lives until Run returns, which for the wizard is after the
            // window has closed, so packages unpacked into it stay on disk for every step.
            using var bundleDirectory = new SecureDirectory(fileSystem);

            var cimHelper = new CimHelper(logger);
            var hardwareChecker = new HardwareChecker(logger, cimHelper);
            var infChecker = new InfChecker(logger, hardwareChecker);
            var infRepository = new InfRepository(new InfParser(fileSystem, targetOs => new InfTargetOsVersion(targetOs)), logger);
            var driverRepository = new DriverRepository(extractor, fileSystem, logger);
            var appRepository = new AppRepository(extractor, fileSystem, logger);
            var clientAppRepository = new ClientAppRepository(extractor, fileSystem, logger);

            // Driver packages are loaded in every mode, before the INF repository, because the INF
            // repository loads from the driver repository.
            driverRepository.LoadPackages(bundleDirectory);
            infRepository.Load(driverRepository);

            // Platform detection runs at most once, and only when a driver procedure or the wizard
            // first asks for it; without an NvmeMpDocument, the configuration is returned with no
            // detection done.
            var platformConfiguration = new Lazy<IPlatformConfiguration>(() =>
            {
                var platform = new PlatformConfiguration(hardwareChecker);
                if (infRepository.NvmeMpDocument != null)
                {
                    platform.DetectPlatformConfiguration(infRepository.NvmeMpDocument);
                    logger.Info($"Platform: compatible device found {platform.CompatibleDeviceFound}, OS supported {platform.IsOsSupported}, version change {platform.VersionChange}");
                }

                return platform;
            });

            // The driver and app procedures share one lazily built set of installers; the
            // DriverInjector is passed as a factory, so each call of it creates a new injector.
            var methods = new Lazy<IBaseSetupProcedureMethods>(() => new BaseSetupProcedureMethods(
                logger,
                new DriverInstaller(logger, new NewdevLibWrapper()),
                () => new DriverInjector(logger, fileSystem, cimHelper,
                    dir => new SecureDirectory(fileSystem, dir),
                    file => new SecureFile(fileSystem, file),
                    new DismApi()),
                new AppInstaller(logger),
                new RedistInstaller(logger)));

            // Procedures are created per call, so each run of the setup model gets new procedure
            // objects that still share the lazy platform configuration and methods.
            Func<ISetupProcedure> driverProcedure = () => new DriverSetupProcedure(logger, driverRepository, infRepository, platformConfiguration.Value, methods.Value);
            Func<ISetupProcedure> appProcedure = () => new AppSetupProcedure(logger, appRepository, methods.Value);

            // FullInstallation runs the driver procedure before the app procedure, and the
            // extraction mode reads its target folder from the config it is given.
            var setupModel = new SetupModel(logger, new Dictionary<SetupMode, Func<IConfig, IEnumerable<ISetupProcedure>>>
            {
                [SetupMode.InstallDrivers] = _ => new[] { driverProcedure() },
                [SetupMode.InstallApp] = _ => new[] { appProcedure() },
                [SetupMode.FullInstallation] = _ => new[] { driverProcedure(), appProcedure() },
                [SetupMode.ExtractDrivers] = c => new ISetupProcedure[]
                {
                    new ExtractDriversSetupProcedure(logger, driverRepository) { DestinationRootDirectory = c.ExtractDriversRootPath }
                },
                [SetupMode.ClientAppInstallation] = _ =>
                {
                    // The client app bundles are unpacked only when this mode's procedure list is
                    // built, not during startup.
                    clientAppRepository.LoadBundles(bundleDirectory);
                    return new[] { new ClientAppSetupProcedure(logger, clientAppRepository) };
                }
            });

            // The wizard shows the app's version on its welcome step, so it always needs the app.
            if (!config.SilentMode || (config.SetupMode != SetupMode.ExtractDrivers && config.SetupMode != SetupMode.InstallDrivers))
            {
                // For example, "-silent -accepteula -onlydriver" skips unpacking the app zip,
                // while every run with the window unpacks it.
                appRepository.LoadBundles(bundleDirectory);
            }

            if (config.SilentMode)
            {
                setupModel.ProgressChanged += (_, progress) => logger.Info($"Progress {progress}%");
                // This blocks until the whole setup finishes, and progress is written only to the
                // log.
                var result = setupModel.RunSetup(config).GetAwaiter().GetResult();
                logger.Info($"Setup result: successful {result.IsSuccessful}, need reboot {result.NeedReboot}, errors: {string.Join(", ", result.Errors)}");
                return GetWindowsError(result);
            }

            return RunWizard(config, logger, extractor, setupModel, platformConfiguration, appRepository, infRepository, infChecker, hardwareChecker, cimHelper);
        }

        /// <summary>
        /// The exit code of a setup result: failure, success needing a reboot, or plain success.
        /// </summary>
        public static WindowsError GetWindowsError(ISetupResult result)
        {
            // A failed result gives INSTALL_FAILURE even if it also asks for a reboot.
            if (!result.IsSuccessful)
            {
                return WindowsError.INSTALL_FAILURE;
            }

            return result.NeedReboot ? WindowsError.SUCCESS_REBOOT_REQUIRED : WindowsError.SUCCESS;
        }

        private static WindowsError RunWizard(IConfig config, ILogger logger, IEmbeddedResourceExtractor extractor, ISetupModel setupModel,
            Lazy<IPlatformConfiguration> platformConfiguration, IAppRepository appRepository, IInfRepository infRepository,
            IInfChecker infChecker, IHardwareChecker hardwareChecker, ICimHelper cimHelper)
        {
            // The close callback sets this before calling Application.Exit, so once App.Run
            // returns it holds the code the wizard chose.
            WindowsError? closeCode = null;
            var mainViewModel = StartWizard(config, logger, extractor, setupModel, platformConfiguration, appRepository, infRepository,
                infChecker, hardwareChecker, new Lazy<ISystemRestartApi>(() => new SystemRestartApi(cimHelper, logger)), code =>
                {
                    closeCode = code;
                    Microsoft.UI.Xaml.Application.Current.Exit();
                }, out _);

            logger.Info($"Setup window opens on {mainViewModel.CurrentStep.DataTemplate}");
            App.Run(mainViewModel);
            // If the close callback never ran, the current step's close reason supplies the exit
            // code.
            return closeCode ?? mainViewModel.CurrentStep.CloseReason.CloseRetCode;
        }

        /// <summary>
        /// Builds the wizard and moves it to the welcome step, or to the failed step when the
        /// welcome step cannot be built. closeAction receives the exit code when the wizard closes.
        /// </summary>
        public static MainViewModel StartWizard(IConfig config, ILogger logger, IEmbeddedResourceExtractor extractor, ISetupModel setupModel,
            Lazy<IPlatformConfiguration> platformConfiguration, IAppRepository appRepository, IInfRepository infRepository,
            IInfChecker infChecker, IHardwareChecker hardwareChecker, Lazy<ISystemRestartApi> systemRestartApi,
            Action<WindowsError> closeAction, out IWizardRouter router)
        {
            var mainViewModel = new MainViewModel(closeAction);
            // Logs every change of CurrentStep that is raised through PropertyChanged.
            mainViewModel.PropertyChanged += (_, e) =>
            {
                if (e.PropertyName == nameof(MainViewModel.CurrentStep))
                {
                    logger.Info($"Wizard step: {mainViewModel.CurrentStep.DataTemplate}");
                }
            };

            var errorCodesHandler = new ErrorCodesHandler();
            // The licence loaders read their text synchronously on first use, and the same
            // ErrorCodesHandler instance goes to both the factory and the router.
            var factory = new SetupStepViewModelsFactory(
                new Lazy<ISetupModel>(() => setupModel),
                new Lazy<ILicenseLoader>(() =>
                {
                    var loader = new LicenseLoader(extractor);
                    loader.LoadLicenseAsync().GetAwaiter().GetResult();
                    return loader;
                }),
                new Lazy<ITelemetryLicenseLoader>(() =>
                {
                    var loader = new TelemetryLicenseLoader(extractor);
                    loader.LoadLicenseAsync().GetAwaiter().GetResult();
                    return loader;
                }),
                systemRestartApi,
                platformConfiguration,
                logger,
                typeof(Program).Assembly.GetName().Version,
                appRepository,
                infRepository,
                infChecker,
                hardwareChecker,
                new Lazy<IErrorCodesHandler>(() => errorCodesHandler));

            // The router is given the main view model's SwitchStep and InvokeApplicationClose as
            // delegates, so its step changes and close requests go through MainViewModel.
            var wizardRouter = new WizardRouter(factory, config, errorCodesHandler, mainViewModel.SwitchStep, mainViewModel.InvokeApplicationClose);
            try
            {
                // Any exception from moving to the welcome step is logged and routed to the error
                // step, so App.Run still gets a window to show instead of Main taking its failure
                // path.
                wizardRouter.MoveToStep(wizardRouter.WelcomeViewModel);
            }
            catch (Exception ex)
            {
                logger.Error(ex, "Starting the wizard failed");
                wizardRouter.MoveToErrorStep(ex);
            }

            // The router is handed back through the out parameter; RunWizard discards it.
            router = wizardRouter;
            return mainViewModel;
        }
    }
}

/*
 * Builds every use case the application exposes and hands each out through get-only properties,
 * wiring each one to the device mapper, feature executor and other services from the entities and
 * data access modules. The constructor reads the logger, event notifier and app installer provider
 * from InstanceProvider and registers the MSIX package identity there. It then creates the use
 * cases in a fixed order, because later ones receive earlier ones as dependencies. Per-device
 * operations are not built up front; factory delegates in fields and the private Get...Creator
 * methods produce them on demand, asking the feature executor for a fresh feature on each call.
 */
using Domain.DataInterfaces;
using Domain.Entities;
using Domain.Interfaces;
using Domain.PresentationInterfaces;
using Domain.Utils;
using Domain.UseCases;
using Presentation.ViewModels;
using Presentation.Views;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Xml;
using Windows.ApplicationModel;
using Data.Access;

namespace DI
{
    /// <summary>
    /// Holds one instance of each use case for the lifetime of the module; the properties below are
    /// only assigned in the constructor, so consumers may keep the references they read.
    /// </summary>
    class UseCasesModule
    {
        /// <summary>
        /// Opens a new writer for each export; StreamWriter(string) creates the file or overwrites
        /// an existing one, and the caller owns the writer and must dispose it to flush its
        /// contents.
        /// </summary>
        static Func<string, TextWriter> StreamWriterCreator = (filepath) => new StreamWriter(filepath);
        /// <summary>
        /// Shared by every ExclusiveRunnableUseCase built below, so each feature run reports
        /// passed, canceled, category and code through the same result type.
        /// </summary>
        static Func<bool, bool, int, int, IFeatureResult> FeatureResultCreator = (isPassed, isCanceled, resultCategory, resultCode) => new FeatureResult(isPassed, isCanceled, resultCategory, resultCode);
        IRestartProvider _restartProvider;
        private EntitiesModule _entitiesModule;
        private DataAccessModule _dataAccessModule;

        /// <summary>
        /// Built once in the constructor and shared by GetSmartStatusUseCase and by every NVMe
        /// validator returned from GetValidateDiskTemperatureUseCase.
        /// </summary>
        private NvmeDiskTemperatureThresholdProvider _nvmeDiskTemperatureThresholdProvider;
        private SataDiskTemperatureThresholdProvider _sataDiskTemperatureThresholdProvider;

        /// <summary>
        /// Unlike the SATA creator, the temperature source is supplied by the caller rather than
        /// built here; the counter receives the logger held by InstanceProvider.
        /// </summary>
        public Func<ILogger, IDiskTemperatureProvider, IDiskPerformanceCounter> NVMeDiskTemperatureCounterCreator = (logger, temperatureProvider) =>
            new DiskTemperatureCounter(InstanceProvider<ILogger>.Instance, temperatureProvider);
        /// <summary>
        /// Reads the disk's temperature through a WmiObjectProvider built per call; the disk index
        /// is cast from uint to int for that provider.
        /// </summary>
        public Func<ILogger, uint, IDiskPerformanceCounter> SataDiskTemperatureCounterCreator = (logger, diskIndex) =>
            new DiskTemperatureCounter(InstanceProvider<ILogger>.Instance, new WmiObjectProvider((int)diskIndex, new WmiTemperatureExtractor()));

        /// <summary>
        /// Passed to ShowFastLaneContainerUseCase so it can build a separate FastLane runner per
        /// device, each raising events through the InstanceProvider event notifier.
        /// </summary>
        Func<IFastLaneDataProvider, ILogger, uint, IPerformFastLaneUseCase> PerformFastLaneUseCaseCreator = (fastLaneDataProvider, logger, deviceNumber) =>
        new PerformFastLaneUseCase(fastLaneDataProvider, logger, deviceNumber, InstanceProvider<IEventNotifier>.Instance);
        /// <summary>
        /// Lets ShowUserOverprovisioningUseCase block a list of drives under a feature name it
        /// chooses; the per-feature creators at the bottom each block one drive with a fixed name.
        /// </summary>
        Func<List<uint>, FeatureName, IBlockingOperationUseCase> BlockingOperationUseCaseCreator = (driveNumbers, featureName) => new
            BlockingOperationUseCase(InstanceProvider<IEventNotifier>.Instance, driveNumbers, InstanceProvider<ILogger>.Instance, featureName);

        Func<ICreateCsvDocument> CreateCsvDocumentCreator = () => new CreateCsvDocument();
        Func<ICreateHtmlDocument> CreateHtmlDocumentCreator = () => new CreateHtmlDocument();
        Func<string, bool, long, string, string, IHintEntity> HintEntityCreator = (path, isFolder, size, name, extenstion) => new HintEntity(path, isFolder, size, name, extenstion);
        Func<bool, CustomizeFastLaneStatus, IEnumerable<IPartitionEntity>, ICustomizeFastLaneEntity> CustomizeFastLaneEntityCreator = (canRun, state, partitions) => new CustomizeFastLaneEntity(canRun, state, partitions);

        /// <summary>
        /// Passed down to ShowCustomizeFastLaneUseCase, which supplies the file wrapper and hint
        /// factories it was given itself; the event notifier is bound here from InstanceProvider.
        /// </summary>
        Func<ICustomizeFastLaneDataProvider, ILogger, Func<string, IFileSystemInfoWrapper>, Func<string, bool, long, string, string, IHintEntity>, uint, IPerformCustomizeFastLaneUseCase> PerformCustomizeFastLaneUseCaseCreator =
         (dataProvider, logger, fileSystemInfoWrapper, hintCreator, deviceNumber) => new PerformCustomizeFastLaneUseCase(dataProvider, logger, fileSystemInfoWrapper, hintCreator, InstanceProvider<IEventNotifier>.Instance, deviceNumber);

        public UseCasesModule(EntitiesModule entitiesModule, DataAccessModule dataAccessModule)
        {
            _entitiesModule = entitiesModule;
            _dataAccessModule = dataAccessModule;

            _restartProvider = new RestartProvider();

            // The logger comes from InstanceProvider, so it must be set up there before this
            // module is constructed.
            var logger = InstanceProvider<ILogger>.Instance;

            // Package.Current is only available when the process runs with package identity, so
            // constructing this module outside a packaged app fails at this point.
            string pub = Package.Current.Id.Publisher;
            string name = Package.Current.Id.Name;
            PackageVersion version = Package.Current.Id.Version;

            Version currentAppVersion = new Version((int)version.Major, (int)version.Minor, (int)version.Build, (int)version.Revision);

            // Must run before CheckForToolkitUpdateUseCase is built, because that use case is
            // given the instance read back from InstanceProvider<IMsixPackageEntity>.
            InstanceProvider<IMsixPackageEntity>.Initialize(new MsixPackageEntity(pub, name, currentAppVersion));

            TransferSpeedConverter = new TransferSpeedConverter();
            // Every construction step is followed by a log entry, so if the constructor throws,
            // the last "created" message shows how far it got.
            logger.Info($"{nameof(TransferSpeedConverter)} created");

            TemperatureConverter = new TemperatureConverter();
            logger.Info($"{nameof(TemperatureConverter)} created");

            ExportDataUseCase = new ExportDataUseCase(logger, StreamWriterCreator, CreateCsvDocumentCreator, CreateHtmlDocumentCreator);
            logger.Info($"{nameof(ExportDataUseCase)} created");

            SaveLoadAppSettingsUseCase = new SaveLoadAppSettingsUseCase(new AppSettingsStore(), logger);
            logger.Info($"{nameof(SaveLoadAppSettingsUseCase)} created");

            // Needs the feature executor to query the drive, whereas the SATA provider below is
            // built with no dependencies.
            _nvmeDiskTemperatureThresholdProvider = new NvmeDiskTemperatureThresholdProvider(logger, _dataAccessModule.FeatureExecutor);
            logger.Info($"{nameof(NvmeDiskTemperatureThresholdProvider)} created");
            _sataDiskTemperatureThresholdProvider = new SataDiskTemperatureThresholdProvider();
            logger.Info($"{nameof(SataDiskTemperatureThresholdProvider)} created");

            GetSmartStatusUseCase = new GetSmartStatusUseCase(_nvmeDiskTemperatureThresholdProvider, logger);
            logger.Info($"{nameof(GetSmartStatusUseCase)} created");

            // Must be assigned before ShowSmartInfoUseCase is built, which receives this instance;
            // moving it later would pass null, since the property is unset until this line.
            PerformDeviceSmartUseCase = new PerformDeviceSmartUseCase(logger,
            _dataAccessModule.FeatureExecutor);
            logger.Info($"{nameof(PerformDeviceSmartUseCase)} created");

            GetDiagnosticScanResultsUseCase = new GetDiagnosticScanResultsUseCase(logger, _dataAccessModule.FeatureExecutor);
            logger.Info($"{nameof(GetDiagnosticScanResultsUseCase)} created");

            // Combines device mapper output with the storage device model factory from the
            // entities module.
            ShowDriveInfoUseCase = new ShowDriveInfoUseCase(logger, _dataAccessModule.DeviceMapper, _entitiesModule.StorageDeviceModelCreator);
            logger.Info($"{nameof(ShowDriveInfoUseCase)} created");

            // The entity factory creates a new SystemInformationEntity on each call rather than
            // sharing one.
            ShowSytemInfoUseCase = new ShowSystemInfoUseCase(logger, _dataAccessModule.FeatureExecutor, () => new SystemInformationEntity());
            logger.Info($"{nameof(ShowSystemInfoUseCase)} created");

            ShowSmartInfoUseCase = new ShowSmartInfoUseCase(logger, _dataAccessModule.DeviceMapper, _entitiesModule.StorageSmartModelCreator, PerformDeviceSmartUseCase);
            logger.Info($"{nameof(ShowSmartInfoUseCase)} created");

            ShowIdentifyUseCase = new ShowIdentifyUseCase(logger, _dataAccessModule.DeviceMapper,
            _dataAccessModule.FeatureExecutor);
            logger.Info($"{nameof(ShowIdentifyUseCase)} created");

            ShowFastLaneContainerUseCase = new ShowFastLaneContainerUseCase(logger,
                _dataAccessModule.DeviceMapper, _dataAccessModule.FeatureExecutor, PerformFastLaneUseCaseCreator);
            logger.Info($"{nameof(ShowFastLaneContainerUseCase)} created");

            // Receives a factory rather than a runner, so each device gets its own exclusive
            // clear-write-cache run from GetClearWriteCacheUseCaseCreator.
            ShowClearWriteCacheUseCase = new ShowClearWriteCacheUseCase(logger,
            _dataAccessModule.DeviceMapper, GetClearWriteCacheUseCaseCreator());
            logger.Info($"{nameof(ShowClearWriteCacheUseCase)} created");

            // Assembly.GetEntryAssembly() returns the application's entry executable, and can
            // return null when the process was started from unmanaged code.
            AboutInfoUseCase = new ShowAboutInfoUseCase(logger, _dataAccessModule.ThirdPartyAssemblyInfo, _entitiesModule.CopyrightNoticeEntityCreator,
            Assembly.GetEntryAssembly(), _entitiesModule.ApplicationInfoEntityCreator, _dataAccessModule.TdkVersion, _dataAccessModule.AssemblyLoadCreator);
            logger.Info($"{nameof(ShowAboutInfoUseCase)} created");

            DiagnosticScanUseCase = new DiagnosticScanUseCase(logger, _dataAccessModule.DeviceMapper, GetDiagnosticScanUseCaseCreator());
            logger.Info($"{nameof(DiagnosticScanUseCase)} created");

            RestartSystemUseCase = new RestartSystemUseCase(logger, _restartProvider, new SystemEnvironment());
            logger.Info($"{nameof(RestartSystemUseCase)} created");

            // The TrimEntity factory pairs a device number with its trim data, and the runner
            // factory is keyed by device number rather than by device DTO.
            ShowTrimUseCase = new ShowTrimUseCase(logger,
                _dataAccessModule.DeviceMapper, _dataAccessModule.FeatureExecutor, GetTrimUseCaseCreator(), (devcieNumber, trimDto) => new TrimEntity(devcieNumber, trimDto));
            logger.Info($"{nameof(ShowTrimUseCase)} created");

            SetTrimSchedulerUseCase = new TrimSchedulerUseCase(logger,
            _dataAccessModule.FeatureExecutor, _dataAccessModule.DeviceMapper);
            logger.Info($"{nameof(TrimSchedulerUseCase)} created");

            ShowSecureEraseUseCase = new ShowSecureEraseContainerUseCase(logger, _dataAccessModule.DeviceMapper, GetSecureEraseUseCaseCreator());
            logger.Info($"{nameof(ShowSecureEraseContainerUseCase)} created");

            RescanUseCase = new RescanUseCase(logger, _dataAccessModule.DeviceMapper);
            logger.Info($"{nameof(RescanUseCase)} created");

            // Asks the feature executor for its driver API provider at construction time;
            // ShowDriverInfoUseCase below makes the same call.
            PerformDriverUpdateUseCase = new PerformDriverUpdateUseCase(logger, dataAccessModule.FeatureExecutor.GetDriverApiProvider(), InstanceProvider<IEventNotifier>.Instance);
            logger.Info($"{nameof(PerformDriverUpdateUseCase)} created");

            AppRestartUseCase = new AppRestartUseCase(logger, _dataAccessModule.AppRestartProvider);
            logger.Info($"{nameof(AppRestartUseCase)} created");

            // AppRestartUseCase is assigned just above and is passed in so a toolkit update can
            // restart the application; that assignment must stay ahead of this line.
            PerformToolkitUpdateUseCase = new PerformToolkitUpdateUseCase(InstanceProvider<IAppInstallerProvider>.Instance, dataAccessModule.ToolkitUpateProvider, logger, AppRestartUseCase);
            logger.Info($"{nameof(PerformToolkitUpdateUseCase)} created");

            // Reads the same package version as currentAppVersion, here only to log it.
            PackageVersion versionEx = Package.Current.Id.Version;

            Version currentVersion = new Version((int)versionEx.Major, (int)versionEx.Minor, (int)versionEx.Build, (int)versionEx.Revision);
            logger.Info($"Current App version:{currentVersion}");
            // The XML factory parses text with XmlDocument.LoadXml, which throws XmlException on
            // malformed input; the next two factories build package and update entities from
            // values the use case supplies.
            CheckForToolkitUpdateUseCase = new CheckForToolkitUpdateUseCase(logger, dataAccessModule.HttpClientProvider, InstanceProvider<IMsixPackageEntity>.Instance, (xmlText) =>
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.LoadXml(xmlText);

                return xmlDocument;
            }, (publisher, packageName, version) => new MsixPackageEntity(publisher, packageName, version), (currentVersion, onlineVersion, status, installerUrl, msixUrl) => new ToolkitUpdateEntity(currentVersion,
            onlineVersion, status, installerUrl, msixUrl), dataAccessModule.ToolkitInstallerLocation,
            dataAccessModule.ToolkitAppInstallerName);
            logger.Info($"{nameof(CheckForToolkitUpdateUseCase)} created");

            // The DriverEntity factory combines a device DTO with a driver version and provider
            // type supplied by the use case.
            ShowDriverInfoUseCase = new ShowDriverInfoUseCase(logger,
            _dataAccessModule.DeviceMapper, (storageDeviceDto, version, providerType) => new DriverEntity(storageDeviceDto, version, providerType), _dataAccessModule.FeatureExecutor.GetDriverApiProvider());
            logger.Info($"{nameof(ShowDriverInfoUseCase)} created");

            // Gets the single-device UOP creator, the UOP entity factory and the multi-drive
            // blocking creator, so it can both run and describe overprovisioning.
            ShowUserOverprovisioningUseCase = new ShowUserOverprovisioningUseCase(logger,
                _dataAccessModule.DeviceMapper, _dataAccessModule.FeatureExecutor, GetPerformUopUseCaseCreator(), GetUopEntityCreator(), BlockingOperationUseCaseCreator);

            logger.Info($"{nameof(ShowUserOverprovisioningUseCase)} created");
            // The path factory wraps both a FileInfo and a FileInfoWrapper for the same path;
            // constructing a FileInfo does not require the file to exist.
            ShowCustomizeFastLaneUseCase = new ShowCustomizeFastLaneUseCase(
            _dataAccessModule.DeviceMapper, _dataAccessModule.FeatureExecutor,
            logger, (path) => new FileSystemInfoWrapper(new FileInfo(path), new FileInfoWrapper(path)),
            HintEntityCreator, CustomizeFastLaneEntityCreator, PerformCustomizeFastLaneUseCaseCreator,
            (partitionDto) => new PartitionEntity(partitionDto));
            logger.Info($"{nameof(ShowCustomizeFastLaneUseCase)} created");

            // Reuses the ShowDriveInfoUseCase instance created earlier, so this must be built
            // after that property is assigned.
            ShowRaidUseCase = new
            ShowRaidUseCase(ShowDriveInfoUseCase, new RaidEntityFactory(
                (dto, members) => new RaidEntity(dto, members)), _dataAccessModule.DeviceMapper, logger);

            PerformRaidBootUseCase = new PerformRaidBootUseCase(_dataAccessModule.FeatureExecutor, logger);

            // Unlike the single-drive runners, this blocking factory takes the list of drive ids
            // involved in the RAID operation and tags the block as FeatureName.RAID.
            RaidOperationUseCase = new RaidOperationUseCase(logger, _dataAccessModule.FeatureExecutor,
                _dataAccessModule.DeviceMapper,
                     (driveIds) => new BlockingOperationUseCase(InstanceProvider<IEventNotifier>.Instance, driveIds, InstanceProvider<ILogger>.Instance, FeatureName.RAID),
                  (volumeId, progress, migrationType, isComplete) => new RaidMigrationDto(volumeId, progress, migrationType, isComplete));
        }


        public IPerformDeviceSmartUseCase PerformDeviceSmartUseCase { get; }
        public IGetSmartStatusUseCase GetSmartStatusUseCase { get; }
        public IShowDriveInfoUseCase ShowDriveInfoUseCase { get; }
        public IShowSystemInfoUseCase ShowSytemInfoUseCase { get; }
        public IShowSmartInfoUseCase ShowSmartInfoUseCase { get; }
        public IShowIdentifyUseCase ShowIdentifyUseCase { get; }
        public IShowFastLaneContainerUseCase ShowFastLaneContainerUseCase { get; }
        public IShowClearWriteCacheUseCase ShowClearWriteCacheUseCase { get; }

        public IShowAboutInfoUseCase AboutInfoUseCase { get; }
        public IShowDiagnosticScanUseCase DiagnosticScanUseCase { get; }
        public IRestartSystemUseCase RestartSystemUseCase { get; }
        public IShowTrimUseCase ShowTrimUseCase { get; }
        public ITrimSchedulerUseCase SetTrimSchedulerUseCase { get; }
        public IShowSecureEraseContainerUseCase ShowSecureEraseUseCase { get; }
        public ITransferSpeedConverter TransferSpeedConverter { get; }
        public ITemperatureConverter TemperatureConverter { get; }


        public IExportDataUseCase ExportDataUseCase { get; }
        public ISaveLoadAppSettingsUseCase SaveLoadAppSettingsUseCase { get; }
        public IGetDiagnosticScanResultsUseCase GetDiagnosticScanResultsUseCase { get; }


        public IRescanUseCase RescanUseCase { get; }
        public IShowDriverInfoUseCase ShowDriverInfoUseCase { get; }
        public IPerformDriverUpdateUseCase PerformDriverUpdateUseCase { get; }
        public IPerformToolkitUpdateUseCase PerformToolkitUpdateUseCase { get; }
        public ICheckForToolkitUpdateUseCase CheckForToolkitUpdateUseCase { get; }
        public IAppRestartUseCase AppRestartUseCase { get; }
        public IShowUserOverprovisioningUseCase ShowUserOverprovisioningUseCase { get; }
        public IShowCustomizeFastLaneUseCase ShowCustomizeFastLaneUseCase { get; }
        public IShowRaidUseCase ShowRaidUseCase { get; }
        public IPerformRaidBootUseCase PerformRaidBootUseCase { get; }
        public IRaidOperationUseCase RaidOperationUseCase { get; }
        /// <summary>
        /// Each read creates a new FileSystem whose factory wraps a path the same way as the
        /// customize FastLane path factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public IFileSystem FileSystem => new FileSystem((file) => new FileSystemInfoWrapper(new FileInfo(file), new FileInfoWrapper(file)));
        /// <summary>
        /// Returns a factory rather than a use case; the NVMe or SATA choice is fixed at this call,
        /// and every validator the factory makes shares the module's threshold provider for that
        /// kind of disk.
        /// </summary>
        public Func<uint, IValidateDiskTemperatureUseCase> GetValidateDiskTemperatureUseCase(bool isNvme)
        {
            if (isNvme)
                return (uint deviceNumber) => new ValidateDiskTemperatureUseCase(deviceNumber, _nvmeDiskTemperatureThresholdProvider);
            else
                return (uint deviceNumber) => new ValidateDiskTemperatureUseCase(deviceNumber, _sataDiskTemperatureThresholdProvider);
        }
        /// <summary>
        /// Fetches the overprovisioning data provider for the device from the feature executor on
        /// every call, so each returned use case is new and bound to that device.
        /// </summary>
        public IPerformUserOverprovisioningUseCase GetPerformUserOverprovisioningUse(uint deviceNumber)
        {
            return GetPerformUopUseCaseCreator().Invoke(_dataAccessModule.FeatureExecutor.GetUopDataProvider(deviceNumber), InstanceProvider<ILogger>.Instance, deviceNumber);
        }
        private Func<IUserOverprovisioningProvider, ILogger, uint, IPerformUserOverprovisioningUseCase> GetPerformUopUseCaseCreator()
        {
            return (userOverprovisioningProvider, logger, deviceNumber) => new PerformUserOverprovisioningUseCase(userOverprovisioningProvider, logger, deviceNumber, InstanceProvider<IEventNotifier>.Instance);
        }
        /// <summary>
        /// Each invocation asks the feature executor for a new clear-write-cache feature for the
        /// device and wraps it so that only that one device is marked blocked while it runs.
        /// </summary>
        private Func<IStorageDeviceDto, IExclusiveRunnableUseCase> GetClearWriteCacheUseCaseCreator()
        {
            return (IStorageDeviceDto deviceDto) =>
            {
                IRunningFeature runningFeature = _dataAccessModule.FeatureExecutor.GetClearWriteCacheFeature(deviceDto);

                return new ExclusiveRunnableUseCase(InstanceProvider<ILogger>.Instance, runningFeature, FeatureResultCreator, deviceDto.DeviceNumber,
                new BlockingOperationUseCase(InstanceProvider<IEventNotifier>.Instance, new List<uint>() { deviceDto.DeviceNumber }, InstanceProvider<ILogger>.Instance, FeatureName.ClearWriteCache));
            };
        }
        /// <summary>
        /// Follows the same pattern as the clear-write-cache creator; the scan type is forwarded to
        /// the feature executor, and the block is tagged DiagnosticScan.
        /// </summary>
        private Func<IStorageDeviceDto, DiagnosticScanType, IExclusiveRunnableUseCase> GetDiagnosticScanUseCaseCreator()
        {
            return (IStorageDeviceDto deviceDto, DiagnosticScanType scanType) => {
                IRunningFeature runningFeature = _dataAccessModule.FeatureExecutor.GetDiagnosticScanFeature(deviceDto, scanType);
                return new ExclusiveRunnableUseCase(InstanceProvider<ILogger>.Instance, runningFeature, FeatureResultCreator, deviceDto.DeviceNumber,
                new BlockingOperationUseCase(InstanceProvider<IEventNotifier>.Instance, new List<uint>() { deviceDto.DeviceNumber }, InstanceProvider<ILogger>.Instance, FeatureName.DiagnosticScan));
            };
        }

        /// <summary>
        /// Keyed by device number alone, so a trim can be started without a device DTO; the block
        /// is tagged Trim.
        /// </summary>
        private Func<uint, IExclusiveRunnableUseCase> GetTrimUseCaseCreator()
        {
            return (uint deviceNumber) => {
                IRunningFeature runningFeature = _dataAccessModule.FeatureExecutor.GetTrimFeature(deviceNumber);
                return new ExclusiveRunnableUseCase(InstanceProvider<ILogger>.Instance, runningFeature, FeatureResultCreator, deviceNumber,
                new BlockingOperationUseCase(InstanceProvider<IEventNotifier>.Instance, new List<uint>() { deviceNumber }, InstanceProvider<ILogger>.Instance, FeatureName.Trim));
            };
        }

        /// <summary>
        /// Builds a secure-erase feature from the device DTO and blocks only that device, tagged
        /// SecureErase.
        /// </summary>
        private Func<IStorageDeviceDto, IDeviceMapper, IExclusiveRunnableUseCase> GetSecureEraseUseCaseCreator()
        {
            return (IStorageDeviceDto deviceDto, IDeviceMapper deviceMapper) => {
                IRunningFeature runningFeature = _dataAccessModule.FeatureExecutor.GetSecureEraseFeature(deviceDto);
                return new ExclusiveRunnableUseCase(InstanceProvider<ILogger>.Instance, runningFeature, FeatureResultCreator, deviceDto.DeviceNumber,
                new BlockingOperationUseCase(InstanceProvider<IEventNotifier>.Instance, new List<uint>() { deviceDto.DeviceNumber }, InstanceProvider<ILogger>.Instance, FeatureName.SecureErase));
            };
        }

        /// <summary>
        /// The nullable enabled flag and sizes are passed through unchanged, so a null from the
        /// caller stays null in the entity.
        /// </summary>
        private Func<bool, bool?, ulong?, ulong?, ulong?, ulong?, long, string, IUserOverprovisioningEntity> GetUopEntityCreator()
        {
            return (isSupported, isEnabled, currentSize, maxSize, minSize, maxNoShrinkSize, diskSize, diskModel) =>
            new UserOverprovisioningEntity(isSupported, isEnabled, currentSize, maxSize, minSize, maxNoShrinkSize, diskSize, diskModel);
        }
    }
}

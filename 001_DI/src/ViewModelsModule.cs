/*
 * Builds the application's view-model graph and exposes its root through MainViewModel. The
 * constructor takes the entity, use-case and data-access modules and registers the converter
 * singletons. It then constructs the system, about and per-drive feature providers as thread-pool
 * tasks and collects their results, assembles the drive container from those providers, and builds
 * the system, RAID and main view models on the calling thread. Private methods return Func
 * delegates that the providers call later to make one view model per device number or entity. Each
 * delegate reads the module fields and InstanceProvider singletons at the moment it is invoked.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Domain.Entities;
using Domain.Interfaces;
using Domain.UseCases;
using Domain.Utils;
using Presentation.Interfaces;
using Presentation.ViewModels;
using Presentation.Views;
using SetupCore;
using SetupCore.Interfaces;

namespace DI
{
    /// <summary>
    /// Composition root for the presentation layer: after construction, only MainViewModel is
    /// exposed, and everything else lives inside the graph reachable from it.
    /// </summary>
    internal class ViewModelsModule
    {
        /// <summary>
        /// These three module fields are read inside task lambdas and creator delegates long after
        /// the constructor returns, so they must stay assigned for the object's lifetime.
        /// </summary>
        private readonly EntitiesModule _entitiesModule;
        private readonly UseCasesModule _useCasesModule;
        private readonly DataAccessModule _dataAccessModule;
        private readonly IEventNotifier _eventNotifier;

        /// <summary>
        /// All work happens here. Any exception thrown by a provider task surfaces as an
        /// AggregateException when its Result is read, and that aborts construction.
        /// </summary>
        public ViewModelsModule(EntitiesModule entitiesModule, UseCasesModule useCasesModule, DataAccessModule dataAccessModule)
        {

            // The fields must be set before the first Task.Run below, because the task lambdas
            // read them from pool threads.
            _entitiesModule = entitiesModule;
            _useCasesModule = useCasesModule;
            _dataAccessModule = dataAccessModule;

            // driveTasks gathers the system, about and drive-container tasks; otherTasks gathers
            // the per-drive feature providers that the drive container depends on.
            List<Task> driveTasks = new List<Task>();
            List<Task> otherTasks = new List<Task>();

            // This switcher instance goes only to MainViewModel; the RAID type-selection creator
            // further down makes its own ContextSwitcher on each call.
            var contextSwitcher = new ContextSwitcher();

            // A single logger instance is captured by every task lambda and passed to several
            // providers.
            var logger = InstanceProvider<ILogger>.Instance;

            _eventNotifier = InstanceProvider<IEventNotifier>.Instance;

            logger.Info("EventNotifier created");

            // The converters are registered before any task starts, so code on the worker threads
            // that reads these InstanceProvider slots finds the use-case module's converters.
            InstanceProvider<ITemperatureConverter>.Initialize(_useCasesModule.TemperatureConverter);

            InstanceProvider<ITransferSpeedConverter>.Initialize(_useCasesModule.TransferSpeedConverter);

            // Each Task.Run returns a Task of the concrete view-model type, so its Result can be
            // read later without a cast even though it is stored in a List of Task.
            var systemInformationTask = Task.Run(() =>
            {
                var vm = new SystemInformationViewModel(_entitiesModule.SystemInfoEntity,
                    _useCasesModule.ShowSytemInfoUseCase,
                    _eventNotifier);
                logger.Info("SystemInformationViewModel created");
                return vm;
            });

            driveTasks.Add(systemInformationTask);

            // The resource fetcher is read from InstanceProvider on the worker thread when the
            // task runs, not at the moment the task is scheduled.
            var aboutInformationTask = Task.Run(() =>
            {
                var vm = new AboutInformationViewModel(_useCasesModule.AboutInfoUseCase,
                    _eventNotifier, InstanceProvider<IResourceFetcher>.Instance);
                logger.Info("AboutInformationViewModel created");
                return vm;
            });

            driveTasks.Add(aboutInformationTask);

            // DiagnosticScanViewModelCreator() runs inside the task, so the delegate it returns is
            // built on the worker thread and then kept by the provider.
            var diskDiagnosticScanTask = Task.Run(() =>
            {
                var vm = new DriveDiagnosticScanViewModelsProvider(_useCasesModule.DiagnosticScanUseCase,
                    DiagnosticScanViewModelCreator());
                logger.Info("DriveDiagnosticScanViewModelsProvider created");
                return vm;
            });

            otherTasks.Add(diskDiagnosticScanTask);

            // The secure-erase provider receives the device mapper directly, and the creator it
            // gets captures the same mapper again through the _dataAccessModule field.
            var diskSecureEraseTask = Task.Run(() =>
            {
                var vm = new SecureEraseViewModelsProvider(
                    _dataAccessModule.DeviceMapper,
                    _useCasesModule.ShowSecureEraseUseCase,
                    StorageDeviceSecureEraseViewModelCreator());
                logger.Info("SecureEraseViewModelsProvider created");
                return vm;
            });

            otherTasks.Add(diskSecureEraseTask);

            // The trim creator's signature takes the scheduler use case and event notifier as
            // arguments, so the provider decides which instances each TrimViewModel gets.
            var diskTrimTask = Task.Run(() =>
            {
                var vm = new TrimViewModelsProvider(
                    _useCasesModule.ShowTrimUseCase,
                    TrimViewModelCreator(),
                    _useCasesModule.SetTrimSchedulerUseCase,
                    _eventNotifier);
                logger.Info("TrimViewModelsProvider created");
                return vm;
            });

            otherTasks.Add(diskTrimTask);

            // HintViewModelCreator is a field initializer; initializers run before the constructor
            // body, so the delegate is non-null when this task captures it.
            var diskFastLaneContainerTask = Task.Run(() =>
            {
                var vm = new FastLaneContainerViewModelsProvider(
                    logger,
                    _useCasesModule.ShowFastLaneContainerUseCase,
                    _useCasesModule.ShowCustomizeFastLaneUseCase,
                    GetFastLaneViewModelCreator(),
                    HintViewModelCreator,
                    GetCustomizeFastLaneVmCreator());
                logger.Info("FastLaneContainerViewModelsProvider created");
                return vm;
            });

            otherTasks.Add(diskFastLaneContainerTask);

            // This lambda reads the constructor parameter dataAccessModule rather than the field;
            // both refer to the same object.
            var diskClearWriteCacheTask = Task.Run(() =>
            {
                var vm = new ClearWriteCacheViewModelsProvider(
                    logger,
                    _useCasesModule.ShowClearWriteCacheUseCase,
                    GetClearWriteCacheViewModelCreator(),
                    dataAccessModule.DeviceMapper);
                logger.Info("ClearWriteCacheViewModelsProvider created");
                return vm;
            });

            otherTasks.Add(diskClearWriteCacheTask);

            // The last argument is a factory that the provider calls with a feature executor,
            // device number and logger to obtain a firmware-update use case per device, and each
            // use case is given the shared event notifier.
            var firmwareUpdateTask = Task.Run(() =>
            {
                var vm = new FirmwareUpdateViewModelProvider(
                    logger,
                    _dataAccessModule.DeviceMapper,
                    FirmwareUpdateViewModelCreator(),
                    dataAccessModule.FeatureExecutor,
                    (featureExecutor, deviceNumber, logger) =>
                        new PerformFirmwareUpdateUseCase(featureExecutor, deviceNumber, logger, _eventNotifier));

                logger.Info("FirmwareUpdateViewModelProvider created");

                return vm;
            });

            otherTasks.Add(firmwareUpdateTask);

            // SMART view models are created per device number through
            // GetSmartInformationViewModelCreator, which also supplies the per-entry
            // SmartViewModelCreator field.
            var smartInformationTask = Task.Run(() =>
            {
                var vm = new SmartInformationViewModelProvider(
                    GetSmartInformationViewModelCreator(),
                    _dataAccessModule.DeviceMapper);
                logger.Info("SmartInformationViewModelProvider created");
                return vm;
            });

            otherTasks.Add(smartInformationTask);

            // GetStorageDeviceViewModelCreator() is called once here, and the returned delegate
            // builds a fresh set of per-drive use cases each time the provider invokes it.
            var diskInfoTask = Task.Run(() =>
            {
                var vm = new DriveInfoViewModelProvider(
                    _useCasesModule.ShowDriveInfoUseCase,
                    GetStorageDeviceViewModelCreator(),
                    _useCasesModule.ShowDriverInfoUseCase);
                logger.Info("DriveInfoViewModelProvider created");
                return vm;
            });

            otherTasks.Add(diskInfoTask);

            // Both constructor arguments are inline lambdas: one wraps a drive view model in its
            // collapsed form, and the other pairs a feature view model with a collapsed one.
            var diskSwitchTask = Task.Run(() =>
            {
                var vm = new DriveSwitchViewModelProvider(
                    (diskVm) => new DriveInfoCollapsedViewModel(diskVm),
                    (diskFeatureVm, diskCollapsedVm) => new DriveSwitchViewModel(diskFeatureVm, diskCollapsedVm));
                logger.Info("DriveSwitchViewModelProvider created");
                return vm;
            });

            otherTasks.Add(diskSwitchTask);

            // A new DriverUpdateViewModel is built for each pair of current and new driver the
            // provider passes in, and each gets the shared use cases, logger, resource fetcher and
            // notifier.
            var driverUpdateTask = Task.Run(() =>
            {
                var vm = new DriverUpdateViewModelProvider(
                    (currentDriver, newDriver) => new DriverUpdateViewModel(
                        currentDriver,
                        newDriver,
                            _useCasesModule.PerformDriverUpdateUseCase,
                            _useCasesModule.RestartSystemUseCase,
                            _useCasesModule.SaveLoadAppSettingsUseCase,
                            logger,
                            InstanceProvider<IResourceFetcher>.Instance,
                        _eventNotifier),
                    _useCasesModule.ShowDriverInfoUseCase
                , InstanceProvider<ILogger>.Instance);
                logger.Info("DriverUpdateViewModelProvider created");
                return vm;
            });
            
            otherTasks.Add(driverUpdateTask);
            
            // GetIdentifyViewModelCreator nests two further creators, covering device, item and
            // bit item, so one call here wires the whole identify hierarchy.
            var identifyTask = Task.Run(() =>
            {
                var vm = new IdentifyViewModelsProvider(
                    GetIdentifyViewModelCreator(),
                    _dataAccessModule.DeviceMapper);
                logger.Info("IdentifyViewModelsProvider created");
                return vm;
            });
            
            otherTasks.Add(identifyTask);
            
            // GetUopViewModelCreator() creates its properties factory once, so every
            // over-provisioning view model this provider makes shares that single factory.
            var uopTask = Task.Run(() =>
            {
                var vm = new UserOverProvisioningViewModelsProvider(GetUopViewModelCreator());
                logger.Info("UserOverProvisioningViewModelsProvider created");
                return vm;
            });
            
            otherTasks.Add(uopTask);

            Task.WhenAll(otherTasks);
            
            logger.Info("All provider tasks completed");
            
            // Reading Result blocks the constructor until that task has finished. If the task
            // faulted, the read rethrows its exception wrapped in an AggregateException.
            var diskInfoViewModelProvider = diskInfoTask.Result;

            var diskDiagnosticScanViewModlesProvider = diskDiagnosticScanTask.Result;

            var diskSecureEraseViewModelsProvider = diskSecureEraseTask.Result;

            var diskTrimViewModelsProvider = diskTrimTask.Result;

            var firmwareUpdateViewModelsProvider = firmwareUpdateTask.Result;

            var diskFastLaneContainerViewModelsProvider = diskFastLaneContainerTask.Result;
            
            var diskClearWriteCacheViewModelsProvider = diskClearWriteCacheTask.Result;

            var smartInformationViewModelsProvider = smartInformationTask.Result;
            
            var diskSwitchViewModelProvider = diskSwitchTask.Result;
            
            var driverUpdateViewModelProvider = driverUpdateTask.Result;
            
            var identifyViewModelsProvider = identifyTask.Result;
            
            var uopViewModelProvider = uopTask.Result;
            
            // The drive container is built on the pool only after every provider Result above has
            // been read, because it takes all of them as constructor arguments.
            var driveContainerTask = Task.Run(() =>
            {
                // A new DriveFeaturesViewModelFactory is created here with an inline fast-lane
                // container lambda and the diagnostic-scan selection factory.
                var vm = new DriveContainerViewModel(
                    logger,
                    diskInfoViewModelProvider,
                    diskDiagnosticScanViewModlesProvider,
                    diskSecureEraseViewModelsProvider,
                    diskTrimViewModelsProvider,
                    firmwareUpdateViewModelsProvider,
                    diskFastLaneContainerViewModelsProvider,
                    diskClearWriteCacheViewModelsProvider,
                    new DriveFeaturesViewModelFactory(
                        (flVm, clfVm) => new FastLaneContainerViewModel(flVm, clfVm),
                        GetDiagnosticScanSelectionVmFactory()),
                    smartInformationViewModelsProvider,
                    _useCasesModule.TransferSpeedConverter,
                    _useCasesModule.TemperatureConverter,
                    _eventNotifier,
                    diskSwitchViewModelProvider,
                    driverUpdateViewModelProvider,
                    identifyViewModelsProvider,
                    uopViewModelProvider);
                logger.Info("DriveContainerViewModel created");
                return vm;
            }, cancellationToken:CancellationToken.None);
            
            // The container task joins the system and about tasks in driveTasks; their Results are
            // read next.
            driveTasks.Add(driveContainerTask);

            Task.WhenAll(driveTasks);

            logger.Info("vmTasks completed");
            
            // These reads block until the system, about and container tasks are done, so the rest
            // of the constructor runs with fully built children.
            var systemInformationVm = systemInformationTask.Result;

            var aboutInformationVm = aboutInformationTask.Result;

            var diskContainerVM = driveContainerTask.Result;

            // SystemContainerViewModel and everything after it is constructed synchronously on the
            // calling thread, not on the pool.
            var systemContainerViewModel = new SystemContainerViewModel(
                systemInformationVm,
                _useCasesModule.ShowDriveInfoUseCase,
                _eventNotifier,
                InstanceProvider<ILogger>.Instance);

            logger.Info("SystemContainerViewModel created");

            // The RAID creators are stored as Func and only run when RaidContainerViewModel
            // invokes them, so each invocation builds a new dashboard with its own factory.
            Func<IRaidDashboardViewModel> dashboardCreator = () =>
                new RaidDashboardViewModel(
                    _useCasesModule.ShowRaidUseCase,
                    _useCasesModule.RaidOperationUseCase,
                    _useCasesModule.RescanUseCase,
                    raidVolumeVmFactory: new RaidVmFactory(
                        raidEntity => new RaidViewModel(raidEntity),
                        (raidVm, raidEntity) => new RaidSwitchViewModel
                        (collapsedVm: new RaidCollapsedViewModel
                            (raidVm, _useCasesModule.RaidOperationUseCase),
                            featuresVm: new RaidFeaturesViewModel(
                                raidVolumeVm: raidVm,
                                deleteVolumeVm: new RaidDeleteViewModel
                                (raidVolumeEntity: raidEntity,
                                    raidOperation: _useCasesModule.RaidOperationUseCase,
                                    rescan: _useCasesModule.RescanUseCase,
                                    eventNotifier: _eventNotifier),
                                renameVolumeVm: new RaidRenameViewModel(
                                    raidVolumeEntity: raidEntity,
                                    raidOperation: _useCasesModule.RaidOperationUseCase,
                                    rescan: _useCasesModule.RescanUseCase,
                                    eventNotifier: _eventNotifier)))));

            // The booting view model needs only the boot and restart use cases.
            Func<IRaidBootingViewModel> bootingCreator = () =>
                new RaidBootingViewModel(_useCasesModule.PerformRaidBootUseCase,
                                    _useCasesModule.RestartSystemUseCase);

            // Each call makes a new RaidCreationData and a new ContextSwitcher, so every
            // type-selection flow starts with empty creation data that is not shared with earlier
            // flows.
            Func<IRaidTypeSelectionViewModel> typeCreator = () =>
                new RaidTypeSelectionViewModel(_useCasesModule.RaidOperationUseCase,
                    new RaidCreationData(),
                    new ContextSwitcher(),
                    new RaidPageableFactory(GetPageableCreator(),
                        GetRaidTypeSelectionViewModelCreator(),
                        GetRaidMembersSelectionViewModelCreator(),
                        GetRaidConfigurationViewModelCreator(),
                        GetRaidMigrationViewModeCreator()),
                    InstanceProvider<IResourceFetcher>.Instance,
                    RaidTypeViewModelCreator);

            Func<IRaidUnsupportedViewModel> unsupporteCreator =
                () => new RaidUnsupportedViewModel();

            // The four creators are handed over uninvoked; which of them runs, and when, is
            // decided inside RaidContainerViewModel.
            var raidContainerViewModel = new RaidContainerViewModel(dashboardCreator,
                bootingCreator,
                typeCreator,
                unsupporteCreator,
                _eventNotifier);

            logger.Info("RaidContainerViewModel created");

            // Here the constructor reads the useCasesModule parameter, which refers to the same
            // object as _useCasesModule.
            MainViewModel = new MainViewModel(
                contextSwitcher,
                systemContainerViewModel,
                diskContainerVM,
                aboutInformationVm,
                raidContainerViewModel,
                _eventNotifier,
                useCasesModule.SaveLoadAppSettingsUseCase,
                useCasesModule.RescanUseCase,
                useCasesModule.PerformToolkitUpdateUseCase,
                useCasesModule.CheckForToolkitUpdateUseCase,
                logger);

            logger.Info("MainViewModel created");
        }

        /// <summary>
        /// A get-only auto-property assigned once at the end of the constructor; it stays null if
        /// any step before it throws.
        /// </summary>
        public IMainViewModel MainViewModel { get; }

        /// <summary>
        /// The returned delegate is invoked per storage device. Each call creates a new health-scan
        /// use case, HMB use case, performance-counter factory and temperature view model for that
        /// device.
        /// </summary>
        private Func<IStorageDeviceEntity, IShowDriveInfoUseCase, IDriverEntity, IDriveViewModel>
            GetStorageDeviceViewModelCreator() =>
            (storageDeviceModel, showDriveInfoUseCase, driverEntity) =>
            {
                // The health-scan use case gets a factory for result objects, so it can produce a
                // new HealthScanResultDto per scan.
                IPerformHealthScanUseCase performHealthScanUseCase = new PerformHealthScanUseCase(
                    () => new HealthScanResultDto(),
                    _dataAccessModule.FeatureExecutor,
                    InstanceProvider<ILogger>.Instance);

                IPerformHostMemoryBufferUseCase performHmbUseCase = new PerformHostMemoryBufferUseCase(
                    _dataAccessModule.FeatureExecutor,
                    () => new HmbResultDto(),
                    InstanceProvider<ILogger>.Instance);

                // One counter factory per drive: it is used here for the temperature counter and
                // is also passed to DriveViewModel for its other counters.
                var performanceCounterFactory = new DiskPerformanceCounterFactory(
                    InstanceProvider<ILogger>.Instance,
                    _dataAccessModule.DeviceMapper,
                    _dataAccessModule.FeatureExecutor,
                    _useCasesModule.NVMeDiskTemperatureCounterCreator,
                    _useCasesModule.SataDiskTemperatureCounterCreator);

                // GetValidateDiskTemperatureUseCase picks a validator by the IsNVMe flag, and the
                // returned function is then called with the device number. The counter is cast
                // with "as", so it is null if the factory returns an object that does not
                // implement IDiskTemperatureCounter.
                var temperatureCtrlVm = new TemperatureCtrlViewModel(
                    storageDeviceModel.DeviceNumber,
                    InstanceProvider<ILogger>.Instance,
                    _useCasesModule.GetValidateDiskTemperatureUseCase(storageDeviceModel.IsNVMe)
                        .Invoke(storageDeviceModel.DeviceNumber),
                    performanceCounterFactory.CreateInstance(storageDeviceModel.DeviceNumber,
                        DiskCounterType.Temperature) as IDiskTemperatureCounter,
                    InstanceProvider<ITimeWrapper>.Instance);

                // Partition view models are made through an inline creator that maps the six
                // partition values directly onto the PartitionViewModel constructor.
                return new DriveViewModel(
                    storageDeviceModel,
                    performanceCounterFactory,
                    performHealthScanUseCase,
                    performHmbUseCase,
                    temperatureCtrlVm,
                    InstanceProvider<IResourceFetcher>.Instance,
                    partitionVmCreator: (letter, totalSize, usedSize, freeSize, label, partitionType) =>
                        new PartitionViewModel(letter, totalSize, usedSize, freeSize, label, partitionType),
                    driverEntity);
            };

        /// <summary>
        /// The provider supplies the device number, the erase use case, whether it is the OS drive
        /// and the starting status; the mapper, rescan and notifier come from this module.
        /// </summary>
        private Func<uint, IExclusiveRunnableUseCase, bool, FeatureStatus, ISecureEraseViewModel>
            StorageDeviceSecureEraseViewModelCreator() =>
            (uint deviceNumber, IExclusiveRunnableUseCase secureEraseUseCase,
                bool isOsDrive, FeatureStatus initialStatus) =>
                new SecureEraseViewModel(
                    deviceNumber,
                    secureEraseUseCase,
                    isOsDrive,
                    _dataAccessModule.DeviceMapper,
                    _useCasesModule.RescanUseCase,
                    _eventNotifier,
                    initialStatus);

        /// <summary>
        /// The scan type from the caller is passed through, so one creator serves every
        /// DiagnosticScanType.
        /// </summary>
        private Func<uint, DiagnosticScanType, IExclusiveRunnableUseCase, IDiagnosticScanViewModel>
            DiagnosticScanViewModelCreator() =>
            (uint deviceNumber, DiagnosticScanType scanType, IExclusiveRunnableUseCase deviceSelfTestUseCase) =>
                new DiagnosticScanViewModel(
                    deviceNumber,
                    deviceSelfTestUseCase,
                    _dataAccessModule.DeviceMapper,
                    scanType,
                    _eventNotifier);


        /// <summary>
        /// Unlike the other creators, this one takes the event notifier as an argument instead of
        /// capturing _eventNotifier; the trim provider passes the notifier it was given.
        /// </summary>
        private Func<uint, IExclusiveRunnableUseCase, ITrimSchedulerUseCase, IEventNotifier, ITrimEntity, ITrimViewModel>
            TrimViewModelCreator() =>
            (deviceNumber, trimUseCases, trimSchedulerUseCase, eventNotifier, trimEntity) =>
                new TrimViewModel(
                    deviceNumber, _dataAccessModule.DeviceMapper, trimUseCases, trimSchedulerUseCase, eventNotifier,
                    trimEntity);

        /// <summary>
        /// Every fast-lane view model gets the shared restart use case and notifier; only the
        /// device number and the perform use case differ per call.
        /// </summary>
        private Func<uint, IPerformFastLaneUseCase, IFastLaneViewModel>
            GetFastLaneViewModelCreator() =>
            (deviceNumber, performFastLaneUseCase) => new FastLaneViewModel(
                deviceNumber,
                performFastLaneUseCase,
                _useCasesModule.RestartSystemUseCase,
                InstanceProvider<ILogger>.Instance,
                _eventNotifier);

        /// <summary>
        /// Clear-write-cache view models take the device mapper and notifier from this module and
        /// the use case from the provider.
        /// </summary>
        private Func<uint, IExclusiveRunnableUseCase, IClearWriteCacheViewModel> GetClearWriteCacheViewModelCreator()
            => (deviceNumber, clearWriteCacheUseCase) => new ClearWriteCacheViewModel(
                deviceNumber, clearWriteCacheUseCase,
                _dataAccessModule.DeviceMapper,
                _eventNotifier);

        /// <summary>
        /// Returns the same pairing lambda that is written inline in the drive container
        /// construction above.
        /// </summary>
        private Func<IFastLaneViewModel, ICustomizeFastLaneViewModel, IFastLaneContainerViewModel>
            GetFastLaneContainerViewModelCreator() =>
            (flVm, clfVm) => new FastLaneContainerViewModel(flVm, clfVm);

        /// <summary>
        /// The dictionary maps each scan type to its already-built scan view model for one device,
        /// and the selection view model is layered over it together with the results and SMART use
        /// cases.
        /// </summary>
        private Func<uint, IDictionary<DiagnosticScanType, IDiagnosticScanViewModel>, IDiagnosticScanSelectionViewModel>
            GetDiagnosticScanSelectionVmFactory() =>
            (deviceNumber, diagnosticScansPerType) => new DiagnosticScanSelectionViewModel(
                deviceNumber,
                diagnosticScansPerType,
                _useCasesModule.GetDiagnosticScanResultsUseCase,
                _useCasesModule.PerformDeviceSmartUseCase,
                InstanceProvider<IResourceFetcher>.Instance);

        /// <summary>
        /// The device-specific firmware use case comes from the provider. The restart and settings
        /// use cases are shared across all devices.
        /// </summary>
        private Func<uint, IPerformFirmwareUpdateUseCase, IFirmwareUpdateViewModel> FirmwareUpdateViewModelCreator() =>
            (uint deviceNumber, IPerformFirmwareUpdateUseCase performUpdateFirmwareDiskUseCase) =>
                new FirmwareUpdateViewModel(deviceNumber,
                    performUpdateFirmwareDiskUseCase,
                    _useCasesModule.RestartSystemUseCase,
                    InstanceProvider<ILogger>.Instance,
                    _useCasesModule.SaveLoadAppSettingsUseCase, _eventNotifier);

        /// <summary>
        /// The SMART view model receives the field SmartViewModelCreator, so it can build one
        /// SmartViewModel per entity with an optional status.
        /// </summary>
        private Func<uint, ISmartInformationViewModel> GetSmartInformationViewModelCreator() =>
            (uint deviceNumber) => new SmartInformationViewModel(
                _useCasesModule.ShowSmartInfoUseCase,
                _useCasesModule.GetSmartStatusUseCase,
                _useCasesModule.ExportDataUseCase,
                SmartViewModelCreator,
                deviceNumber,
                InstanceProvider<IResourceFetcher>.Instance,
                _dataAccessModule.AppConfigProvider);

        /// <summary>
        /// SmartStatus is nullable here, so a SmartViewModel can be made for an entity that has no
        /// status.
        /// </summary>
        private readonly Func<ISmartEntity, SmartStatus?, ISmartViewModel> SmartViewModelCreator =
            (smartEntity, smartStatus) =>
                new SmartViewModel(
                    smartEntity,
                    smartStatus);

        /// <summary>
        /// Each hint view model gets its own DirectoryInfoWrapper, built from that hint's Path.
        /// </summary>
        private readonly Func<IHintEntity, IHintViewModel> HintViewModelCreator =
            (hintEntity) =>
                new HintViewModel(
                    hintEntity,
                    InstanceProvider<IResourceFetcher>.Instance,
                    new DirectoryInfoWrapper(hintEntity.Path, InstanceProvider<ILogger>.Instance),
                    InstanceProvider<ILogger>.Instance);

        /// <summary>
        /// GetIdentifyItemViewModelCreator() is called once per identify view model, so each
        /// device's view model holds its own item creator.
        /// </summary>
        private Func<uint, IIdentifyViewModel> GetIdentifyViewModelCreator() =>
            (uint deviceNumber) => new IdentifyViewModel(
                _useCasesModule.ShowIdentifyUseCase,
                _useCasesModule.ExportDataUseCase,
                deviceNumber,
                InstanceProvider<IResourceFetcher>.Instance,
                _dataAccessModule.AppConfigProvider,
                GetIdentifyItemViewModelCreator());

        /// <summary>
        /// Bit items are the innermost level of the identify hierarchy; each bit item is wrapped
        /// one-to-one.
        /// </summary>
        private Func<IIdentifyBitItemEntity, IIdentifyBitItemViewModel> GetIdentifyBitItemViewModelCreator() =>
            (IIdentifyBitItemEntity entity) =>
                new IdentifyBitItemViewModel(
                    entity);

        /// <summary>
        /// Each identify item view model gets a fresh bit-item creator from
        /// GetIdentifyBitItemViewModelCreator.
        /// </summary>
        private Func<IIdentifyItemEntity, IIdentifyItemViewModel> GetIdentifyItemViewModelCreator() =>
            (IIdentifyItemEntity identifyItemEntity) =>
                new IdentifyItemViewModel(
                    identifyItemEntity,
                    GetIdentifyBitItemViewModelCreator());

        /// <summary>
        /// Built in two stages: a properties factory is created once, then a delegate that captures
        /// that factory is returned to build one view model per device.
        /// </summary>
        private Func<uint, UserOverProvisioningVisualStatus?, IUserOverprovisioningViewModel>
            GetUopViewModelCreator()
        {
            // The properties factory takes the device number, the trim-running flag, the saved
            // status and the perform use case for each build, and fills in the show use case from
            // this module.
            IUserOverprovisioningVmPropertiesFactory factory
                = new UserOverprovisioningVmPropertiesFactory(
                    (deviceNumber, isTrimRunning, savedUopStatus, performUopUseCase) =>
                        new UserOverprovisioningViewModelProperties(
                            _useCasesModule.ShowUserOverprovisioningUseCase,
                            performUopUseCase,
                            deviceNumber,
                            isTrimRunning,
                            savedUopStatus));

            // A perform use case is fetched per device number at creation time. The saved status
            // may be null when nothing was stored for the device.
            return (deviceNumber, savedStatus) => new UserOverprovisioningViewModel(
                factory,
                _useCasesModule.GetPerformUserOverprovisioningUse(deviceNumber),
                _useCasesModule.RescanUseCase,
                _eventNotifier,
                deviceNumber,
                savedStatus);
        }

        /// <summary>
        /// The logger and hint creator arrive as arguments from the fast-lane provider. A new
        /// HintsOutcomeViewModel is produced each time the inner factory lambda is invoked.
        /// </summary>
        private Func<ILogger, ICustomizeFastLaneEntity, IPerformCustomizeFastLaneUseCase, Func<IHintEntity, IHintViewModel>,
            uint, ICustomizeFastLaneViewModel> GetCustomizeFastLaneVmCreator() =>
            (logger, cflEntity, performCflUseCase, hintVmCreator, deviceNumber) =>
                new CustomizeFastLaneViewModel(
                    logger,
                    InstanceProvider<IEventNotifier>.Instance,
                    cflEntity, 
                    performCflUseCase,
                    hintVmCreator,
                    () => new HintsOutcomeViewModel(InstanceProvider<IResourceFetcher>.Instance),
                    InstanceProvider<IResourceFetcher>.Instance,
                    _useCasesModule.RescanUseCase,
                    deviceNumber);
        
        /// <summary>
        /// The concrete page type is chosen at run time and built by reflection. It must have a
        /// public constructor taking the RAID operation use case, creation data, context switcher,
        /// RaidPageableFactory and resource fetcher, in that order, or CreateInstance throws.
        /// </summary>
        private Func<IRaidCreationData, Type, IContextSwitcher, IPageable> GetPageableCreator() =>
            (data, type, contextSwitcher) =>
                (IPageable)Activator.CreateInstance(type, _useCasesModule.RaidOperationUseCase, data,
                    contextSwitcher,
                    new RaidPageableFactory(GetPageableCreator(),
                        GetRaidTypeSelectionViewModelCreator(),
                        GetRaidMembersSelectionViewModelCreator(),
                        GetRaidConfigurationViewModelCreator(),
                        GetRaidMigrationViewModeCreator()), 
                    InstanceProvider<IResourceFetcher>.Instance)!;

        /// <summary>
        /// Each type-selection page gets its own RaidPageableFactory, so the pages it moves to are
        /// built with the same creation data and switcher that the caller passes in.
        /// </summary>
        private Func<IRaidCreationData, IContextSwitcher, IRaidTypeSelectionViewModel>
            GetRaidTypeSelectionViewModelCreator() =>
            (data, contextSwitcher) =>
                new RaidTypeSelectionViewModel(
                    _useCasesModule.RaidOperationUseCase, 
                    data, 
                    contextSwitcher,
                    new RaidPageableFactory(GetPageableCreator(),
                                            GetRaidTypeSelectionViewModelCreator(),
                                            GetRaidMembersSelectionViewModelCreator(),
                                            GetRaidConfigurationViewModelCreator(),
                                            GetRaidMigrationViewModeCreator()), 
                    InstanceProvider<IResourceFetcher>.Instance,
                    RaidTypeViewModelCreator);

        /// <summary>
        /// This field is not readonly, unlike the other delegate fields. It is assigned by its
        /// initializer before the constructor body runs, which is where typeCreator captures it.
        /// </summary>
        private Func<RaidType, string, string, bool, IRaidTypeViewModel> RaidTypeViewModelCreator =
            (raidType, description, info, isSupported) =>
                new RaidTypeViewModel(raidType, description, info, isSupported);

        /// <summary>
        /// The member-selection page adds a RaidMemberViewModelProvider that uses the drive-info
        /// use case to list candidate drives.
        /// </summary>
        private Func<IRaidCreationData, IContextSwitcher, IRaidMembersSelectionViewModel>
            GetRaidMembersSelectionViewModelCreator() =>
            (data, contextSwitcher) =>
                new RaidMembersSelectionViewModel(
                    _useCasesModule.RaidOperationUseCase, 
                    data, 
                    contextSwitcher,
                    new RaidPageableFactory(GetPageableCreator(),
                                            GetRaidTypeSelectionViewModelCreator(),
                                            GetRaidMembersSelectionViewModelCreator(),
                                            GetRaidConfigurationViewModelCreator(),
                                            GetRaidMigrationViewModeCreator()), 
                    new RaidMemberViewModelProvider(
                        GetRaidMemberViewModelCreator(),
                        _useCasesModule.ShowDriveInfoUseCase));

        /// <summary>
        /// Like member selection, the configuration page gets a member view-model provider in
        /// addition to the page factory and resource fetcher.
        /// </summary>
        private Func<IRaidCreationData, IContextSwitcher, IRaidConfigurationViewModel> GetRaidConfigurationViewModelCreator() =>
            (data, contextSwitcher) =>
                new RaidConfigurationViewModel(
                    _useCasesModule.RaidOperationUseCase,
                    data,
                    contextSwitcher,
                    new RaidPageableFactory(GetPageableCreator(),
                        GetRaidTypeSelectionViewModelCreator(),
                        GetRaidMembersSelectionViewModelCreator(),
                        GetRaidConfigurationViewModelCreator(),
                        GetRaidMigrationViewModeCreator()), 
                    InstanceProvider<IResourceFetcher>.Instance,
                    new RaidMemberViewModelProvider(
                        GetRaidMemberViewModelCreator(),
                        _useCasesModule.ShowDriveInfoUseCase));

        /// <summary>
        /// The migration view model is built from the operation use case, the creation data, the
        /// notifier and the rescan use case; the context switcher passed to this delegate is not
        /// among its arguments.
        /// </summary>
        private Func<IRaidCreationData, IContextSwitcher, IRaidMigrationViewModel> GetRaidMigrationViewModeCreator() =>
            (data, contextSwitcher) =>
                new RaidMigrationViewModel(
                    _useCasesModule.RaidOperationUseCase, 
                    data, 
                    InstanceProvider<IEventNotifier>.Instance,
                    _useCasesModule.RescanUseCase);

        /// <summary>
        /// Each storage-device entity becomes one selectable member view model with no further
        /// dependencies.
        /// </summary>
        private Func<IStorageDeviceEntity, ISelectableRaidMemberViewModel> GetRaidMemberViewModelCreator() =>
            (device) => new SelectableRaidMemberViewModel(device);
    }
}

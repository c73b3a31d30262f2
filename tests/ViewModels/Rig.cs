/*
 * Builds the drive screen's object graph for tests from one set of shared doubles. The drive list,
 * executor, notifier, logger and settings live in readonly fields. Use cases and providers built
 * from them therefore see the same drives and the same state, however many times they are created.
 * Tests add drives with AddDrive before building view models, because use cases read the mapper's
 * device list when they run. Branches these tests do not exercise are filled with factories that
 * throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Domain.DataInterfaces;
using Domain.Entities;
using Domain.Interfaces;
using Domain.PresentationInterfaces;
using Domain.UseCases;
using Domain.Utils;
using Presentation.Interfaces;
using Presentation.Localization;
using Presentation.ViewModels;
using Tests.Domain;

namespace Tests.ViewModels
{
    /// <summary>
    /// The drive screen's view models and use cases joined as ViewModelsModule and UseCasesModule
    /// join them, over test doubles of the data contracts (the drives) and of the settings store,
    /// the restart and the clock (Windows). The language strings are the real resources.
    /// </summary>
    internal class Rig
    {
        /// <summary>
        /// These fields are created once per Rig, and every use case and view model built below
        /// shares them.
        /// </summary>
        public readonly Log Logger = new();
        public readonly EventNotifier Notifier = new();
        public readonly FakeDeviceMapper Mapper = new();
        public readonly Executor Executor = new();
        public readonly MemorySettingsStore Settings = new();
        public readonly Restarts Restarts = new();
        public readonly IResourceFetcher Fetcher = new ResourceFetcher();

        /// <summary>
        /// These properties build a new use case on each access. Their state still lives in the
        /// shared fields, so separate instances agree.
        /// </summary>
        public ISaveLoadAppSettingsUseCase SettingsUseCase => new SaveLoadAppSettingsUseCase(Settings, Logger);
        /// <summary>
        /// The same Restarts double is passed for both of the use case's dependencies after the
        /// logger.
        /// </summary>
        public IRestartSystemUseCase RestartUseCase => new RestartSystemUseCase(Logger, Restarts, Restarts);
        public IRescanUseCase RescanUseCase => new RescanUseCase(Logger, Mapper);
        public IShowDriveInfoUseCase ShowDriveInfo => new ShowDriveInfoUseCase(Logger, Mapper,
            (dto, parts) => new StorageDeviceEntity(dto, parts.Select(p => (IPartitionEntity)new PartitionEntity(p)).ToList()));

        /// <summary>
        /// The size is shifted left by 30 to turn GB into bytes, so the default 512 becomes
        /// 549,755,813,888 and 1024 becomes 1,099,511,627,776. Shifting a long keeps these values
        /// well within range.
        /// </summary>
        public void AddDrive(uint number, string model, bool isOsDrive = false, long sizeGb = 512)
            => Mapper.Devices.Add(new DeviceDto { DeviceNumber = number, ModelNumber = model, IsOsDrive = isOsDrive, PhysicalDriveSize = sizeGb << 30 });

        /// <summary>
        /// Assembles a complete DriveContainerViewModel. Each call builds new providers and view
        /// models, but all of them run over the Rig's shared mapper, executor and notifier.
        /// </summary>
        public DriveContainerViewModel DriveContainer()
        {
            var logger = Logger;
            var notifier = Notifier;
            var mapper = Mapper;
            var executor = Executor;
            // One driver-info use case is shared by the drive info provider and the driver update
            // provider below.
            var showDriverInfo = new ShowDriverInfoUseCase(logger, mapper, (dto, version, type) => new DriverEntity(dto, version, type), executor.DriverApi);
            var performDeviceSmart = new PerformDeviceSmartUseCase(logger, executor);
            // The export use case gets a file factory that throws, so any export that reaches a
            // file fails with NotSupportedException.
            var export = new ExportDataUseCase(logger, path => throw new NotSupportedException(), () => new CreateCsvDocument(), () => new CreateHtmlDocument());
            var appConfig = new AppConfig();
            // Wraps a feature from the executor so it runs exclusively on one drive. The blocking
            // operation covers just that drive's number under the given feature name.
            IExclusiveRunnableUseCase Runner(IRunningFeature feature, uint device, FeatureName name)
                => new ExclusiveRunnableUseCase(logger, feature, (pass, canceled, category, code) => new FeatureResult(pass, canceled, category, code), device,
                    new BlockingOperationUseCase(notifier, new List<uint> { device }, logger, name));

            // Each DriveViewModel gets its own performance counter factory, health scan, HMB and
            // temperature control objects for the drive's number. The counter factory's second
            // factory returns null.
            var driveInfo = new DriveInfoViewModelProvider(ShowDriveInfo,
                (entity, showDriveInfo, driver) => new DriveViewModel(entity,
                    new DiskPerformanceCounterFactory(logger, mapper, executor, (l, provider) => new DiskTemperatureCounter(l, provider), (l, n) => null),
                    new PerformHealthScanUseCase(() => new HealthScanResultDto(), executor, logger),
                    new PerformHostMemoryBufferUseCase(executor, () => new HmbResultDto(), logger),
                    new TemperatureCtrlViewModel(entity.DeviceNumber, logger, new ValidateDiskTemperatureUseCase(entity.DeviceNumber, new SataDiskTemperatureThresholdProvider()), null, new Clock()),
                    Fetcher,
                    (letter, total, used, free, label, type) => new PartitionViewModel(letter, total, used, free, label, type),
                    driver),
                showDriverInfo);
            // Diagnostic scans obtain their feature from the executor for the drive and scan type,
            // then run it through Runner.
            var scans = new DriveDiagnosticScanViewModelsProvider(
                new DiagnosticScanUseCase(logger, mapper, (dto, type) => Runner(executor.GetDiagnosticScanFeature(dto, type), dto.DeviceNumber, FeatureName.DiagnosticScan)),
                (n, type, useCase) => new DiagnosticScanViewModel(n, useCase, mapper, type, notifier));
            // Secure erase takes RescanUseCase so that it can rescan drives.
            var secureErase = new SecureEraseViewModelsProvider(mapper,
                new ShowSecureEraseContainerUseCase(logger, mapper, (dto, m) => Runner(executor.GetSecureEraseFeature(dto), dto.DeviceNumber, FeatureName.SecureErase)),
                (n, useCase, isOsDrive, status) => new SecureEraseViewModel(n, useCase, isOsDrive, mapper, RescanUseCase, notifier, status));
            var trim = new TrimViewModelsProvider(
                new ShowTrimUseCase(logger, mapper, executor, n => Runner(executor.GetTrimFeature(n), n, FeatureName.Trim), (n, dto) => new TrimEntity(n, dto)),
                (n, useCase, scheduler, eventNotifier, entity) => new TrimViewModel(n, mapper, useCase, scheduler, eventNotifier, entity),
                new TrimSchedulerUseCase(logger, executor, mapper), notifier);
            var firmware = new FirmwareUpdateViewModelProvider(logger, mapper,
                (n, useCase) => new FirmwareUpdateViewModel(n, useCase, RestartUseCase, logger, SettingsUseCase, notifier),
                executor, (featureExecutor, n, l) => new PerformFirmwareUpdateUseCase(featureExecutor, n, l, notifier));
            // Only the FastLane run use case and the partition entity factory build real objects
            // here. Every other FastLane factory throws NotSupportedException, so a test reaching
            // customization or FastLane view models fails.
            var fastLane = new FastLaneContainerViewModelsProvider(logger,
                new ShowFastLaneContainerUseCase(logger, mapper, executor, (provider, l, n) => new PerformFastLaneUseCase(provider, l, n, notifier)),
                new ShowCustomizeFastLaneUseCase(mapper, executor, logger, path => throw new NotSupportedException(), (path, isFolder, size, name, extension) => throw new NotSupportedException(),
                    (canRun, status, partitions) => throw new NotSupportedException(), (provider, l, wrapper, hint, n) => throw new NotSupportedException(), dto => new PartitionEntity(dto)),
                (n, useCase) => throw new NotSupportedException(), hint => throw new NotSupportedException(),
                (l, entity, useCase, hintCreator, n) => throw new NotSupportedException());
            var clearWriteCache = new ClearWriteCacheViewModelsProvider(logger,
                new ShowClearWriteCacheUseCase(logger, mapper, dto => Runner(executor.GetClearWriteCacheFeature(dto), dto.DeviceNumber, FeatureName.ClearWriteCache)),
                (n, useCase) => new ClearWriteCacheViewModel(n, useCase, mapper, notifier), mapper);
            // Each SMART view model gets new SMART use cases but shares performDeviceSmart,
            // export, Fetcher and appConfig with the rest of the graph.
            var smart = new SmartInformationViewModelProvider(n => new SmartInformationViewModel(
                    new ShowSmartInfoUseCase(logger, mapper, (smarts, d) => new DriveSmartsEntity(smarts, d), performDeviceSmart),
                    new GetSmartStatusUseCase(new NvmeDiskTemperatureThresholdProvider(logger, executor), logger),
                    export, (entity, status) => new SmartViewModel(entity, status), n, Fetcher, appConfig),
                mapper);
            var driverUpdate = new DriverUpdateViewModelProvider((installed, offered) => new DriverUpdateViewModel(installed, offered,
                    new PerformDriverUpdateUseCase(logger, executor.DriverApi, notifier), RestartUseCase, SettingsUseCase, logger, Fetcher, notifier),
                showDriverInfo, logger);
            var identify = new IdentifyViewModelsProvider(n => new IdentifyViewModel(new ShowIdentifyUseCase(logger, mapper, executor), export, n, Fetcher, appConfig,
                    item => new IdentifyItemViewModel(item, bit => new IdentifyBitItemViewModel(bit))),
                mapper);
            // This use case is captured by the properties factory below, so every overprovisioning
            // view model shares it.
            var showUop = new ShowUserOverprovisioningUseCase(logger, mapper, executor,
                (provider, l, n) => new PerformUserOverprovisioningUseCase(provider, l, n, notifier),
                (supported, enabled, current, max, min, maxNoShrink, size, model) => new UserOverprovisioningEntity(supported, enabled, current, max, min, maxNoShrink, size, model),
                (ids, name) => new BlockingOperationUseCase(notifier, ids, logger, name));
            // The per-drive properties combine the shared show use case with the perform use case
            // handed in for that drive.
            var uopProperties = new UserOverprovisioningVmPropertiesFactory((n, isTrimRunning, saved, useCase)
                => new UserOverprovisioningViewModelProperties(showUop, useCase, n, isTrimRunning, saved));
            // The view model builds its own perform use case from the executor's data provider for
            // drive n.
            var uop = new UserOverProvisioningViewModelsProvider((n, saved) => new UserOverprovisioningViewModel(uopProperties,
                new PerformUserOverprovisioningUseCase(executor.GetUopDataProvider(n), logger, n, notifier), RescanUseCase, notifier, n, saved));

            // The FastLane container and the diagnostic scan selection are built through
            // DriveFeaturesViewModelFactory. The collapsed and switch views wrap each drive's view
            // model.
            return new DriveContainerViewModel(logger, driveInfo, scans, secureErase, trim, firmware, fastLane, clearWriteCache,
                new DriveFeaturesViewModelFactory((fl, cfl) => new FastLaneContainerViewModel(fl, cfl),
                    (n, scansPerType) => new DiagnosticScanSelectionViewModel(n, scansPerType, new GetDiagnosticScanResultsUseCase(logger, executor), performDeviceSmart, Fetcher)),
                smart, new TransferSpeedConverter(), new TemperatureConverter(), notifier,
                new DriveSwitchViewModelProvider(vm => new DriveInfoCollapsedViewModel(vm), (features, collapsed) => new DriveSwitchViewModel(features, collapsed)),
                driverUpdate, identify, uop);
        }
    }
}

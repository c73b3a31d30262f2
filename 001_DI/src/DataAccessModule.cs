/*
 * Builds and wires the application's data-access services at startup, acting as a composition
 * root. The constructor creates the device manager, configuration, system information, file
 * system, update, restart and HTTP providers in a fixed order, logging each step and registering
 * some with InstanceProvider for global lookup. Device-specific objects are not created here.
 * Instead the class keeps factory delegates that take an IDevice and build the matching ManagedTDK
 * object and its wrapper. GetFeatureExecutor hands those factories, the device mapper and the
 * system information to one feature executor, so it runs last.
 */
namespace DI;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Data.Access;
using Data.Access.Mocks;
using Domain.DataInterfaces;
using Domain.Entities;
using Domain.Interfaces;
using Domain.PresentationInterfaces;
using Domain.UseCases;
using Domain.Utils;
using ManagedTDK;
using ManagedTDK.Interfaces;
using Presentation.ViewModels;
using DeviceMapper = Data.Access.DeviceMapper;

/// <summary>
/// Exposes the built services through get-only properties that are assigned once in the
/// constructor.
/// </summary>
internal class DataAccessModule
{
    #region  Class Fields

    /// <summary>
    /// Selects mock or real implementations in GetDeviceMapper and GetFeatureExecutor, and is
    /// assigned in the constructor before either method runs.
    /// </summary>
    private bool _useMocks;
    private ILogger _logger;
    /// <summary>
    /// Created from the app's local folder path and passed to the device mapper by GetDeviceMapper.
    /// </summary>
    private IDeviceManager _driveDataProvider;
    private SystemInformation _systemDataProvider;
    /// <summary>
    /// Field initializers run before the constructor body, so this path is already set when
    /// ThirdPartyAssemblyInfoProvider receives it.
    /// </summary>
    private readonly string _defaultCopyrigthAssemblyJsonPath = AppContext.BaseDirectory + @"\DataProviders\CopyrightAssembly.json";

    #endregion

    #region Constructor

    public DataAccessModule()
    {
        // The logger must already be registered with InstanceProvider before this constructor
        // runs, since every later step logs through it.
        _logger = InstanceProvider<ILogger>.Instance;
        // When there is no current ApplicationData or local folder, the device manager receives an
        // empty string rather than null.
        _driveDataProvider = new DeviceManager(Windows.Storage.ApplicationData.Current?.LocalFolder?.Path ?? string.Empty);
        _logger.Info("DeviceManager created");

        AppConfigProvider = new AppConfigProvider(_logger);
        _logger.Info("AppConfigProvider created");

        _useMocks = Convert.ToBoolean(AppConfigProvider.GetAppConfigValue(AppConfigKeys.UseMocks));
        _useMocks = false;
        _logger.Info($"UseMocks flag set to:{_useMocks}");

        // Registered right after creation, so code that resolves IAppConfigProvider through
        // InstanceProvider gets the same instance this class reads from.
        InstanceProvider<IAppConfigProvider>.Initialize(AppConfigProvider);

        _systemDataProvider = new SystemInformation(false);
        _logger.Info("SystemInformation  created");

        var fileSystem = new FileSystem(path => new FileSystemInfoWrapper(new FileInfo(path), new FileInfoWrapper(path)));
        _logger.Info("FileSystem  created");

        ThirdPartyAssemblyInfo = new ThirdPartyAssemblyInfoProvider(_logger, JsonCopyrigthDeserializerCreator, fileSystem, _defaultCopyrigthAssemblyJsonPath);
        _logger.Info("ThirdPartyAssemblyInfoProvider  created");

        // Must come after _useMocks and _driveDataProvider are assigned, because GetDeviceMapper
        // reads both.
        DeviceMapper = GetDeviceMapper();
        TdkVersion = TdkVersions.BoostVersion.ToString();
        _logger.Info("BoostVersion:" + TdkVersion);

        AppRestartProvider = new AppRestartProvider();
        _logger.Info("AppRestartProvider created");

        InstanceProvider<IStreamZipFile>.Initialize(new StreamZipFile());
        _logger.Info("StreamZipFile created");

        // The installer name and production URL are read first because ToolkitUpdateProvider takes
        // both in its constructor.
        ToolkitAppInstallerName = AppConfigProvider.GetAppConfigValue(AppConfigKeys.ToolkitAppIntalerName);
        _logger.Info("ToolkitAppInstallerName:" + ToolkitAppInstallerName);
        ToolkitInstallerLocation = AppConfigProvider.GetAppConfigValue(AppConfigKeys.ToolkitUpdateUrlProd);
        _logger.Info("ToolkitInstallerLocation:" + ToolkitInstallerLocation);
        ToolkitUpateProvider = new ToolkitUpdateProvider(ToolkitInstallerLocation, ToolkitAppInstallerName);
        _logger.Info("ToolkitUpdateProvider created");

        HttpClientProvider = new HttpClientProvider();
        _logger.Info("HttpClientProvider created");

        // Kept last because GetFeatureExecutor passes DeviceMapper and _systemDataProvider, which
        // must already be assigned. The creator fields it uses were set earlier by field
        // initializers.
        FeatureExecutor = GetFeatureExecutor();
    }

    #endregion

    #region Public properties

    public Func<string, Assembly> AssemblyLoadCreator = assemblyName => Assembly.Load(assemblyName);
    /// <summary>
    /// The logger is looked up from InstanceProvider each time a counter is created, not when this
    /// field is initialized.
    /// </summary>
    private Func<string, int, IDiskPerformanceCounter> DiskPerformanceCounterCreator = (counterName, diskIndex) => 
        new DiskPerformanceCounter(
            InstanceProvider<ILogger>.Instance,
            new DiskPerformanceCounterProvider(counterName, diskIndex));

    /// <summary>
    /// Any IdentifyType other than DiskOrController or Namespace throws ArgumentException when the creator runs, not
    /// when it is assigned.
    /// </summary>
    private Func<IDevice, IdentifyType, IdentifyBase> IdentifyProviderCreator = (device, type) =>
        {
            // DiskOrController maps to Identify.IdentifyTarget.DiskOrController and Namespace maps
            // to IdentifyTarget.NvmeNamespace. Like the other creators, this casts IDevice to
            // Device, so any other IDevice implementation throws InvalidCastException when the
            // creator runs.
            return type switch
            {
                IdentifyType.DiskOrController => new Identify((Device)device, Identify.IdentifyTarget.DiskOrController, false),
                IdentifyType.Namespace => new Identify((Device)device, Identify.IdentifyTarget.NvmeNamespace, false),
                _ => throw new ArgumentException("Identify type not matching")
            };
        };

    /// <summary>
    /// Wraps the ManagedTDK PerformanceBooster in RunningFeature and forwards the caller's
    /// background-worker flag. The trim, diagnostic-scan and secure-erase creators follow the same
    /// pattern.
    /// </summary>
    private Func<IDevice, bool, IRunningFeature> ClearWriteCacheRunningFeatureCreator = (device, bgWorker) =>
        new RunningFeature(new PerformanceBooster((Device)device, bgWorker));

    private Func<IDevice, bool, DeviceSelfTestBase.TypeEnum, IRunningFeature> DiagnosticScanRunningFeatureCreator = (device, bgWorker, scanType) =>
        new RunningFeature(new DeviceSelfTest((Device)device, scanType, bgWorker));

    private Func<IDevice, SmartBase> SmartProviderCreator = device =>
        new Smart((Device)device, false);

    private Func<SmartBase, IDiskTemperatureProvider> SmartDiskTemperatureProviderCreator =
        smartBase => new SmartDiskTemperatureProvider(smartBase);

    private Func<SmartName, string, ISmartEntity> SmartEntityCreator = (name, rawData) =>
        new SmartEntity(name, rawData);

    private Func<IDevice, bool, IRunningFeature> TrimFeatureCreator = (device, bgWorker) =>
        new RunningFeature(new Optimizer((Device)device, bgWorker));

    /// <summary>
    /// Unlike TrimFeatureCreator, which forwards the caller's flag, this builds the Optimizer with
    /// a fixed true second argument.
    /// </summary>
    private Func<IDevice, Optimizer> TrimProviderCreator = device => new Optimizer((Device)device, true);

    private Func<IDevice, IHostMemoryCache> FastLaneCreator = device => new HostMemoryCache((Device)device);

    /// <summary>
    /// The output type of FastLaneCreator matches this delegate's input, so a cache made by one can
    /// be wrapped by the other.
    /// </summary>
    private Func<IHostMemoryCache, IFastLaneDataProvider> FastLaneDataProviderCreator =
        cache => new FastLaneDataProvider(cache);


    private Func<IDevice, bool, FirmwareUpdateBase> FirmwareUpdateCreator =
        (tdkDevcie, useBackgroundWorker) => new FirmwareUpdate((Device)tdkDevcie, useBackgroundWorker);        

    /// <summary>
    /// Takes the FirmwareUpdateBase produced by FirmwareUpdateCreator and wraps it for the domain
    /// layer.
    /// </summary>
    private Func<FirmwareUpdateBase, IFirmwareUpdateProvider> FirmwareUpdateProviderCreator = tdkFirmwareUpdate =>
        new FirmwareUpdateProvider(tdkFirmwareUpdate);

    private Func<IDevice, bool, IRunningFeature> SecureEraseRunningFeatureCreator = (device, bgWorker) =>
        new RunningFeature(new SecureErase((Device)device, bgWorker, true));

    /// <summary>
    /// The parameter holds JSON text, not a path. System.Text.Json throws JsonException on
    /// malformed content and returns null when the text is the JSON literal null.
    /// </summary>
    private readonly Func<string, List<ThirdPartyAssemblyJsonDto>> JsonCopyrigthDeserializerCreator =
                    jsonCopyrigthAssemblyFile => System.Text.Json.JsonSerializer.Deserialize<List<ThirdPartyAssemblyJsonDto>>(jsonCopyrigthAssemblyFile);

    public Func<IdentifyType, uint, uint, string, string, string, List<IIdentifyBitItemEntity>, IIdentifyItemEntity> DeviceInformationItemEntityCreator =
                (identifyType, wordLow, wordHigh, desc, value, type, bits)
                => new IdentifyItemEntity(identifyType, wordLow, wordHigh, desc, value, type, bits);

    public Func<IDevice, UserOverProvisioning> UopCreator = (device) => new UserOverProvisioning((Device)device);
    public Func<IUserOverProvisioning, IUserOverprovisioningProvider> UopProviderCreator = (uop) => new UserOverprovisioningProvider(uop);

    /// <summary>
    /// Field initializers cannot use instance members, so this calls the static
    /// OperationStatusCreator. A new UserAssistedHintingManaged is made for each device passed in.
    /// </summary>
    public Func<IDevice, ICustomizeFastLaneDataProvider> CustomizeFastLaneDataProviderCreator = (device) => new CustomizeFastLaneDataProvider(new UserAssistedHintingManaged((Device)device), OperationStatusCreator());
    
    #endregion


    #region Public Interface Properties



    public IDeviceMapper DeviceMapper { get; }

    public string TdkVersion { get; }

    public IFeatureExecutor FeatureExecutor { get; }

    public IThirdPartyAssemblyInfoProvider ThirdPartyAssemblyInfo { get; }

    public IToolkitUpdateProvider ToolkitUpateProvider { get; }
    public IAppConfigProvider AppConfigProvider { get; }
    public IAppRestartProvider AppRestartProvider { get; }

    public IHttpClientProvider HttpClientProvider { get; }
    public string ToolkitAppInstallerName { get; }
    public string ToolkitInstallerLocation { get; }

    #endregion



   

    #region Methods

    /// <summary>
    /// Both branches receive the same logger, device manager and DTO factories, so callers rely
    /// only on the IDeviceMapper contract.
    /// </summary>
    private IDeviceMapper GetDeviceMapper()
    {
        IDeviceMapper deviceMapper = null;
        if (_useMocks)
        {
            deviceMapper = new DeviceMapperMock(
                _logger,
                _driveDataProvider,
                tdkDevice => new StorageDeviceDto(tdkDevice),
                tdkPartition => new PartitionDto(tdkPartition),
                () => new RaidDto());
            _logger.Info("DeviceMapperMock created");
        }
        else
        {
            deviceMapper = new DeviceMapper(
                _logger,
                _driveDataProvider,
                tdkDevice => new StorageDeviceDto(tdkDevice),
                tdkPartition => new PartitionDto(tdkPartition),
                () => new RaidDto());
            _logger.Info("DeviceMapper created");
        }

        return deviceMapper;
    }

    private IFeatureExecutor GetFeatureExecutor()
    {
        IFeatureExecutor featureExecutor = null;
        if (_useMocks)
        {
            featureExecutor = new FeatureExecutorMock();
            _logger.Info("FeatureExecutor created");
        }
        else
        {
            // Per-device objects are passed as factories and built only when the executor calls
            // them with a device. RaidBootProvider and DriverApiProvider are instead created once
            // here and kept by the executor.
            featureExecutor = new Data.Access.DeviceMapper.FeatureExecutor(
                DeviceMapper,
                _systemDataProvider,
                (device, useBackgroundWorker) => new HealthScan((Device)device, useBackgroundWorker),
                device => new HostMemoryBuffer((Device)device),
                IdentifyProviderCreator,
                (device, dstTestType, useBackgroundWorker) =>
                    new DeviceSelfTest((Device)device, dstTestType, useBackgroundWorker),
                result => new Data.Access.DeviceSelfTestResultDto(result),
                ClearWriteCacheRunningFeatureCreator,
                DiagnosticScanRunningFeatureCreator,
                SmartProviderCreator,
                SmartDiskTemperatureProviderCreator,
                SmartEntityCreator,
                TrimFeatureCreator,
                TrimProviderCreator,
                FastLaneCreator,
                FastLaneDataProviderCreator,
                FirmwareUpdateCreator,
                FirmwareUpdateProviderCreator,
                SecureEraseRunningFeatureCreator,
                TrimDtoCreator(),
                DeviceInformationItemEntityCreator,
                BitItemEntityCreator(),
                UopCreator,
                UopProviderCreator,
                CustomizeFastLaneDataProviderCreator,
                tdkDevices => new RaidProvider(new RaidManager(tdkDevices.Cast<Device>().ToList()), tdkStatusBase => new OperationStatus(tdkStatusBase)),
                new RaidBootProvider(new RaidBootSupport(), status => new OperationStatus(status)),
                new DriverApiProvider(
                    (hardwareIds, solidDriverVersion) => new DriverDto(hardwareIds, solidDriverVersion),
                    new InstallerLoggerWrapper(InstanceProvider<ILogger>.Instance),
                    InfParserCreator(),
                    DriverInstallerCreator()),
                DiskPerformanceCounterCreator);

            _logger.Info("FeatureExecutor created");
        }

        return featureExecutor;
    }

    /// <summary>
    /// Each call returns a new delegate. It builds the DTO from the frequency and the two optional
    /// run times, either of which may be null.
    /// </summary>
    private Func<ScheduleFrequency, DateTime?, DateTime?, ITrimDto> TrimDtoCreator() =>
        (freq, lastRun, lastScheduledRun) => new TrimDto(freq, lastRun, lastScheduledRun);

    /// <summary>
    /// Static so the field initializer of CustomizeFastLaneDataProviderCreator can call it.
    /// </summary>
    public static Func<StatusBase, IOperationStatus> OperationStatusCreator() => statusBase => new OperationStatus(statusBase);

    /// <summary>
    /// Copies each field of the DeviceInformationItemBit one to one into a new BitItemEntity.
    /// </summary>
    private Func<DeviceInformationItemBit, IIdentifyBitItemEntity> BitItemEntityCreator()
    {
        return bit => new BitItemEntity(bit.BitLow, bit.BitHigh, bit.Description, bit.Value, bit.Name,
            bit.Type);
    }

    private Func<SetupCore.Interfaces.Inf.IInfParser> InfParserCreator()
    {
        return () =>
        {
            // Each call of the returned delegate builds a fresh InfParser with its own SetupCore
            // file system and a factory for target OS version objects.
            return new SetupCore.Inf.InfParser(new SetupCore.SystemApi.FileSystem(), targetOsVersion => new SetupCore.Inf.InfTargetOsVersion(targetOsVersion));
        };
    }

    private Func<SetupCore.Interfaces.Logging.ILogger, SetupCore.Interfaces.Driver.IDriverInstaller> DriverInstallerCreator()
    {
        // The caller supplies the logger, and each call creates a new NewdevLibWrapper for the
        // installer.
        return (driverApiLogger) => new SetupCore.Driver.DriverInstaller(driverApiLogger, new SetupCore.SystemApi.NewdevLibWrapper());
    }



    #endregion

}

/*
 * Doubles for the view-model tests. Executor stands for the drives' toolkit. Its public
 * dictionaries map a device number to the Scan, Firmware or Uop double handed out for that drive,
 * and a missing entry gets a default that disables or hides the feature. Scan and Firmware block
 * on TaskCompletionSources that the test completes, so a test decides when a long operation ends
 * and how. Raid, Log, Uop and Restarts record what the code under test asked of them, so a test
 * can assert on it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Domain.DataInterfaces;
using Domain.Interfaces;
using Tests.Domain;

namespace Tests.ViewModels
{
    // Test doubles of the data contracts (the drives, through the native toolkit) and of the
    // Windows services (restart, clock, app configuration). Everything else is the real code.

    /// <summary>
    /// The drives' toolkit: health, SMART, scans, firmware and RAID as the fields say. Members a
    /// test does not set report "not supported" the way the toolkit wrapper does, by throwing.
    /// </summary>
    internal class Executor : IFeatureExecutor
    {
        /// <summary>
        /// Device number to health percentage. The same value is reported as remaining life, and a
        /// missing entry means 100.
        /// </summary>
        public Dictionary<uint, int> Health = new();
        public Dictionary<uint, List<ISmartEntity>> Smart = new();
        public Dictionary<uint, Scan> Scans = new();
        public Dictionary<uint, Scan> Flushes = new();
        public Dictionary<uint, Firmware> Firmware = new();
        public Dictionary<uint, Uop> Uop = new();
        /// <summary>
        /// Null unless a test assigns it; GetRaidProvider returns it as it stands.
        /// </summary>
        public Raid Raid;
        public DriverApi DriverApi = new();

        public void ExecuteHealthScan(uint deviceNumber, bool useBackgroundWorker, IHealthScanResultDto result)
            => (result.DeviceHealth, result.DeviceLifeRemaining) = (Health.GetValueOrDefault(deviceNumber, 100), Health.GetValueOrDefault(deviceNumber, 100));
        public void ExecuteHostMemoryBuffer(uint deviceNumber, bool useBackgroundWorker, IHmbResultDto result) { }
        public List<ISmartEntity> ExecuteSmart(uint deviceNumber) => Smart.TryGetValue(deviceNumber, out var smart) ? smart : new List<ISmartEntity>();
        public List<IIdentifyItemEntity> ExectuteIdentify(IdentifyType identifyType, uint deviceNumber) => new();
        /// <summary>
        /// Self-test support is reported exactly when a Scan is registered for the drive.
        /// </summary>
        public bool IsDstSupported(uint deviceNumber) => Scans.ContainsKey(deviceNumber);
        public bool GetDeviceSelfTestLastResults(uint deviceNumber, List<IDiagnosticScanResultDto> results) => true;
        /// <summary>
        /// An unregistered drive gets a new Scan with CanEnable false on each call.
        /// </summary>
        public IRunningFeature GetDiagnosticScanFeature(IStorageDeviceDto storageDevice, DiagnosticScanType scanType)
            => Scans.TryGetValue(storageDevice.DeviceNumber, out var scan) ? scan : new Scan { CanEnable = false };
        /// <summary>
        /// Without an entry the drive reports UpToDate, so no firmware update is offered.
        /// </summary>
        public IFirmwareUpdateProvider GetFirmwareUpdateProvider(uint deviceNumber)
            => Firmware.TryGetValue(deviceNumber, out var firmware) ? firmware : new Firmware { Status = FirmwareUpdateStatus.UpToDate };
        public IRaidProvider GetRaidProvider() => Raid;
        public IDriverApiProvider GetDriverApiProvider() => DriverApi;

        public void ExecuteSytemInformation(ISystemInformationEntity systemInformation)
            => (systemInformation.OsName, systemInformation.OsVersion) = ("Windows 11", "10.0.22631");
        public ITrimDto GetTrimDto(uint deviceNumber) => new TrimDto();
        public bool SetTrimScheduler(string partitionLetter, ScheduleFrequency frequency) => true;
        public IRunningFeature GetClearWriteCacheFeature(IStorageDeviceDto storageDevice)
            => Flushes.TryGetValue(storageDevice.DeviceNumber, out var flush) ? flush : new Scan { CanEnable = false };
        public IRunningFeature GetSecureEraseFeature(IStorageDeviceDto storageDevice) => new Scan { CanEnable = false };
        public IRunningFeature GetTrimFeature(uint deviceNumber) => new Scan { CanEnable = false };
        /// <summary>
        /// The providers below that throw report "not supported" in the way the class summary
        /// describes.
        /// </summary>
        public IDiskPerformanceCounter GetDiskPerformanceCounter(string counterName, uint diskNumber) => throw new NotSupportedException();
        public IDiskTemperatureProvider GetSmartDiskTemperatureProvider(uint deviceNumber) => throw new NotSupportedException();
        public IFastLaneDataProvider GetFastLaneDataProvider(uint deviceNumber) => throw new NotSupportedException();
        public ICustomizeFastLaneDataProvider GetCustomizeFastLaneDataProvider(uint deviceNumber) => throw new NotSupportedException();
        /// <summary>
        /// Without an entry the drive gets NoUop, which reports over-provisioning as unsupported.
        /// </summary>
        public IUserOverprovisioningProvider GetUopDataProvider(uint deviceNumber) => Uop.TryGetValue(deviceNumber, out var uop) ? uop : new NoUop();
        public IRaidBootProvider GetRaidBootProvider() => throw new NotSupportedException();
    }

    /// <summary>
    /// A drive self-test that reports Progress as the test moves it and ends when the test says.
    /// </summary>
    internal class Scan : IRunningFeature
    {
        /// <summary>
        /// Continuations run asynchronously, so Cancel or Finish returns before Execute's tail sets
        /// IsComplete. A test that needs the completed state must therefore wait for it.
        /// </summary>
        private readonly TaskCompletionSource _end = new(TaskCreationOptions.RunContinuationsAsynchronously);
        public bool CanEnable { get; set; } = true;
        public bool IsRunning { get; private set; }
        public bool IsComplete { get; private set; }
        public bool IsCanceled { get; private set; }
        public bool Pass { get; set; }
        public int Progress { get; set; }
        public int StatusCategory => 0;
        public int StatusCode => 0;
        public string GetFeatureName() => "Self-test";
        /// <summary>
        /// The body runs on the thread pool, so IsRunning may still be false just after Execute
        /// returns. It stays true until Cancel or Finish completes _end.
        /// </summary>
        public Task Execute() => Task.Run(async () =>
        {
            IsRunning = true;
            await _end.Task;
            IsRunning = false;
            IsComplete = true;
        });
        /// <summary>
        /// Cancel and Finish complete the same source, so a canceled scan still ends with
        /// IsComplete true. TrySetResult makes any later call a no-op.
        /// </summary>
        public void Cancel()
        {
            IsCanceled = true;
            _end.TrySetResult();
        }
        public void Finish(bool pass)
        {
            // Pass is set before the release, so it is already in place when Execute's tail runs.
            Pass = pass;
            _end.TrySetResult();
        }
    }

    /// <summary>
    /// A drive whose firmware is out of date; an update runs while the test holds it and passes or
    /// fails as the test says.
    /// </summary>
    internal class Firmware : IFirmwareUpdateProvider
    {
        /// <summary>
        /// The test completes this with true for a passing update and false for a failing one.
        /// </summary>
        public TaskCompletionSource<bool> Outcome = new(TaskCreationOptions.RunContinuationsAsynchronously);
        public FirmwareUpdateStatus Status = FirmwareUpdateStatus.OutOfDate;
        /// <summary>
        /// Counts ExecuteUpdateAsync calls, so a test can check that an update started only once.
        /// </summary>
        public int Updates;
        public async Task ExecuteUpdateAsync()
        {
            Updates++;
            Status = FirmwareUpdateStatus.Updating;
            // Status stays Updating until Outcome completes, then becomes UpdatePass or
            // UpdateFail.
            Status = await Outcome.Task ? FirmwareUpdateStatus.UpdatePass : FirmwareUpdateStatus.UpdateFail;
        }
        public FirmwareUpdateStatus GetUpdateStatus() => Status;
        /// <summary>
        /// Progress reads 40 only while updating and 0 otherwise.
        /// </summary>
        public int GetUpdateProgress() => Status == FirmwareUpdateStatus.Updating ? 40 : 0;
        public string GetTargetFirmware() => "FW2";
        public string GetCurrentFirmware() => "FW1";
    }

    /// <summary>
    /// The RAID driver: any two drives are compatible, a created volume migrates in two polls and
    /// takes the name it is given.
    /// </summary>
    internal class Raid : IRaidProvider
    {
        /// <summary>
        /// Members, Type and Name hold what the last CreateRaid or RenameRaid call passed in.
        /// </summary>
        public List<uint> Members;
        public RaidType Type;
        public string Name;
        /// <summary>
        /// Counted across every volume ID and never reset, so only the first volume created sees
        /// the two-poll migration.
        /// </summary>
        private int _polls;
        public IOperationStatus GetSupportedRaidTypes(out IEnumerable<RaidType> raidTypes)
        {
            raidTypes = new[] { RaidType.StorageSpaces };
            return new OperationStatus(true);
        }
        public IOperationStatus GetCompatibleDrives(uint deviceId, out IEnumerable<uint> compatibleDrives)
        {
            // Drives 1 and 2 are returned whatever deviceId is asked about.
            compatibleDrives = new List<uint> { 1, 2 };
            return new OperationStatus(true);
        }
        public IOperationStatus GetEstimatedSize(List<uint> members, out ulong minSize, out ulong maxSize)
        {
            (minSize, maxSize) = (1, 512UL << 30);
            return new OperationStatus(true);
        }
        public IOperationStatus CreateRaid(List<uint> members, RaidType raidType, RaidStripSize stripSize, out Guid volumeId)
        {
            (Members, Type, volumeId) = (members, raidType, Guid.NewGuid());
            return new OperationStatus(true);
        }
        public IOperationStatus GetMigrationInfo(Guid volumeId, out bool isRunning, out RaidMigrationType migrationType, out uint progress)
        {
            _polls++;
            (isRunning, migrationType, progress) = (_polls < 2, RaidMigrationType.Initializing, _polls < 2 ? 50u : 100u);
            return new OperationStatus(true);
        }
        public IOperationStatus DeleteRaid(Guid volumeId) => throw new NotSupportedException();
        public IOperationStatus RenameRaid(Guid volumeId, string newName)
        {
            Name = newName;
            return new OperationStatus(true);
        }
    }

    /// <summary>
    /// Keeps the errors the code logs, so a test sees an exception the code caught.
    /// </summary>
    internal class Log : ILogger
    {
        /// <summary>
        /// Each Error overload adds one entry; Info and Warn messages are dropped.
        /// </summary>
        public readonly List<string> Errors = new();
        public string LogPath => string.Empty;
        public void Info(string message, object obj) { }
        public void Info(string message) { }
        public void InfoWithSeparator(string message) { }
        public void Title(string title) { }
        public void Warn(string message) { }
        public void Warn(string message, object obj) { }
        public void Warn(Exception exception, string message) { }
        public void Error(string message) => Errors.Add(message);
        public void Error(Exception exception) => Errors.Add(exception.ToString());
        /// <summary>
        /// Message and exception text are joined with a space, so a test can look for either part.
        /// </summary>
        public void Error(Exception exception, string message) => Errors.Add(message + " " + exception);
        public void ChangeConfig(ILoggerConfig config) { }
    }

    /// <summary>
    /// The packaged driver, which lists none of the test drives.
    /// </summary>
    internal class DriverApi : IDriverApiProvider, IDriverDto
    {
        public bool IsDriverAvailable => true;
        public IDriverDto GetDriverDto() => this;
        public Task<bool> InstallDriverAsync(bool forceOnDevice) => throw new NotSupportedException();
        /// <summary>
        /// An empty device list, so no test drive is covered by the packaged driver.
        /// </summary>
        public IEnumerable<string> InfDeviceIds => new string[0];
        public Version InfDriverVersion => new Version(2, 1);
    }

    internal class TrimDto : ITrimDto
    {
        public ScheduleFrequency ScheduleFrequency => default;
        public DateTime? LastTrimRun => null;
        public DateTime? LastTrimScheduledRun => null;
    }

    /// <summary>
    /// A 100 GB drive with room for an over-provisioning area of up to 40 GB (30 GB without
    /// shrinking a partition).
    /// </summary>
    internal class Uop : IUserOverprovisioningProvider
    {
        /// <summary>
        /// Null means over-provisioning is off; EnableAsync and DisableAsync set and clear it.
        /// </summary>
        public ulong? Size;
        public bool IsSupported() => true;
        public bool? IsEnabled() => Size.HasValue;
        public ulong? GetCurrentSize() => Size;
        /// <summary>
        /// The sizes are 30 &lt;&lt; 30, 40 &lt;&lt; 30 and 1 &lt;&lt; 30 bytes: 30 GiB without
        /// shrinking, 40 GiB at most and 1 GiB at least.
        /// </summary>
        public Task<(ulong? MaxNoShrinkSize, ulong? MaxSize, ulong? MinSize)> GetSizesAsync() => Task.FromResult<(ulong?, ulong?, ulong?)>((30UL << 30, 40UL << 30, 1UL << 30));
        public Task<bool> EnableAsync(ulong requestedSize)
        {
            Size = requestedSize;
            return Task.FromResult(true);
        }
        /// <summary>
        /// extendDataPartition is ignored; every call just clears the size.
        /// </summary>
        public Task<bool> DisableAsync(bool extendDataPartition)
        {
            Size = null;
            return Task.FromResult(true);
        }
    }

    internal class NoUop : IUserOverprovisioningProvider
    {
        public bool IsSupported() => false;
        public bool? IsEnabled() => null;
        public ulong? GetCurrentSize() => null;
        public Task<(ulong? MaxNoShrinkSize, ulong? MaxSize, ulong? MinSize)> GetSizesAsync() => throw new NotSupportedException();
        public Task<bool> EnableAsync(ulong requestedSize) => throw new NotSupportedException();
        public Task<bool> DisableAsync(bool extendDataPartition) => throw new NotSupportedException();
    }

    internal class AppConfig : IAppConfigProvider
    {
        /// <summary>
        /// Every key yields ",".
        /// </summary>
        public string GetAppConfigValue(AppConfigKeys key) => ",";
    }

    internal class Clock : ITimeWrapper
    {
        public DateTime GetDateTimeNow() => DateTime.Now;
        /// <summary>
        /// Returns the value unchanged whatever the unit.
        /// </summary>
        public double GetTime(TimeUnit unit, double value) => value;
    }

    /// <summary>
    /// The system restart: counted, never done; the machine last started an hour ago.
    /// </summary>
    internal class Restarts : IRestartProvider, IEnvironment
    {
        public int Count;
        public Task<bool> RestartSystemAsync()
        {
            Count++;
            return Task.FromResult(true);
        }
        /// <summary>
        /// 3,600,000 ms is one hour.
        /// </summary>
        public long MillisecondsSinceReboot => 3_600_000;
    }
}

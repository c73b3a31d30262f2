/*
 * Provides in-memory doubles for the domain tests. They include a logger that discards everything,
 * device and partition DTOs with defaults, and a device mapper that serves lists the test fills.
 * There is also a feature executor that forwards calls to delegates, a feature whose run pauses
 * half way, and a dictionary-backed settings store. Tests fill the public fields and properties
 * before handing the doubles to real use cases, then read them back to see what the use cases did.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Domain.DataInterfaces;
using Domain.Interfaces;
using Domain.PresentationInterfaces;

namespace Tests.Domain
{
    // Test doubles of the data-layer contracts (which face the drives and Windows) and of the
    // settings store (Windows ApplicationData). Everything else in these tests is the real code.

    internal class NullLogger : ILogger
    {
        public string LogPath => string.Empty;
        public void Info(string message, object obj) { }
        public void Info(string message) { }
        public void InfoWithSeparator(string message) { }
        public void Title(string title) { }
        public void Warn(string message) { }
        public void Warn(string message, object obj) { }
        public void Warn(Exception exception, string message) { }
        public void Error(string message) { }
        public void Error(Exception exception) { }
        public void Error(Exception exception, string message) { }
        public void ChangeConfig(ILoggerConfig config) { }
    }

    /// <summary>
    /// The defaults describe an NVMe drive with placeholder names, so a test sets only the fields
    /// it checks; IsNVMe must be set to false to model a non-NVMe drive.
    /// </summary>
    internal class DeviceDto : IStorageDeviceDto
    {
        public uint DeviceNumber { get; set; }
        public string ModelNumber { get; set; } = "Drive";
        public string SerialNumber { get; set; } = "SN";
        public string Firmware { get; set; } = "FW1";
        public uint PciLinkGenSpeed { get; set; } = 4;
        public uint PciLinkWidth { get; set; } = 4;
        public long PhysicalDriveSize { get; set; }
        public bool IsNVMe { get; set; } = true;
        public bool IsHdd { get; set; }
        public bool IsOsDrive { get; set; }
        public bool IsLanberoDriver { get; set; }
        public string DriverDescription { get; set; } = "Controller";
        public string DriverProvider { get; set; }
        public string DriverVersion { get; set; }
        /// <summary>
        /// Both ID lists start empty rather than null, so object initializers such as HardwareIds =
        /// { ... } add to them.
        /// </summary>
        public IList<string> HardwareIds { get; set; } = new List<string>();
        public IList<string> CompatibleIds { get; set; } = new List<string>();
    }

    internal class PartDto : IPartitionDto
    {
        public string PartitionLetter { get; set; }
        public string PartitionLabel { get; set; }
        public long PartitionSize { get; set; }
        public long PartitionFreeSpace { get; set; }
        /// <summary>
        /// Left unset, the nullable PartitionType stays null.
        /// </summary>
        public PartitionType? PartitionType { get; set; }
    }

    internal class FakeDeviceMapper : IDeviceMapper
    {
        /// <summary>
        /// These are public fields so that tests can fill them in object initializers; Devices = {
        /// ... } adds to this list, and Partitions = { [n] = ... } adds to this dictionary.
        /// </summary>
        public List<DeviceDto> Devices = new();
        public Dictionary<uint, List<PartDto>> Partitions = new();
        public List<Data.Access.RaidDto> Raids = new();
        public void Scan() { }
        public IEnumerable<IStorageDeviceDto> GetStorageDevicesDto() => Devices;
        /// <summary>
        /// The filter is IsNVMe, which defaults to true, so only devices explicitly marked false
        /// are dropped.
        /// </summary>
        public IEnumerable<IStorageDeviceDto> GetStorageNvmeDevicesDto() => Devices.Where(d => d.IsNVMe);
        /// <summary>
        /// Single throws when no device has the number or when more than one does.
        /// </summary>
        public IStorageDeviceDto GetStorageDeviceDto(uint deviceNumber) => Devices.Single(d => d.DeviceNumber == deviceNumber);
        public IEnumerable<IPartitionDto> GetPartitionsDto(uint deviceNumber, bool withIntelDrivePresent = false)
            => Partitions.TryGetValue(deviceNumber, out var parts) ? parts : new List<PartDto>();
        public IEnumerable<IRaidDto> GetRaidDtos() => Raids;
    }

    internal class OperationStatus : IOperationStatus
    {
        public OperationStatus(bool isSuccess) { IsSuccess = isSuccess; }
        public int Category => 0;
        /// <summary>
        /// Code is 0 on success and 1 otherwise; Category and Message are fixed.
        /// </summary>
        public int Code => IsSuccess ? 0 : 1;
        public bool IsSuccess { get; }
        public string Message => string.Empty;
    }

    /// <summary>
    /// Only the members a test sets are served; any other call fails the test.
    /// </summary>
    internal class FakeFeatureExecutor : IFeatureExecutor
    {
        /// <summary>
        /// Calling a member whose delegate was left null throws NullReferenceException, so an
        /// unexpected call fails the test.
        /// </summary>
        public Func<uint, List<ISmartEntity>> Smart;
        public Func<IdentifyType, uint, List<IIdentifyItemEntity>> Identify;
        public Func<uint, List<IDiagnosticScanResultDto>, bool> SelfTestResults;
        public Func<string, ScheduleFrequency, bool> TrimScheduler;
        public Func<uint, ITrimDto> Trim;
        public Func<uint, IRunningFeature> TrimFeature;
        /// <summary>
        /// Raid is returned as it is, so GetRaidProvider gives null when Raid is unset.
        /// </summary>
        public IRaidProvider Raid;

        public List<ISmartEntity> ExecuteSmart(uint deviceNumber) => Smart(deviceNumber);
        public List<IIdentifyItemEntity> ExectuteIdentify(IdentifyType identifyType, uint deviceNumber) => Identify(identifyType, deviceNumber);
        public bool GetDeviceSelfTestLastResults(uint deviceNumber, List<IDiagnosticScanResultDto> results) => SelfTestResults(deviceNumber, results);
        public bool SetTrimScheduler(string partitionLetter, ScheduleFrequency frequency) => TrimScheduler(partitionLetter, frequency);
        public ITrimDto GetTrimDto(uint deviceNumber) => Trim(deviceNumber);
        public IRunningFeature GetTrimFeature(uint deviceNumber) => TrimFeature(deviceNumber);
        public IRaidProvider GetRaidProvider() => Raid;

        /// <summary>
        /// The members below have no delegate and always throw NotImplementedException.
        /// </summary>
        public void ExecuteHealthScan(uint deviceNumber, bool useBackgroundWorker, IHealthScanResultDto result) => throw new NotImplementedException();
        public void ExecuteHostMemoryBuffer(uint deviceNumber, bool useBackgroundWorker, IHmbResultDto result) => throw new NotImplementedException();
        public void ExecuteSytemInformation(ISystemInformationEntity systemInformation) => throw new NotImplementedException();
        public bool IsDstSupported(uint deviceNumber) => throw new NotImplementedException();
        public IRunningFeature GetClearWriteCacheFeature(IStorageDeviceDto storageDevice) => throw new NotImplementedException();
        public IRunningFeature GetDiagnosticScanFeature(IStorageDeviceDto storageDevice, DiagnosticScanType scanType) => throw new NotImplementedException();
        public IRunningFeature GetSecureEraseFeature(IStorageDeviceDto storageDevice) => throw new NotImplementedException();
        public IDiskPerformanceCounter GetDiskPerformanceCounter(string counterName, uint diskNumber) => throw new NotImplementedException();
        public IDiskTemperatureProvider GetSmartDiskTemperatureProvider(uint deviceNumber) => throw new NotImplementedException();
        public IFirmwareUpdateProvider GetFirmwareUpdateProvider(uint deviceNumber) => throw new NotImplementedException();
        public IFastLaneDataProvider GetFastLaneDataProvider(uint deviceNumber) => throw new NotImplementedException();
        public ICustomizeFastLaneDataProvider GetCustomizeFastLaneDataProvider(uint deviceNumber) => throw new NotImplementedException();
        public IUserOverprovisioningProvider GetUopDataProvider(uint deviceNumber) => throw new NotImplementedException();
        public IRaidBootProvider GetRaidBootProvider() => throw new NotImplementedException();
        public IDriverApiProvider GetDriverApiProvider() => throw new NotImplementedException();
    }

    /// <summary>
    /// A feature that runs for a short while, reporting 50 % half way, then passes.
    /// </summary>
    internal class FakeRunningFeature : IRunningFeature
    {
        /// <summary>
        /// CanEnable is settable so a test can make a feature unavailable for some devices.
        /// </summary>
        public bool CanEnable { get; set; } = true;
        public bool IsRunning { get; private set; }
        public bool IsComplete { get; private set; }
        public bool IsCanceled { get; private set; }
        public bool Pass { get; private set; }
        // Half way, the feature waits until its progress has been read once (or half a second).
        private readonly TaskCompletionSource _halfWayRead = new(TaskCreationOptions.RunContinuationsAsynchronously);
        private int _progress;
        public int Progress
        {
            // Reading Progress while it is 50 releases the waiting Execute; later reads do nothing
            // because TrySetResult completes the source only once.
            get { if (_progress == 50) _halfWayRead.TrySetResult(); return _progress; }
            private set => _progress = value;
        }
        public int StatusCategory => 0;
        public int StatusCode => 0;
        /// <summary>
        /// Execute increments this once per call, and tests compare it to count runs.
        /// </summary>
        public int Executions;
        public string GetFeatureName() => "Fake";
        /// <summary>
        /// Task.Run hands the task back to the caller at once while the feature goes on to mark
        /// itself running at 50 %.
        /// </summary>
        public Task Execute() => Task.Run(async () =>
        {
            Executions++;
            IsRunning = true;
            Progress = 50;
            // If nobody reads Progress within 500 ms, the run continues anyway, so a use case that
            // never polls still finishes.
            await Task.WhenAny(_halfWayRead.Task, Task.Delay(500));
            Progress = 100;
            Pass = true;
            IsComplete = true;
            IsRunning = false;
        });
        /// <summary>
        /// Cancel only sets the flag and does not stop a run in progress, which still ends as
        /// passed.
        /// </summary>
        public void Cancel() => IsCanceled = true;
    }

    /// <summary>
    /// Saving overwrites an existing key, a missing key loads as null, and removing a missing key
    /// does nothing.
    /// </summary>
    internal class MemorySettingsStore : IAppSettingsStore
    {
        public Dictionary<string, object> Values = new();
        public void SaveSettings(string key, object value) => Values[key] = value;
        public object LoadSettings(string key) => Values.TryGetValue(key, out var v) ? v : null;
        public void RemoveSetting(string key) => Values.Remove(key);
        public bool SettingExists(string key) => Values.ContainsKey(key);
    }
}

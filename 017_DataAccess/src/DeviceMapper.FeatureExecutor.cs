/*
 * Runs the storage toolkit's per-drive features for the data layer and turns their results into
 * domain entities and providers. Each call resolves a device number to a toolkit device through
 * the enclosing DeviceMapper and builds a new feature with one of the injected creators. The
 * Execute methods run that feature to completion on the calling thread (Run polls until it stops,
 * ThrowOnFailure checks its status in some of them) and dispose it. The Get methods hand the new
 * feature, unrun, to a provider or return it to the caller. Shared state is the mapper, the single
 * SystemInformationBase instance and the two fixed providers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Threading;
using Domain.DataInterfaces;
using Domain.Interfaces;
using ManagedTDK.Interfaces;

namespace Data.Access
{
    public partial class DeviceMapper
    {
        /// <summary>
        /// Runs the toolkit's features on the drives of a DeviceMapper, building each feature
        /// afresh with the creators it is given. Device numbers are the mapper's.
        /// </summary>
        public class FeatureExecutor : IFeatureExecutor
        {
            /// <summary>
            /// Milliseconds Run sleeps between IsRunning checks; a feature that stops just after a
            /// check waits up to this much longer.
            /// </summary>
            private const int PollInterval = 100;

            /// <summary>
            /// Held as the concrete type so this class can use the mapper's own members, its logger
            /// and its toolkit device, drive and partition lookups.
            /// </summary>
            private readonly DeviceMapper _deviceMapper;
            /// <summary>
            /// One instance used by every ExecuteSytemInformation call; it is run again each time
            /// and not disposed here.
            /// </summary>
            private readonly SystemInformationBase _systemInformation;
            private readonly Func<IDevice, bool, HealthScanBase> _healthScanCreator;
            private readonly Func<IDevice, HostMemoryBufferBase> _hostMemoryBufferCreator;
            private readonly Func<IDevice, IdentifyType, IdentifyBase> _identifyCreator;
            /// <summary>
            /// Takes the device, the self-test type and a flag; IsDstSupported and
            /// GetDeviceSelfTestLastResults pass Short and false.
            /// </summary>
            private readonly Func<IDevice, DeviceSelfTestBase.TypeEnum, bool, DeviceSelfTestBase> _deviceSelfTestCreator;
            private readonly Func<DeviceSelfTestBase.ResultData, IDiagnosticScanResultDto> _deviceSelfTestResultCreator;
            private readonly Func<IDevice, bool, IRunningFeature> _clearWriteCacheFeatureCreator;
            private readonly Func<IDevice, bool, DeviceSelfTestBase.TypeEnum, IRunningFeature> _diagnosticScanFeatureCreator;
            private readonly Func<IDevice, SmartBase> _smartCreator;
            private readonly Func<SmartBase, IDiskTemperatureProvider> _smartDiskTemperatureProviderCreator;
            private readonly Func<SmartName, string, ISmartEntity> _smartEntityCreator;
            private readonly Func<IDevice, bool, IRunningFeature> _trimFeatureCreator;
            private readonly Func<IDevice, OptimizerBase> _trimProviderCreator;
            private readonly Func<IDevice, IHostMemoryCache> _fastLaneCreator;
            private readonly Func<IHostMemoryCache, IFastLaneDataProvider> _fastLaneDataProviderCreator;
            private readonly Func<IDevice, bool, FirmwareUpdateBase> _firmwareUpdateCreator;
            private readonly Func<FirmwareUpdateBase, IFirmwareUpdateProvider> _firmwareUpdateProviderCreator;
            private readonly Func<IDevice, bool, IRunningFeature> _secureEraseFeatureCreator;
            /// <summary>
            /// Arguments in order: schedule frequency, the last trim run, and the schedule's last
            /// run.
            /// </summary>
            private readonly Func<ScheduleFrequency, DateTime?, DateTime?, ITrimDto> _trimDtoCreator;
            /// <summary>
            /// Arguments in order: identify type, low word, high word, description, value, type and
            /// the field's bit items.
            /// </summary>
            private readonly Func<IdentifyType, uint, uint, string, string, string, List<IIdentifyBitItemEntity>, IIdentifyItemEntity> _identifyItemCreator;
            private readonly Func<DeviceInformationItemBit, IIdentifyBitItemEntity> _identifyBitCreator;
            private readonly Func<IDevice, IUserOverProvisioning> _uopCreator;
            private readonly Func<IUserOverProvisioning, IUserOverprovisioningProvider> _uopProviderCreator;
            private readonly Func<IDevice, ICustomizeFastLaneDataProvider> _customizeFastLaneDataProviderCreator;
            private readonly Func<IEnumerable<IDevice>, IRaidProvider> _raidProviderCreator;
            private readonly IRaidBootProvider _raidBootProvider;
            private readonly IDriverApiProvider _driverApiProvider;
            /// <summary>
            /// Takes the counter name and the disk number already cast to int.
            /// </summary>
            private readonly Func<string, int, IDiskPerformanceCounter> _diskPerformanceCounterCreator;

            /// <param name="deviceMapper">Must be a DeviceMapper: the features run on its toolkit devices.</param>
            public FeatureExecutor(
                IDeviceMapper deviceMapper,
                SystemInformationBase systemInformation,
                Func<IDevice, bool, HealthScanBase> healthScanCreator,
                Func<IDevice, HostMemoryBufferBase> hostMemoryBufferCreator,
                Func<IDevice, IdentifyType, IdentifyBase> identifyCreator,
                Func<IDevice, DeviceSelfTestBase.TypeEnum, bool, DeviceSelfTestBase> deviceSelfTestCreator,
                Func<DeviceSelfTestBase.ResultData, IDiagnosticScanResultDto> deviceSelfTestResultCreator,
                Func<IDevice, bool, IRunningFeature> clearWriteCacheFeatureCreator,
                Func<IDevice, bool, DeviceSelfTestBase.TypeEnum, IRunningFeature> diagnosticScanFeatureCreator,
                Func<IDevice, SmartBase> smartCreator,
                Func<SmartBase, IDiskTemperatureProvider> smartDiskTemperatureProviderCreator,
                Func<SmartName, string, ISmartEntity> smartEntityCreator,
                Func<IDevice, bool, IRunningFeature> trimFeatureCreator,
                Func<IDevice, OptimizerBase> trimProviderCreator,
                Func<IDevice, IHostMemoryCache> fastLaneCreator,
                Func<IHostMemoryCache, IFastLaneDataProvider> fastLaneDataProviderCreator,
                Func<IDevice, bool, FirmwareUpdateBase> firmwareUpdateCreator,
                Func<FirmwareUpdateBase, IFirmwareUpdateProvider> firmwareUpdateProviderCreator,
                Func<IDevice, bool, IRunningFeature> secureEraseFeatureCreator,
                Func<ScheduleFrequency, DateTime?, DateTime?, ITrimDto> trimDtoCreator,
                Func<IdentifyType, uint, uint, string, string, string, List<IIdentifyBitItemEntity>, IIdentifyItemEntity> identifyItemCreator,
                Func<DeviceInformationItemBit, IIdentifyBitItemEntity> identifyBitCreator,
                Func<IDevice, IUserOverProvisioning> uopCreator,
                Func<IUserOverProvisioning, IUserOverprovisioningProvider> uopProviderCreator,
                Func<IDevice, ICustomizeFastLaneDataProvider> customizeFastLaneDataProviderCreator,
                Func<IEnumerable<IDevice>, IRaidProvider> raidProviderCreator,
                IRaidBootProvider raidBootProvider,
                IDriverApiProvider driverApiProvider,
                Func<string, int, IDiskPerformanceCounter> diskPerformanceCounterCreator)
            {
                // The cast throws InvalidCastException for any other IDeviceMapper implementation.
                // A null argument passes the cast and fails only when a method first uses the
                // mapper. No other argument is checked for null.
                _deviceMapper = (DeviceMapper)deviceMapper;
                _systemInformation = systemInformation;
                _healthScanCreator = healthScanCreator;
                _hostMemoryBufferCreator = hostMemoryBufferCreator;
                _identifyCreator = identifyCreator;
                _deviceSelfTestCreator = deviceSelfTestCreator;
                _deviceSelfTestResultCreator = deviceSelfTestResultCreator;
                _clearWriteCacheFeatureCreator = clearWriteCacheFeatureCreator;
                _diagnosticScanFeatureCreator = diagnosticScanFeatureCreator;
                _smartCreator = smartCreator;
                _smartDiskTemperatureProviderCreator = smartDiskTemperatureProviderCreator;
                _smartEntityCreator = smartEntityCreator;
                _trimFeatureCreator = trimFeatureCreator;
                _trimProviderCreator = trimProviderCreator;
                _fastLaneCreator = fastLaneCreator;
                _fastLaneDataProviderCreator = fastLaneDataProviderCreator;
                _firmwareUpdateCreator = firmwareUpdateCreator;
                _firmwareUpdateProviderCreator = firmwareUpdateProviderCreator;
                _secureEraseFeatureCreator = secureEraseFeatureCreator;
                _trimDtoCreator = trimDtoCreator;
                _identifyItemCreator = identifyItemCreator;
                _identifyBitCreator = identifyBitCreator;
                _uopCreator = uopCreator;
                _uopProviderCreator = uopProviderCreator;
                _customizeFastLaneDataProviderCreator = customizeFastLaneDataProviderCreator;
                _raidProviderCreator = raidProviderCreator;
                _raidBootProvider = raidBootProvider;
                _driverApiProvider = driverApiProvider;
                _diskPerformanceCounterCreator = diskPerformanceCounterCreator;
            }

            /// <summary>
            /// Reads the drive's SMART / health log: the critical warning flags ("True"/"False"),
            /// then the counters as decimal text. Temperatures are in Kelvin. Throws when the read
            /// fails.
            /// </summary>
            public List<ISmartEntity> ExecuteSmart(uint deviceNumber)
            {
                // A new SMART feature per call, disposed in finally whether reading succeeds or
                // throws.
                var smart = _smartCreator(Device(deviceNumber));
                try
                {
                    // Run blocks until the read stops. ThrowOnFailure then checks Status, so a
                    // failed read throws before any value is taken from the feature.
                    Run(smart);
                    ThrowOnFailure(smart, "SMART");

                    // The six warning flags go through the object overload, so a bool becomes
                    // "True" or "False". Properties typed SmartBase.BigValue pick the other
                    // overload and become one decimal number.
                    var warnings = smart.CriticalWarnings;
                    return new List<ISmartEntity>
                    {
                        Smart(SmartName.AvailableSpaceBelowThreshold, warnings.AvailableSpaceBelowThreshold),
                        Smart(SmartName.TemperaturePassedThreshold, warnings.TemperaturePassedThreshold),
                        Smart(SmartName.ReliabilityDegraded, warnings.ReliabilityDegraded),
                        Smart(SmartName.MediaReadOnly, warnings.MediaReadOnly),
                        Smart(SmartName.MemoryBackupFailed, warnings.MemoryBackupFailed),
                        Smart(SmartName.RegionReadOnlyOrUnreliable, warnings.RegionReadOnlyOrUnreliable),
                        Smart(SmartName.CompositTemperature, smart.CompositTemperature),
                        Smart(SmartName.AvailableSpare, smart.AvailableSpare),
                        Smart(SmartName.AvailableSpareThreshold, smart.AvailableSpareThreshold),
                        Smart(SmartName.LifePercentageUsed, smart.LifePercentageUsed),
                        Smart(SmartName.DataUnitsRead, smart.DataUnitsRead),
                        Smart(SmartName.DataUnitsWritten, smart.DataUnitsWritten),
                        Smart(SmartName.HostReadCommands, smart.HostReadCommands),
                        Smart(SmartName.HostWriteCommands, smart.HostWriteCommands),
                        Smart(SmartName.ControllerBusyTime, smart.ControllerBusyTime),
                        Smart(SmartName.PowerCycles, smart.PowerCycles),
                        Smart(SmartName.PowerOnHours, smart.PowerOnHours),
                        Smart(SmartName.UnsafeShutdowns, smart.UnsafeShutdowns),
                        Smart(SmartName.IntegrityErrors, smart.IntegrityErrors),
                        Smart(SmartName.ErrorLogEntries, smart.ErrorLogEntries),
                        Smart(SmartName.WarningCompositeTemperatureTime, smart.WarningCompositeTemperatureTime),
                        Smart(SmartName.CriticalCompositeTemperatureTime, smart.CriticalCompositeTemperatureTime),
                        Smart(SmartName.TemperatureSensor1, smart.TemperatureSensor1),
                        Smart(SmartName.TemperatureSensor2, smart.TemperatureSensor2),
                        Smart(SmartName.TemperatureSensor3, smart.TemperatureSensor3),
                        Smart(SmartName.TemperatureSensor4, smart.TemperatureSensor4),
                        Smart(SmartName.TemperatureSensor5, smart.TemperatureSensor5),
                        Smart(SmartName.TemperatureSensor6, smart.TemperatureSensor6),
                        Smart(SmartName.TemperatureSensor7, smart.TemperatureSensor7),
                        Smart(SmartName.TemperatureSensor8, smart.TemperatureSensor8),
                    };
                }
                finally
                {
                    (smart as IDisposable)?.Dispose();
                }
            }

            /// <summary>
            /// The identify data of the controller (DiskOrController) or of the namespace, one item
            /// per field with its bits. Throws when the read fails.
            /// </summary>
            public List<IIdentifyItemEntity> ExectuteIdentify(IdentifyType identifyType, uint deviceNumber)
            {
                // A new identify feature for the requested type, run to completion and disposed in
                // finally.
                var identify = _identifyCreator(Device(deviceNumber), identifyType);
                try
                {
                    Run(identify);
                    ThrowOnFailure(identify, "Identify");
                    // Each DeviceInformationItem becomes one entity. A null Bits list becomes an
                    // empty bit list instead of failing in Select.
                    return identify.DeviceInformationItems
                        .Select(item => _identifyItemCreator(identifyType, item.WordLow, item.WordHigh, item.Description, item.Value, item.Type,
                            (item.Bits ?? new List<DeviceInformationItemBit>()).Select(_identifyBitCreator).ToList()))
                        .ToList();
                }
                finally
                {
                    (identify as IDisposable)?.Dispose();
                }
            }

            public void ExecuteHealthScan(uint deviceNumber, bool useBackgroundWorker, IHealthScanResultDto result)
            {
                // The bool goes to the health scan creator as given; Run still waits for the scan
                // to stop before the results are read.
                var healthScan = _healthScanCreator(Device(deviceNumber), useBackgroundWorker);
                try
                {
                    // Status is not checked here, so result receives Health and Life as they stand
                    // after the run.
                    Run(healthScan);
                    result.DeviceHealth = healthScan.Health;
                    result.DeviceLifeRemaining = healthScan.Life;
                }
                finally
                {
                    (healthScan as IDisposable)?.Dispose();
                }
            }

            public void ExecuteHostMemoryBuffer(uint deviceNumber, bool useBackgroundWorker, IHmbResultDto result)
            {
                // Only the device is passed to this creator. The three result fields are copied
                // after Run returns, without a status check.
                var hostMemoryBuffer = _hostMemoryBufferCreator(Device(deviceNumber));
                try
                {
                    Run(hostMemoryBuffer);
                    result.IsHmbSupported = hostMemoryBuffer.IsSupported;
                    result.IsEnabled = hostMemoryBuffer.IsEnabled;
                    result.HmbSize = hostMemoryBuffer.Size;
                }
                finally
                {
                    (hostMemoryBuffer as IDisposable)?.Dispose();
                }
            }

            public void ExecuteSytemInformation(ISystemInformationEntity systemInformation)
            {
                // The shared instance is re-run on each call, so the values copied below come from
                // this latest run.
                Run(_systemInformation);
                systemInformation.OsName = _systemInformation.OperatingSystemName;
                systemInformation.OsVersion = _systemInformation.OperatingSystemVersion;
                systemInformation.CPU = _systemInformation.CpuName;
                systemInformation.MotherBoardManufacturer = _systemInformation.MotherboardManufacturer;
                systemInformation.MotherBoardModel = _systemInformation.MotherboardModel;
                systemInformation.ComputerName = _systemInformation.ComputerName;
            }

            public bool IsDstSupported(uint deviceNumber)
            {
                // The self-test object is built only to read CanEnable. It is not executed here,
                // and it is disposed in finally.
                var deviceSelfTest = _deviceSelfTestCreator(Device(deviceNumber), DeviceSelfTestBase.TypeEnum.Short, false);
                try
                {
                    return deviceSelfTest.CanEnable;
                }
                finally
                {
                    (deviceSelfTest as IDisposable)?.Dispose();
                }
            }

            /// <summary>
            /// False, with nothing added, when the drive's self-test log cannot be read.
            /// </summary>
            public bool GetDeviceSelfTestLastResults(uint deviceNumber, List<IDiagnosticScanResultDto> results)
            {
                // The same kind of self-test object as in IsDstSupported, used only to read the
                // previous results and not executed.
                var deviceSelfTest = _deviceSelfTestCreator(Device(deviceNumber), DeviceSelfTestBase.TypeEnum.Short, false);
                try
                {
                    var status = deviceSelfTest.GetPreviousResults(out var resultData);
                    if (!status.IsSuccess)
                    {
                        // Logged through the enclosing mapper's logger. On this path results is
                        // left untouched.
                        _deviceMapper._logger.Error($"Reading the self-test log of device {deviceNumber} failed: {status.Message}");
                        return false;
                    }

                    // Appended to the caller's list, which is not cleared first; each toolkit
                    // ResultData becomes one DTO.
                    results.AddRange(resultData.Select(_deviceSelfTestResultCreator));
                    return true;
                }
                finally
                {
                    (deviceSelfTest as IDisposable)?.Dispose();
                }
            }

            /// <summary>
            /// The trim schedule, when trim last ran, and, while a schedule is set, that same time
            /// as the schedule's last run. The toolkit's Custom schedule shows as Disabled.
            /// </summary>
            public ITrimDto GetTrimDto(uint deviceNumber)
            {
                var optimizer = _trimProviderCreator(Device(deviceNumber));
                try
                {
                    // A failed read of the schedule throws here, whereas SetTrimScheduler logs and
                    // returns false.
                    var status = optimizer.GetScheduledFrequency(out OptimizerBase.ScheduleFrequency tdkFrequency);
                    if (!status.IsSuccess)
                    {
                        throw new InvalidOperationException($"Reading the trim schedule failed: {status.Message}");
                    }

                    // Any toolkit value other than Daily, Weekly or Monthly, including Custom,
                    // becomes Disabled.
                    var frequency = tdkFrequency switch
                    {
                        OptimizerBase.ScheduleFrequency.Daily => ScheduleFrequency.Daily,
                        OptimizerBase.ScheduleFrequency.Weekly => ScheduleFrequency.Weekly,
                        OptimizerBase.ScheduleFrequency.Monthly => ScheduleFrequency.Monthly,
                        _ => ScheduleFrequency.Disabled
                    };
                    // Stays null when no schedule is set or the task's last run time cannot be
                    // read; that read failure is neither logged nor thrown.
                    DateTime? lastScheduledRun = null;
                    if (frequency != ScheduleFrequency.Disabled && optimizer.GetTaskLastTimeRun(out DateTime lastRun).IsSuccess)
                    {
                        lastScheduledRun = lastRun;
                    }

                    // optimizer.LastRun is passed whatever the schedule. For example, Weekly with
                    // a readable task time gives (Weekly, LastRun, that time), while Disabled
                    // gives (Disabled, LastRun, null).
                    return _trimDtoCreator(frequency, optimizer.LastRun, lastScheduledRun);
                }
                finally
                {
                    (optimizer as IDisposable)?.Dispose();
                }
            }

            /// <summary>
            /// Sets the trim schedule through the partition with this drive letter.
            /// </summary>
            public bool SetTrimScheduler(string partitionLetter, ScheduleFrequency frequency)
            {
                // Resolved by drive letter rather than device number, so this optimizer is built
                // on the partition's toolkit object.
                var optimizer = _trimProviderCreator(_deviceMapper.GetTdkPartition(partitionLetter));
                try
                {
                    // Converted by numeric value, not by name, so both enums must give each
                    // frequency the same number for the schedule to come out as asked.
                    var status = optimizer.SetScheduledFrequency((OptimizerBase.ScheduleFrequency)(int)frequency);
                    if (!status.IsSuccess)
                    {
                        _deviceMapper._logger.Error($"Setting trim schedule {frequency} on {partitionLetter} failed: {status.Message}");
                    }

                    return status.IsSuccess;
                }
                finally
                {
                    (optimizer as IDisposable)?.Dispose();
                }
            }

            /// <summary>
            /// Returned without being run or disposed, unlike the Execute methods; each of the four
            /// running-feature getters passes true to its creator.
            /// </summary>
            public IRunningFeature GetClearWriteCacheFeature(IStorageDeviceDto storageDevice)
            {
                return _clearWriteCacheFeatureCreator(Device(storageDevice.DeviceNumber), true);
            }

            public IRunningFeature GetDiagnosticScanFeature(IStorageDeviceDto storageDevice, DiagnosticScanType scanType)
            {
                // The toolkit's test types carry the same names as DiagnosticScanType.
                var testType = Enum.Parse<DeviceSelfTestBase.TypeEnum>(scanType.ToString());
                // Enum.Parse throws ArgumentException when the DiagnosticScanType name has no
                // toolkit type of the same name.
                return _diagnosticScanFeatureCreator(Device(storageDevice.DeviceNumber), true, testType);
            }

            public IRunningFeature GetSecureEraseFeature(IStorageDeviceDto storageDevice)
            {
                return _secureEraseFeatureCreator(Device(storageDevice.DeviceNumber), true);
            }

            public IRunningFeature GetTrimFeature(uint deviceNumber)
            {
                return _trimFeatureCreator(Device(deviceNumber), true);
            }

            public IDiskPerformanceCounter GetDiskPerformanceCounter(string counterName, uint diskNumber)
            {
                // In an unchecked context a disk number above int.MaxValue turns negative, for
                // example 4294967295 becomes -1.
                return _diskPerformanceCounterCreator(counterName, (int)diskNumber);
            }

            public IDiskTemperatureProvider GetSmartDiskTemperatureProvider(uint deviceNumber)
            {
                // A fresh SMART feature goes to the temperature provider without being run or
                // disposed here, unlike in ExecuteSmart.
                return _smartDiskTemperatureProviderCreator(_smartCreator(Device(deviceNumber)));
            }

            public IFirmwareUpdateProvider GetFirmwareUpdateProvider(uint deviceNumber)
            {
                // The firmware update object is built with true and handed to the provider unrun;
                // it is not disposed in this method.
                return _firmwareUpdateProviderCreator(_firmwareUpdateCreator(Device(deviceNumber), true));
            }

            public IFastLaneDataProvider GetFastLaneDataProvider(uint deviceNumber)
            {
                // Same pattern: a new host memory cache per call, wrapped and returned without
                // being disposed here.
                return _fastLaneDataProviderCreator(_fastLaneCreator(Device(deviceNumber)));
            }

            public ICustomizeFastLaneDataProvider GetCustomizeFastLaneDataProvider(uint deviceNumber)
            {
                return _customizeFastLaneDataProviderCreator(Device(deviceNumber));
            }

            public IUserOverprovisioningProvider GetUopDataProvider(uint deviceNumber)
            {
                // Same pattern for user over-provisioning: a new toolkit object per call, wrapped
                // in its provider.
                return _uopProviderCreator(_uopCreator(Device(deviceNumber)));
            }

            /// <summary>
            /// Built over the drives found by the last scan.
            /// </summary>
            public IRaidProvider GetRaidProvider()
            {
                // ToList copies the mapper's current drive list, so later scans do not change the
                // set this provider was built on.
                return _raidProviderCreator(_deviceMapper.GetTdkDrives().ToList());
            }

            /// <summary>
            /// These two getters return the same injected instances on every call, while the other
            /// getters build new objects.
            /// </summary>
            public IRaidBootProvider GetRaidBootProvider() => _raidBootProvider;

            public IDriverApiProvider GetDriverApiProvider() => _driverApiProvider;

            /// <summary>
            /// All device-number lookups go through here, so how an unknown number is handled rests
            /// on GetTdkDevice.
            /// </summary>
            private IDevice Device(uint deviceNumber) => _deviceMapper.GetTdkDevice(deviceNumber);

            /// <summary>
            /// Any value is turned into text with ToString; a null value would throw
            /// NullReferenceException here.
            /// </summary>
            private ISmartEntity Smart(SmartName name, object value) => _smartEntityCreator(name, value.ToString());

            /// <summary>
            /// Joins the two halves as High times 2^64 plus Low. For example, High 1 and Low 5 give
            /// 18446744073709551621. BigInteger holds results that no 64-bit type could.
            /// </summary>
            private ISmartEntity Smart(SmartName name, SmartBase.BigValue value) =>
                _smartEntityCreator(name, ((new BigInteger(value.High) << 64) + value.Low).ToString());

            /// <summary>
            /// Runs the feature and waits until it has stopped, also when it works on a background
            /// worker.
            /// </summary>
            private static void Run(IFeature feature)
            {
                // No timeout: the method returns only once IsRunning reads false, blocking the
                // calling thread and sleeping PollInterval between checks.
                feature.execute();
                while (feature.IsRunning)
                {
                    Thread.Sleep(PollInterval);
                }
            }

            private static void ThrowOnFailure(IFeature feature, string featureName)
            {
                // A null Status counts as success, so only an explicit failed status throws; the
                // message carries the category, code and text.
                if (feature.Status != null && !feature.Status.IsSuccess)
                {
                    throw new InvalidOperationException($"{featureName} failed: category {feature.Status.Category}, code {feature.Status.Code}, {feature.Status.Message}");
                }
            }
        }
    }
}

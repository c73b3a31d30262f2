/*
 * Builds a per-disk counter object for one of three metrics. Read and write throughput counters
 * come straight from the feature executor, looked up by a fixed counter name. For temperature, the
 * device mapper decides which injected creator delegate runs: NVMe disks get a SMART temperature
 * provider, and other disks get the raw disk number. A failure while getting a throughput counter,
 * or an unknown disk index, is logged and yields null, so callers must handle a null counter. An
 * unrecognised counter type throws NotSupportedException instead.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases
{
    public class DiskPerformanceCounterFactory : IDiskPerformanceCounterFactory
    {
        /// <summary>
        /// Counter names passed to the executor; the read and write paths differ only in this
        /// string.
        /// </summary>
        private const string ReadCounterName = "Disk Read Bytes/sec";
        private const string WriteCounterName = "Disk Write Bytes/sec";

        private IDeviceMapper _deviceMapper;
        private ILogger _logger;
        private IFeatureExecutor _featureExecutor;

        /// <summary>
        /// Creators for temperature counters, chosen by the storage device's IsNVMe flag. The NVMe
        /// creator takes a temperature provider; the other takes the disk number directly.
        /// </summary>
        private readonly Func<ILogger, IDiskTemperatureProvider, IDiskPerformanceCounter> _nvmeDiskTemperatureCounterCreator;
        private readonly Func<ILogger, uint, IDiskPerformanceCounter> _sataDiskTemperatureCounterCreator;


        public DiskPerformanceCounterFactory(ILogger logger, IDeviceMapper deviceMapper, IFeatureExecutor featureExecutor,
            Func<ILogger, IDiskTemperatureProvider, IDiskPerformanceCounter> nvmeDiskTemperatureCounterCreator,
            Func<ILogger, uint, IDiskPerformanceCounter> sataDiskTemperatureCounterCreator)
        {
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(deviceMapper);
            ArgumentNullException.ThrowIfNull(featureExecutor);
            ArgumentNullException.ThrowIfNull(nvmeDiskTemperatureCounterCreator);
            ArgumentNullException.ThrowIfNull(sataDiskTemperatureCounterCreator);

            _logger = logger;
            _deviceMapper = deviceMapper;
            _featureExecutor = featureExecutor;

            _nvmeDiskTemperatureCounterCreator = nvmeDiskTemperatureCounterCreator;
            _sataDiskTemperatureCounterCreator = sataDiskTemperatureCounterCreator;
        }

        public IDiskPerformanceCounter CreateInstance(uint diskNumber, DiskCounterType counterType)
        {
            switch (counterType)
            {
                case DiskCounterType.ReadSpeed:
                    try
                    {
                        // Any exception from the executor is caught and logged with its message,
                        // and null is returned instead of the exception propagating.
                        return _featureExecutor
                            .GetDiskPerformanceCounter(ReadCounterName, diskNumber);
                    }
                    catch (Exception e)
                    {
                        _logger.Error($"Cannot get Read Performance Counters for device {diskNumber}, ex: {e.Message}");
                        return null;
                    }
                case DiskCounterType.WriteSpeed:
                    try
                    {
                        return _featureExecutor
                            .GetDiskPerformanceCounter(WriteCounterName, diskNumber);

                    }
                    catch (Exception e)
                    {
                        _logger.Error($"Cannot get Write Performance Counters for device {diskNumber}, ex: {e.Message}");
                        return null;
                    }
                case DiskCounterType.Temperature:
                    {
                        // The device list is read again on every temperature request and matched
                        // on DeviceNumber; if numbers repeat, FirstOrDefault takes the first
                        // entry. Example: a request for disk 2 when no entry has DeviceNumber 2
                        // logs an error and returns null.
                        var storageDevice = _deviceMapper.GetStorageDevicesDto().FirstOrDefault(x => x.DeviceNumber == diskNumber);
                        if (storageDevice == null)
                        {
                            _logger.Error($"Cannot find disk with index {diskNumber} so temperature is no available.");
                            return null;
                        }

                        if (storageDevice.IsNVMe)
                        {
                            // Unlike the throughput branches, this branch has no try/catch, so
                            // exceptions from the mapper, the executor or either creator reach the
                            // caller.
                            var diskTemperatureProvider = _featureExecutor.GetSmartDiskTemperatureProvider(storageDevice.DeviceNumber);
                            return _nvmeDiskTemperatureCounterCreator(_logger, diskTemperatureProvider);
                        }
                        else
                        {
                            return _sataDiskTemperatureCounterCreator(_logger, diskNumber);
                        }
                    }

                default:
                    throw new NotSupportedException($"DiskCounterType {counterType} is not supported.");
            }
        }
    }
}

/*
 * Enumerates Plug and Play devices through CIM, pairs each one with its signed-driver record, and
 * keeps the result in _devices so later calls reuse it. The async and blocking paths mirror each
 * other. GetDevicesAsync and GetDevices fill the cache, and GetMatchedDevicesAsync and
 * GetMatchedDevices filter it by hardware or compatible IDs. MapCimInstancesToDevices builds the
 * Device objects from Win32_PnPEntity instances, and MapConnectedDrives then runs over that same
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SetupCore.Cim;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Cim;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.Hardware;
using SetupCore.Interfaces.Logging;
using Microsoft.Management.Infrastructure;

namespace SetupCore.Hardware
{
    public partial class HardwareChecker : IHardwareChecker
    {
        private ICimHelper _cimHelper;
        private ILogger _logger;

        /// <summary>
        /// Shared cache for both paths: once it is set, through IsNotNull checks, GetDevicesAsync
        /// and GetDevices return it without querying CIM again.
        /// </summary>
        private IEnumerable<IDevice> _devices;

        public HardwareChecker(ILogger logger, ICimHelper cimHelper)
        {
            _cimHelper = cimHelper;
            _logger = logger;
        }

        public async Task<IEnumerable<IDevice>> GetDevicesAsync()
        {
            if (_devices.IsNotNull())
            {
                _logger.Info("Devices has been enumerated, using cached objects.");
                return _devices;
            }

            _logger.Info("Enumerating Win32_PnPEntity:");
            var entities = await _cimHelper.EnumeratePnPEntityAsync();
            // The ?. and ?? operators log a count of 0 when the helper returns null.
            _logger.Info($"Found {entities?.Count() ?? 0} entities");

            _logger.Info("Enumerating Win32_PnPSignedDrivers:");
            var drivers = await _cimHelper.EnumerablePnPSignedDriversAsync();
            _logger.Info($"Found {drivers?.Count() ?? 0} drivers");

            // Mapping runs on the thread pool, and the cache is assigned before MapConnectedDrives
            // so that step updates the same list callers receive.
            _devices = await Task.Run(() => MapCimInstancesToDevices(entities, drivers));
            await Task.Run(() => MapConnectedDrives(_devices));

            return _devices;
        }
        
        /// <summary>
        /// Null or empty IDs return an empty list without enumerating devices. Intersect uses
        /// ordinal case-insensitive equality, as hardware IDs are case-insensitive.
        /// </summary>
        public async Task<IEnumerable<IDevice>> GetMatchedDevicesAsync(IEnumerable<string> deviceIds)
        {
            var result = new List<IDevice>();
            
            if (deviceIds == null || !deviceIds.Any())
            {
                return result;
            }

            var devices = await GetDevicesAsync();

            // The loop fills result on the thread pool, and result is returned only after that
            // task is awaited, so callers never see a partly filled list.
            await Task.Run(() =>
            {
                foreach (var device in devices)
                {
                    // A device whose ID list is null counts as no match, because ?. yields null
                    // and null == true is false. Example: HardwareIds {"ROOT\X"} against deviceIds
                    // {"root\x"} matches under OrdinalIgnoreCase.
                    var hasMatchedHardwareId = device.HardwareIds?.Intersect(deviceIds, StringComparer.OrdinalIgnoreCase)?.Any() == true;
                    var hasMatchedCompatibleId = device.CompatibleIds?.Intersect(deviceIds, StringComparer.OrdinalIgnoreCase)?.Any() == true;

                    if (!hasMatchedHardwareId && !hasMatchedCompatibleId)
                    {
                        continue;
                    }

                    result.Add(device);
                }
            });
            
            return result;
        }

        /// <summary>
        /// Blocking counterpart of GetMatchedDevicesAsync with the same rules. Null or empty IDs
        /// return an empty list before any enumeration, and a device is kept when any hardware or
        /// compatible ID matches, ignoring case.
        /// </summary>
        public IEnumerable<IDevice> GetMatchedDevices(IEnumerable<string> deviceIds)
        {
            var result = new List<IDevice>();

            if (deviceIds == null || !deviceIds.Any())
            {
                return result;
            }

            var devices = GetDevices();

            foreach (var device in devices)
            {
                var hasMatchedHardwareId = device.HardwareIds?.Intersect(deviceIds, StringComparer.OrdinalIgnoreCase)?.Any() == true;
                var hasMatchedCompatibleId = device.CompatibleIds?.Intersect(deviceIds, StringComparer.OrdinalIgnoreCase)?.Any() == true;

                if (!hasMatchedHardwareId && !hasMatchedCompatibleId)
                {
                    continue;
                }

                result.Add(device);
            }
            
            return result;
        }

        /// <summary>
        /// Blocking counterpart of GetDevicesAsync. It fills the same _devices cache, so whichever
        /// path runs first decides the list both return.
        /// </summary>
        private IEnumerable<IDevice> GetDevices()
        {
            if (_devices.IsNotNull())
            {
                _logger.Info("Devices has been enumerated, using cached objects.");
                return _devices;
            }

            _logger.Info("Enumerating Win32_PnPEntity:");
            var entities = _cimHelper.EnumeratePnPEntity();
            _logger.Info($"Found {entities?.Count() ?? 0} entities");

            _logger.Info("Enumerating Win32_PnPSignedDrivers:");
            var drivers = _cimHelper.EnumerablePnPSignedDrivers();
            _logger.Info($"Found {drivers?.Count() ?? 0} drivers");

            _devices = MapCimInstancesToDevices(entities, drivers);
            MapConnectedDrives(_devices);

            return _devices;
        }

        /// <summary>
        /// Builds one Device per entity that has a hardware or compatible ID and attaches a Driver
        /// when a signed-driver record shares its DeviceID. A null or empty entity list gives an
        /// empty result.
        /// </summary>
        private IEnumerable<IDevice> MapCimInstancesToDevices(IEnumerable<CimInstance> entities, IEnumerable<CimInstance> drivers)
        {
            var result = new List<IDevice>();

            if (entities == null || !entities.Any())
            {
                return result;
            }

            foreach (var cimInstance in entities)
            {
                var hardwareId = cimInstance.CimInstanceProperties.GetPropertyValueAs<string[]>("HardwareID");
                var compatibleId = cimInstance.CimInstanceProperties.GetPropertyValueAs<string[]>("CompatibleID");
                var deviceId = cimInstance.CimInstanceProperties.GetPropertyValueAs<string>("DeviceID");
                
                // Skip devices with no Hardware ID and Compatible ID
                if (hardwareId == null && compatibleId == null)
                {
                    // An entity whose upper-cased DeviceID equals HTREE\ROOT\0 is skipped without
                    // a warning. Any other entity with neither ID list is skipped with a warning.
                    if (!deviceId.ToUpper().Equals(@"HTREE\ROOT\0"))
                    {
                        _logger.Warn("Unable to map CimInstance to Device object: {value1}. HardwareID and CompatibleID are empty", cimInstance);
                    }

                    continue;
                }

                var deviceName = cimInstance.CimInstanceProperties.GetPropertyValueAs<string>("Name");
                
                // Find driver (hardware with no driver wont be listed in Win32_PnPSignedDrivers so driver value will be null)
                var deviceDriver = drivers.SingleOrDefault(d => d.CimInstanceProperties.GetPropertyValueAs<string>("DeviceID") == deviceId);
                // When no driver record matched, deviceDriver is null and these values stay null.
                // SingleOrDefault above throws InvalidOperationException if more than one record
                // shares the DeviceID.
                var driverVersionString = deviceDriver?.CimInstanceProperties.GetPropertyValueAs<string>("DriverVersion");
                var driverProvider = deviceDriver?.CimInstanceProperties.GetPropertyValueAs<string>("DriverProviderName");
                IDriver driver = null;

                if (deviceDriver.IsNotNull())
                {
                    var parseResult = Version.TryParse(driverVersionString, out var driverVer);

                    if (!parseResult)
                    {
                        _logger.Warn($"Unable to parse {deviceName} version: {driverVersionString}");
                    }

                    // A missing provider name becomes an empty string, so ToString and IsIntel on
                    // the Driver work on a non-null value.
                    driver = new Driver
                    {
                        Version = parseResult ? driverVer : new Version(),
                        DriverProviderName = driverProvider.IsNull() ? string.Empty : driverProvider
                    };
                }

                // Devices without a driver record get a null Driver, which Device.HasDriver
                // reports as false.
                result.Add(new Device
                    {
                        HardwareIds = hardwareId,
                        Name = deviceName,
                        DeviceId = deviceId,
                        CompatibleIds = compatibleId,
                        Driver = driver
                    });
            }

            return result;
        }
    }
}

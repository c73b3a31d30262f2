/*
 * Produces, for each storage device number, a pair of driver entities. The first describes the
 * driver the device reports now; the second, which may be null, is for the driver package served
 * by the injected driver API provider. The device list and the package description are each
 * fetched once. Then, for each device, the provider string is classified by prefix, the version
 * string is parsed, and the hardware and compatible IDs are compared with the package's INF device
 * IDs to decide whether the second entity exists. Any exception aborts the whole population and
 * returns false.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases
{
    /// <summary>
    /// For each storage device, pairs the driver the device currently reports with a Lanbero
    /// driver entity, which is present only when the Lanbero package matches the device.
    /// </summary>
    public class ShowDriverInfoUseCase : IShowDriverInfoUseCase
    {
        private IDeviceMapper _deviceMapper;
        /// <summary>
        /// One creator builds both entities in a pair; only the version and provider type arguments
        /// tell them apart.
        /// </summary>
        private Func<IStorageDeviceDto, Version, ProviderType, IDriverEntity> _driverEntityCreator;
        private ILogger _logger;

        private IDriverApiProvider _lanberoDriverApiProvider;

        private const string IntelDriverProvider = "Intel";
        private const string MsftDriverProvider = "Microsoft";
        private const string LanberoDriverProvider = "Lanbero";


        public ShowDriverInfoUseCase(ILogger logger, IDeviceMapper deviceMapper, Func<IStorageDeviceDto, Version, ProviderType, IDriverEntity> driverEntityCreator, IDriverApiProvider driverApiProvider)
        {
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));
            ArgumentNullException.ThrowIfNull(deviceMapper, nameof(deviceMapper));
            ArgumentNullException.ThrowIfNull(driverEntityCreator, nameof(driverEntityCreator));
            ArgumentNullException.ThrowIfNull(driverApiProvider, nameof(driverApiProvider));

            _logger = logger;
            _deviceMapper = deviceMapper;
            _driverEntityCreator = driverEntityCreator;
            _lanberoDriverApiProvider = driverApiProvider;
        }

        public bool PopulateDriverEntities(out IDictionary<uint, (IDriverEntity Installed, IDriverEntity New)> driverEntities)
        {
            // Created before the try so the out value is never null; after a failure it keeps the
            // pairs added before the exception.
            driverEntities = new Dictionary<uint, (IDriverEntity, IDriverEntity)>();
            try
            {
                _logger.InfoWithSeparator("Executing PopulateDriverEntities");

                var storageDtos = _deviceMapper.GetStorageDevicesDto();
                var lanberoDriverDto = _lanberoDriverApiProvider.GetDriverDto();

                foreach (var storageDeviceDto in storageDtos)
                {
                    var providerType = GetProviderType(storageDeviceDto);
                    // A null or empty version string gives a null Version. A malformed string
                    // makes the Version constructor throw, which fails the whole call. Example:
                    // "10.0.1" parses to major 10, minor 0, build 1.
                    var deviceDriverVersion = string.IsNullOrEmpty(storageDeviceDto.DriverVersion) ? null : new Version(storageDeviceDto.DriverVersion);
                    IDriverEntity driverEntity = _driverEntityCreator(storageDeviceDto, deviceDriverVersion, providerType);

                    IDriverEntity lanberoDriverEntity = null;
                    // The Lanbero entry stays null unless the driver is available and its INF
                    // lists at least one of the device's IDs.
                    if (_lanberoDriverApiProvider.IsDriverAvailable)
                    {
                        Version deviceLanberoDriverVersion = GetLanberoDriverVersion(storageDeviceDto, lanberoDriverDto);

                        if (deviceLanberoDriverVersion is not null)
                        {
                            lanberoDriverEntity = _driverEntityCreator(storageDeviceDto, deviceLanberoDriverVersion, ProviderType.Lanbero);
                        }
                    }

                    // Keys come from the created entity's DeviceNumber. Dictionary.Add throws on a
                    // duplicate key, so two entities with the same number end the population with
                    // false.
                    driverEntities.Add(driverEntity.DeviceNumber, (driverEntity, lanberoDriverEntity));
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Exception throw at PopulateStorageDevices");
                return false;
            }

            _logger.Info("Completed PopulateDriverEntities");
            return true;
        }

        /// <summary>
        /// Hardware IDs are checked first, and compatible IDs are tried only when none of the
        /// hardware IDs match. A null package description gives no match.
        /// </summary>
        private Version GetLanberoDriverVersion(IStorageDeviceDto deviceDto, IDriverDto driverDto)
        {
            if (driverDto is null)
            {
                return null;
            }

            var result = GetVersionMatch(deviceDto.HardwareIds, driverDto);

            if (result is null)
            {
                return GetVersionMatch(deviceDto.CompatibleIds, driverDto);
            }

            return result;
        }

        private Version GetVersionMatch(IEnumerable<string> deviceIds, IDriverDto driverDto)
        {
            // A null device ID list gives no match. Intersect compares IDs by exact,
            // case-sensitive string equality. Example: device IDs {A, B} and INF IDs {B, C} share
            // B, so the INF driver version is returned.
            var commonIds = deviceIds?.Intersect(driverDto.InfDeviceIds);
            if (commonIds is not null && commonIds.Any())
            {
                return driverDto.InfDriverVersion;
            }

            return null;
        }

        /// <summary>
        /// Case-insensitive prefix match, checked in the order Intel, Microsoft, Lanbero. A null
        /// provider matches no case and gives Unknown.
        /// </summary>
        private ProviderType GetProviderType(IStorageDeviceDto storageDeviceDto)
        {
            var comparisonType = StringComparison.InvariantCultureIgnoreCase;
            switch (storageDeviceDto.DriverProvider)
            {
                case string driver when driver.StartsWith(IntelDriverProvider, comparisonType):
                    return ProviderType.Intel;

                case string driver when driver.StartsWith(MsftDriverProvider, comparisonType):
                    return ProviderType.Microsoft;

                case string driver when driver.StartsWith(LanberoDriverProvider, comparisonType):
                    return ProviderType.Lanbero;

                default:
                    return ProviderType.Unknown;
            }
        }
    }
}

/*
 * Builds the SMART view entity for one device. It looks the device up through the mapper, reads
 * its SMART entries through the perform use case, and hands them with the device number to the
 * injected creator, returning null if any step throws.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases;

/// <summary>
/// Use Case that configures a Drive SMARTS DTO from device.
/// </summary>
public class ShowSmartInfoUseCase : IShowSmartInfoUseCase
{
    private ILogger _logger;
    private readonly IDeviceMapper _driveMapper;
    private readonly Func<List<ISmartEntity>, uint, IDriveSmartsEntity> _storageDeviceSmartsModelCreator;
    private IPerformDeviceSmartUseCase _performDeviceSmartUseCase;

    public ShowSmartInfoUseCase(ILogger logger,
                                IDeviceMapper deviceMapper,
                                Func<List<ISmartEntity>, uint, IDriveSmartsEntity> storageDeviceSmartsModelCreator,
                                IPerformDeviceSmartUseCase performDeviceSmartUseCase)
    {
        ArgumentNullException.ThrowIfNull(logger);
        ArgumentNullException.ThrowIfNull(deviceMapper);
        ArgumentNullException.ThrowIfNull(storageDeviceSmartsModelCreator);
        ArgumentNullException.ThrowIfNull(performDeviceSmartUseCase);

        _logger = logger;
        _driveMapper = deviceMapper;
        _storageDeviceSmartsModelCreator = storageDeviceSmartsModelCreator;
        _performDeviceSmartUseCase = performDeviceSmartUseCase;
    }

    public IDriveSmartsEntity PopulateSmartInformation(uint deviceNumber)
    {
        try
        {
            _logger.InfoWithSeparator($"Executing PopulateSmartInformation for device: {deviceNumber}");
            // Called first, so if this lookup throws, no SMART entries are read and null is
            // returned.
            var storageDevice = _driveMapper.GetStorageDeviceDto(deviceNumber);
            // GetDeviceSmartList logs its own failures and then returns an empty list, so the
            // creator may receive no entries.
            var smartEntities = _performDeviceSmartUseCase.GetDeviceSmartList(deviceNumber);

            // Logged before the creator runs, so a creator exception appears after this message in
            // the log.
            _logger.Info($"Completed PopulateSmartInformation for device: {deviceNumber}");
            return _storageDeviceSmartsModelCreator.Invoke(smartEntities, deviceNumber);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Exception occured during populating smart information");
            return null;
        }
    }
}

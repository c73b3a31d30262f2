/*
 * Builds one secure-erase view model per device that the show-secure-erase use case reports, keyed
 * by device number, and can carry each device's status over to the next rebuild.
 * SaveSecureEraseStatusesList records the statuses of existing view models.
 * GetDriveSecureEraseViewModels passes any recorded status to the creator and then clears the
 * record, so a saved status survives only one rebuild. The device mapper supplies whether each
 * device is the OS drive.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels;
public class SecureEraseViewModelsProvider : ISecureEraseViewModelsProvider
{
    private IDeviceMapper _deviceMapper;
    private IShowSecureEraseContainerUseCase _showSecureEraseUseCase;
    private Func<uint, IExclusiveRunnableUseCase, bool, FeatureStatus, ISecureEraseViewModel> _storageDeviceSecureEraseViewModelCreator;
    /// <summary>
    /// Keyed by device number; filled by SaveSecureEraseStatusesList and emptied at the end of
    /// every GetDriveSecureEraseViewModels call.
    /// </summary>
    private Dictionary<uint, FeatureStatus> _savedSeStatuses = new();
    private FeatureStatus _featureStatus;

    public SecureEraseViewModelsProvider(
        IDeviceMapper driveDataProvider,
        IShowSecureEraseContainerUseCase showSecureEraseUseCase,
        Func<uint, IExclusiveRunnableUseCase, bool, FeatureStatus, ISecureEraseViewModel> storageDeviceSecureEraseViewModelCreator)
    {
        ArgumentNullException.ThrowIfNull(driveDataProvider);
        ArgumentNullException.ThrowIfNull(showSecureEraseUseCase);
        ArgumentNullException.ThrowIfNull(storageDeviceSecureEraseViewModelCreator);

        _deviceMapper = driveDataProvider;
        _showSecureEraseUseCase = showSecureEraseUseCase;
        _storageDeviceSecureEraseViewModelCreator = storageDeviceSecureEraseViewModelCreator;
    }

    public IDictionary<uint, ISecureEraseViewModel> GetDriveSecureEraseViewModels()
    {
        Dictionary<uint, ISecureEraseViewModel> secureEraseViewModels = new();
        _showSecureEraseUseCase.PopulateSecureEraseUseCases(out var seCases);

        foreach(var seCase in seCases)
        {
            // When no status was saved for this device, TryGetValue writes default(FeatureStatus)
            // into the field, so the previous iteration's value never carries over.
            _savedSeStatuses.TryGetValue(seCase.deviceNumber, out _featureStatus);

            var device = _deviceMapper.GetStorageDeviceDto(seCase.deviceNumber);
            // Add throws if the use case reports the same device number twice.
            secureEraseViewModels.Add(seCase.deviceNumber, _storageDeviceSecureEraseViewModelCreator.Invoke(seCase.deviceNumber, seCase.seUseCases, device.IsOsDrive, _featureStatus));
        }

        _savedSeStatuses.Clear();
        return secureEraseViewModels;
    }

    public void SaveSecureEraseStatusesList(IEnumerable<ISecureEraseViewModel> seVms)
    {
        foreach(var seVm in seVms)
        {
            // When shutting down app, the user can click on x during/between fw downloads or other seVm
            if(seVm == null)
            {
                continue;
            }
            
            // This is an indexer assignment, so a later view model with the same device number
            // overwrites the earlier status.
            _savedSeStatuses[seVm.DeviceNumber] = seVm.Status;
        }
    }
}

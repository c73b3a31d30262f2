/*
 * Carries each drive's over-provisioning visual status from one view model to the one that
 * replaces it. SaveUopStatusesList records the status of every non-null view model by device
 * number, and GetUserOverprovisioningViewModel takes that entry out and hands it to the creator
 * function. The save must therefore happen before the rebuild for the status to carry over.
 */
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    /// <summary>
    /// Builds a drive's over-provisioning view model, handing it the status saved from the view
    /// model it replaces.
    /// </summary>
    public class UserOverProvisioningViewModelsProvider : IUserOverprovisioningViewModelsProvider
    {
        private readonly Func<uint, UserOverProvisioningVisualStatus?, IUserOverprovisioningViewModel> _uopViewModelCreator;
        /// <summary>
        /// Keyed by device number; a later save for the same drive overwrites the earlier entry.
        /// </summary>
        private readonly Dictionary<uint, UserOverProvisioningVisualStatus?> _savedUopStatuses = new();

        public UserOverProvisioningViewModelsProvider(Func<uint, UserOverProvisioningVisualStatus?, IUserOverprovisioningViewModel> uopViewModelCreator)
        {
            ArgumentNullException.ThrowIfNull(uopViewModelCreator);
            _uopViewModelCreator = uopViewModelCreator;
        }

        /// <summary>
        /// A saved status serves one rebuild only.
        /// </summary>
        public IUserOverprovisioningViewModel GetUserOverprovisioningViewModel(IStorageDeviceEntity storageDeviceEntity)
        {
            // A drive with no entry gets null; because the entry is removed, a second rebuild of
            // the same drive also gets null.
            _savedUopStatuses.Remove(storageDeviceEntity.DeviceNumber, out var savedStatus);
            return _uopViewModelCreator(storageDeviceEntity.DeviceNumber, savedStatus);
        }

        public void SaveUopStatusesList(IEnumerable<IUserOverprovisioningViewModel> uopVms)
        {
            foreach (var uopVm in uopVms)
            {
                // Null entries are skipped.
                if (uopVm is null)
                {
                    continue;
                }

                _savedUopStatuses[uopVm.DeviceNumber] = uopVm.Properties.VisualStatus;
            }
        }
    }
}

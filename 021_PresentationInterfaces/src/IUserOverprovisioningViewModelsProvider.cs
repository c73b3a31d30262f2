/*
 * Gives the over-provisioning view model for a storage device entity and saves the statuses of a
 * list of such view models.
 */
using System.Collections.Generic;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IUserOverprovisioningViewModelsProvider
    {
        IUserOverprovisioningViewModel GetUserOverprovisioningViewModel(IStorageDeviceEntity storageDeviceEntity);
        void SaveUopStatusesList(IEnumerable<IUserOverprovisioningViewModel> uopVms);
    }
}

/*
 * Creates the properties object for a device number from a trim-running flag, an optional saved
 * status and the use case that performs the operation.
 */
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IUserOverprovisioningVmPropertiesFactory
    {
        IUserOverprovisioningViewModelProperties CreateInstance(uint deviceNumber, bool isTrimRunning, UserOverProvisioningVisualStatus? savedStatus, IPerformUserOverprovisioningUseCase performUseCase);
    }
}

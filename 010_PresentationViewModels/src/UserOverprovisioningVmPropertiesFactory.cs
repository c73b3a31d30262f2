/*
 * Passes the four arguments of CreateInstance to the creator delegate given at construction,
 * unchanged and in the same order, and returns whatever it builds. How the properties object is
 * built is left entirely to whoever supplies the delegate.
 */
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    /// <summary>
    /// Builds the sizes and state part of an over-provisioning view model through the creator it is
    /// given.
    /// </summary>
    public class UserOverprovisioningVmPropertiesFactory : IUserOverprovisioningVmPropertiesFactory
    {
        private readonly Func<uint, bool, UserOverProvisioningVisualStatus?, IPerformUserOverprovisioningUseCase, IUserOverprovisioningViewModelProperties> _propertiesCreator;

        public UserOverprovisioningVmPropertiesFactory(
            Func<uint, bool, UserOverProvisioningVisualStatus?, IPerformUserOverprovisioningUseCase, IUserOverprovisioningViewModelProperties> propertiesCreator)
        {
            // Checked here so a missing creator fails when the factory is built, not at the first
            // CreateInstance.
            ArgumentNullException.ThrowIfNull(propertiesCreator);
            _propertiesCreator = propertiesCreator;
        }

        public IUserOverprovisioningViewModelProperties CreateInstance(uint deviceNumber, bool isTrimRunning, UserOverProvisioningVisualStatus? savedStatus, IPerformUserOverprovisioningUseCase performUseCase)
        {
            return _propertiesCreator(deviceNumber, isTrimRunning, savedStatus, performUseCase);
        }
    }
}

/*
 * Over-provisioning view model for one device number, with its properties object and async enable
 * and disable calls.
 */
using System.Threading.Tasks;

namespace Presentation.Interfaces
{
    public interface IUserOverprovisioningViewModel : IExclusiveFeatureViewModel
    {
        uint DeviceNumber { get; }
        IUserOverprovisioningViewModelProperties Properties { get; }
        Task EnableAsync();
        Task DisableAsync();
    }
}

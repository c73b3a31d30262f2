using System.Threading.Tasks;

namespace Presentation.Interfaces
{
    public interface IUserOverprovisioningViewModel : IExclusiveFeatureViewModel
    {
        IUserOverprovisioningViewModelProperties Properties { get; }
        Task EnableAsync();
        Task DisableAsync();
    }
}

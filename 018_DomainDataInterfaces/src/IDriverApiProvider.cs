using System.Threading.Tasks;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// The driver package shipped with the application and its installation.
    /// </summary>
    public interface IDriverApiProvider
    {
        bool IsDriverAvailable { get; }
        IDriverDto GetDriverDto();
        Task<bool> InstallDriverAsync(bool forceOnDevice);
    }
}

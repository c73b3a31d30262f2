using SetupCore.Interfaces.Inf;
using System.Threading.Tasks;

namespace SetupCore.Interfaces.Driver
{
    /// <summary>
    /// Returns a bool result asynchronously; the INF document supplies the driver path, and
    /// forceOnDevice permits installing an older version.
    /// </summary>
    public interface IDriverInstaller
    {
        /// <param name="infDocument">inf document with a path to a driver</param>
        /// <param name="forceOnDevice">
        /// setting this to true forces driver installation on a chipset device
        /// even if it is an older version than the already installed one
        /// </param>
        Task<bool> InstallDriverAsync(IInfDocument infDocument, bool forceOnDevice);
    }
}

/*
 * Installs a redistributable from a path and reports success asynchronously.
 */
using System.Threading.Tasks;

namespace SetupCore.Interfaces.App
{
    public interface IRedistInstaller
    {
        Task<bool> InstallRedistAsync(string redistPath);
    }
}

/*
 * Uninstalls a package by full name, or older apps given the current package family name.
 */
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface IUninstallToolkitUseCase
    {
        Task<bool> UninstallAsync(string packageFullName);
        Task<bool> UninstallOldAppsIfExists(string currentAppPackageFamilyName);
    }
}

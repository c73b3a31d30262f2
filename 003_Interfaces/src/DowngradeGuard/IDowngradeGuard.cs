/*
 * Installs the guard and checks an installed Version, each in synchronous and Task-returning
 * forms.
 */
using System;
using System.Threading.Tasks;

namespace Interfaces.DowngradeGuard
{
    public interface IDowngradeGuard
    {
        void Install();

        Task InstallAsync();

        bool IsAllowed(Version installedVersion);

        Task<bool> IsAllowedAsync(Version installedVersion);
    }
}

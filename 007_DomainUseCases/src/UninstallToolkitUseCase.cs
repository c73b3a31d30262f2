/*
 * Removes app packages through the installer provider. UninstallAsync removes one package by its
 * full name. UninstallOldAppsIfExists lists every older toolkit package other than the given
 * family and removes each one through UninstallAsync.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using Domain.Utils;

namespace Domain.UseCases;
public class UninstallToolkitUseCase : IUninstallToolkitUseCase
{
    private IAppInstallerProvider _installerProvider;
    private ILogger _logger;

    public UninstallToolkitUseCase(IAppInstallerProvider appInstallerProvider, ILogger logger)
    {
        ArgumentNullException.ThrowIfNull(logger);
        ArgumentNullException.ThrowIfNull(appInstallerProvider);

        _installerProvider = appInstallerProvider;
        _logger = logger;
    }

    /// <summary>
    /// Returns the provider's outcome; an exception is logged and reported as false instead of
    /// being thrown.
    /// </summary>
    public async Task<bool> UninstallAsync(string packageFullName)
    {
        _logger.Info("Uninstalling package: " + packageFullName);

        bool success;
        try
        {
            success = await _installerProvider.UninstallApplication(packageFullName);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to uninstall");
            success = false;
        }
        _logger.Info($"Uninstall outcome: {success}" );

        return success;
    }

    public async Task<bool> UninstallOldAppsIfExists(string currentAppPackageFamilyName)
    {
        _logger.InfoWithSeparator("Uninstalling other instances than current:" + currentAppPackageFamilyName);
        try
        {
            var olderpackages = _installerProvider.GetOldToolkitAppsExcluding(currentAppPackageFamilyName);
            // Having nothing to remove counts as success.
            if (olderpackages.IsEmpty())
            {
                _logger.Info("No other instance found");
                return true;
            }

            _logger.Info("Found the following app instances:");
            olderpackages.ForEach(x => _logger.Info(x));

            bool allUninstalled = true;
            // Packages are removed one at a time, and each is attempted even after an earlier
            // failure. For example, three packages with one failing give false after all three
            // attempts.
            foreach (var olderApp in olderpackages)
            {
                if (!await UninstallAsync(olderApp))
                {
                    allUninstalled = false;
                    _logger.Warn("Failed to uninstall app:" + olderApp);
                }
            }
            return allUninstalled;
        }
        catch (Exception ex)
        {
            // A failure while listing packages or writing logs lands here and yields false, since
            // UninstallAsync catches its own exceptions.
            _logger.Error(ex, "Error while trying to uninstall old instances");
            return false;
        }
    }
}

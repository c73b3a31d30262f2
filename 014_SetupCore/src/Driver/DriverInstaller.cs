/*
 * Installs a driver from an INF document through a native installer and reports whether a reboot
 * is needed. InstallDriverAsync runs the blocking InstallDriver on the thread pool. InstallDriver
 * reads the native status as a WindowsError, accepts the already-installed case, and turns any
 * other failure into a DriverInstallerException.
 */
using System;
using System.Threading.Tasks;
using SetupCore.Interfaces;
using SetupCore.Interfaces.Driver;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.Inf;
using SetupCore.Interfaces.Logging;
using SetupCore.Interfaces.SystemApi;

namespace SetupCore.Driver
{
    public class DriverInstaller : IDriverInstaller
    {
        private readonly ILogger _logger;
        private readonly INativeDriverInstaller _nativeDriverInstaller;

        public DriverInstaller(ILogger logger, INativeDriverInstaller nativeDriverInstaller)
        {
            _logger = logger;
            _nativeDriverInstaller = nativeDriverInstaller;

            _logger.ThrowOnNull(nameof(_logger));
            _nativeDriverInstaller.ThrowOnNull(nameof(_nativeDriverInstaller));
        }

        public async Task<bool> InstallDriverAsync(IInfDocument infDocument, bool forceOnDevice)
        {
            return await Task.Run(() => InstallDriver(infDocument, forceOnDevice));
        }

        private bool InstallDriver(IInfDocument infDocument, bool forceOnDevice)
        {
            // The native call gives back its status as a number and the reboot flag through an out
            // parameter. The cast lets the status be compared with WindowsError values and logged
            // in hex.
            WindowsError result = (WindowsError)_nativeDriverInstaller.InstallDriver(infDocument.Path, forceOnDevice, out var needsReboot);

            if (result != WindowsError.SUCCESS)
            {
                _logger.Warn($"Native Install Driver failed. ErrorCode: 0x{result:X}. Inf: {infDocument.InfFileName}");

                // NO_MORE_ITEMS is taken to mean the same driver is already installed, so it is
                // logged and falls through to return the reboot flag instead of throwing.
                if (result == WindowsError.NO_MORE_ITEMS)
                {
                    _logger.Warn("Same driver is already installed. Ignoring installation return code.");
                }
                else
                {
                    throw new DriverInstallerException(InternalErrorCode.DriverInstaller_DriverInstallFailed, $"Driver installation failed (0x{result:X}).");
                }
            }

            // Reached only on SUCCESS or NO_MORE_ITEMS, returning the flag the native call set.
            return needsReboot;
        }
    }
}

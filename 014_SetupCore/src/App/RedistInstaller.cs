/*
 * Runs a redistributables installer executable silently, waits for it to exit and turns its exit
 * code into a boolean result; InstallRedistAsync moves the blocking wait onto the thread pool.
 */
using SetupCore.Interfaces.App;
using SetupCore.Interfaces.Extensions;
using SetupCore.Interfaces.Logging;
using System.Diagnostics;

namespace SetupCore.App
{
    public class RedistInstaller : IRedistInstaller
    {
        private readonly ILogger _logger;

        public RedistInstaller(ILogger logger)
        {
            _logger = logger;
            _logger.ThrowOnNull(nameof(_logger));
        }

        public async Task<bool> InstallRedistAsync(string redistPath)
        {
            return await Task.Run(() => InstallRedistributables(redistPath));
        }

        private bool InstallRedistributables(string redistPath)
        {
            this._logger.Info("Starting redistributables installation from path --> " + redistPath);
            // A missing file is reported as failure before any process is started.
            if (!File.Exists(redistPath))
            {
                this._logger.Error("Redistributables file not exists!");
                return false;
            }
            using (Process process = new Process())
            {
                // With UseShellExecute false, FileName is started directly as an executable with
                // the quiet, no-restart switches; Start throws if the file cannot be run.
                process.StartInfo = new ProcessStartInfo
                {
                    FileName = redistPath,
                    Arguments = "/q /norestart",
                    UseShellExecute = false
                };
                process.Start();
                process.WaitForExit();
                // Exit code 1638 is logged as already installed and 3010 as reboot required; both
                // count as success, e.g. exit 3010 returns true without the final success log.
                if (process.ExitCode.Equals(1638))
                {
                    this._logger.Warn("Redistributables are already installed");
                    return true;
                }
                else if (process.ExitCode.Equals(3010))
                {
                    this._logger.Warn("Reboot required from redistributables installer.");
                    return true;
                }
                else if (!process.ExitCode.Equals(0))
                {
                    return false;
                }
            }
            this._logger.Info("Installation successfully finished.");
            return true;
        }
    }
}

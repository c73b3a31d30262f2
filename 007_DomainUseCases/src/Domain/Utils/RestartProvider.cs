/*
 * Restarts the machine by running the system shutdown command with restart, force and a ten-second
 * delay, with no window and with output redirected. It reports whether that command exited with
 * code zero.
 */
using Domain.Interfaces;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Domain.Utils
{
    public class RestartProvider :  IRestartProvider
    {
        private readonly string _restartArguments =  " -r -f -t 10";
        private readonly string _shutdownName = "Shutdown";

        private Process _currentProcess;

        public async Task<bool> RestartSystemAsync()
        {
            _currentProcess = new Process
            {
                StartInfo =
                {
                    FileName = _shutdownName,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    CreateNoWindow = true,
                    Arguments = _restartArguments
                }
            };
            _currentProcess.Start();
            await _currentProcess.WaitForExitAsync();
            // A zero exit code only means the command accepted the request. The restart happens
            // after the delay, so true is returned before the system goes down.
            if (_currentProcess.ExitCode != 0)
            {
                return false;
            }

            return true;
        }
    }
}

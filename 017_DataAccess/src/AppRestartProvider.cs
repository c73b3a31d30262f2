using System.Runtime.InteropServices;
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// Registers the application with Windows to be started again after an update or a restart.
    /// </summary>
    public class AppRestartProvider : IAppRestartProvider
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern uint RegisterApplicationRestart(string pwzCommandline, int dwFlags);

        /// <summary>
        /// Returns the HRESULT of RegisterApplicationRestart, 0 (S_OK) on success.
        /// </summary>
        public uint RegisterAppRestart(string commandLine, AppRestartFlags flags)
        {
            return RegisterApplicationRestart(commandLine, (int)flags);
        }
    }
}

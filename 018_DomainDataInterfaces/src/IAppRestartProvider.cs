using Domain.Interfaces;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// Registers the application to be restarted by the system. Returns the raw result code, 0 on
    /// success.
    /// </summary>
    public interface IAppRestartProvider
    {
        uint RegisterAppRestart(string commandLine, AppRestartFlags flags);
    }
}

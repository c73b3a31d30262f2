/*
 * Requests a system restart and returns a Boolean result.
 */
namespace SetupCore.Interfaces.SystemApi
{
    public interface ISystemRestartApi
    {
        bool RestartSystem();
    }
}

/*
 * Exposes a service's name and its current ServiceControllerStatus.
 */
using System.ServiceProcess;

namespace SetupCore.Interfaces.SystemApi
{
    public interface IService
    {
        string ServiceName { get; }

        ServiceControllerStatus Status { get; }

    }
}

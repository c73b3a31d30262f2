/*
 * A fixed snapshot of one Windows service's name and status, set once in the constructor.
 */
using System.ServiceProcess;
using SetupCore.Interfaces.SystemApi;

namespace SetupCore.SystemApi
{
    public class Service : IService
    {
        public Service(string serviceName, ServiceControllerStatus serviceStatus)
        {
            // A null or empty name becomes an empty string, and Status then keeps the enum's
            // default value instead of the status passed in.
            if (string.IsNullOrEmpty(serviceName))
                ServiceName = string.Empty;
            else
            {
                ServiceName = serviceName;
                Status = serviceStatus;
            }
        }

        public ServiceControllerStatus Status { get; private set; }
        public string ServiceName { get; private set; }
    }
}

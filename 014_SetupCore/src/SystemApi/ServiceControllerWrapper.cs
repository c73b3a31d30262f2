/*
 * Lists the machine's services by copying each ServiceController's name and current status into a
 * Service object, so callers hold plain values instead of live controllers.
 */
using System.Collections.Generic;
using System.ServiceProcess;
using SetupCore.Interfaces.SystemApi;

namespace SetupCore.SystemApi
{
    public class ServiceControllerWrapper : IServiceController
    {
        public IEnumerable<IService> GetServices()
        {
            var services = ServiceController.GetServices();
            var result = new List<IService>();
            foreach (var service in services)
            {
                // Status is read once here, so the returned list does not change as services start
                // or stop.
                result.Add(new Service(service.ServiceName, service.Status));
            }
            return result;
        }
    }
}

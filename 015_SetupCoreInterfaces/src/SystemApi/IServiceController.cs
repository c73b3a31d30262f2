/*
 * Lists the services, each exposed as an IService.
 */
using System.Collections.Generic;

namespace SetupCore.Interfaces.SystemApi
{
    public interface IServiceController
    {
        IEnumerable<IService> GetServices();
    }
}

using System;
using System.Collections.Generic;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// The driver package shipped with the application: its version and the device IDs its INF
    /// lists.
    /// </summary>
    public interface IDriverDto
    {
        IEnumerable<string> InfDeviceIds { get; }
        Version InfDriverVersion { get; }
    }
}

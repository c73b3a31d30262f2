/*
 * Immutable holder for the device IDs and driver version read from the driver INF; both are stored
 * exactly as given, including a null version.
 */
using System;
using System.Collections.Generic;
using Domain.DataInterfaces;

namespace Data.Access
{
    public class DriverDto : IDriverDto
    {
        public DriverDto(IEnumerable<string> infDeviceIds, Version infDriverVersion)
        {
            InfDeviceIds = infDeviceIds;
            InfDriverVersion = infDriverVersion;
        }

        public IEnumerable<string> InfDeviceIds { get; }
        public Version InfDriverVersion { get; }
    }
}

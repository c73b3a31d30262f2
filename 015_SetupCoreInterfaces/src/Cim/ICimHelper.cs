/*
 * Declares queries and actions over a local CIM session. It enumerates PnP entities, signed
 * drivers, disk drives and recovery partitions, manages partition drive letters and can restart
 * the system. Enumeration is offered synchronously, and also asynchronously for all but disk
 * drives.
 */
using Microsoft.Management.Infrastructure;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SetupCore.Interfaces.Cim
{
    public interface ICimHelper
    {
        CimSession CreateLocalSession();

        IEnumerable<CimInstance> EnumeratePnPEntity();

        Task<IEnumerable<CimInstance>> EnumeratePnPEntityAsync();

        IEnumerable<CimInstance> EnumerablePnPSignedDrivers();

        IEnumerable<CimInstance> EnumerateDiskDrives();

        Task<IEnumerable<CimInstance>> EnumerablePnPSignedDriversAsync();

        Task<IEnumerable<CimInstance>> EnumerateRecoveryPartitionsAsync();

        bool AssignDriveLetter(CimInstance partition);

        /// <summary>
        /// The letter returned here and the out flag fit the inputs of RemoveDriveLetter, so a
        /// caller can pass a temporarily assigned letter on for removal.
        /// </summary>
        char GetPartitionLetter(CimInstance partition, out bool driveLetterToRemove);

        bool RemoveDriveLetter(CimInstance partition, char driveLetter);

        bool SetPartitionsNoDefaultDriveLetter(CimInstance partition, bool newValue);

        void RestartSystem();

    }
}

/*
 * Declares a read-only view of one disk drive: identity strings, SCSI address parts, size and
 * geometry values, and its partitions. Numeric members are nullable, so a missing value can be
 * told apart from zero.
 */
using System.Collections.Generic;

namespace TestSuite.Wmi
{
    public interface IWin32DiskDrive
    {
        uint? BytesPerSector { get; }

        string DeviceId { get; }

        string InterfaceType { get; }

        string MediaType { get; }

        string Model { get; }

        uint? PartitionCount { get; }

        uint? ScsiBus { get; }

        ushort? ScsiLun { get; }

        ushort? ScsiPort { get; }

        ushort? ScsiTarget { get; }

        string SerialNumber { get; }

        ulong? Size { get; }

        ulong? Cylinders { get; }

        uint? Heads { get; }

        ulong? Sectors { get; }

        ulong? Tracks { get; }

        uint? SectorsPerTrack { get; }

        uint? TracksPerCylinder { get; }

        IEnumerable<Win32DiskPartition> Partitions { get; }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace TestSuite.Wmi
{
    /// <summary>
    /// A helper to work with disks.
    /// </summary>
    public static class DiskHelper
    {
        /// <summary>
        /// The default sector size of 512 bytes.
        /// </summary>
        private const int DefaultSectorSize = 512;

        /// <summary>
        /// Gets the sector size of specified Windows disk drive.
        /// </summary>
        /// <param name="win32DiskDrive">The Windows physical disk drive to get sector size from.</param>
        /// <returns>The sector size of the specified physical disk drive (The location where the data is actually stored).</returns>
        public static ushort GetDiskSectorSize(IWin32DiskDrive win32DiskDrive)
        {
            // When the drive reports no sector size, 512 bytes is assumed.
            return (ushort)(win32DiskDrive.BytesPerSector ?? DefaultSectorSize);
        }

        /// <summary>
        /// Gets the sector size of disk drive choosen by a disk drive letter.
        /// </summary>
        /// <param name="diskLetter">A char that represents the disk drive.</param>
        /// <returns>The sector size of the specified Windows logical disk drive (Represented by the disk drive letter).</returns>
        public static ushort GetDiskSectorSize(char diskLetter)
        {
            // Only the first character of each logical disk's DriveLetter is compared,
            // case-insensitively, so 'e' and "E:" match. When no non-USB disk holds the letter, or
            // its sector size is unknown, 512 is returned.
            return (ushort)(
                Win32DiskDrive.GetPhysicalDisks()
                    .Where(x => x.Partitions.Any(y => y.Win32LogicalDisk != null && y.Win32LogicalDisk.DriveLetter.ToLower()[0] == char.ToLower(diskLetter)))
                    .Select(z => z.BytesPerSector).FirstOrDefault() ?? DefaultSectorSize);
        }

        /// <summary>
        /// Gets the sector size of disk drive choosen by the letter.
        /// </summary>
        /// <param name="diskLetter">A char that represents the disk drive.</param>
        /// <returns>The disk sector index/number of the last sector.</returns>
        public static ulong GetMaxSector(char diskLetter)
        {
            // Partition size is divided by the fixed 512 bytes, so a 1 GiB partition
            // (1,073,741,824 bytes) gives 2,097,152. The result is 0 when no partition carries the
            // letter or its size is unknown.
            return Win32DiskDrive.GetPhysicalDisks()
                .SelectMany(x => x.Partitions)
                .Where(y => y.Win32LogicalDisk != null && y.Win32LogicalDisk.DriveLetter.ToLower()[0] == char.ToLower(diskLetter))
                .Select(y => (y.Size / DefaultSectorSize).GetValueOrDefault()).FirstOrDefault();
        }

        /// <summary>
        /// Gets the physical drive from the specified drive letter.
        /// </summary>
        /// <param name="diskLetter">The disk drive letter to resolver as a physical drive.</param>
        /// <returns>The physical drive for the specified disk drive letter.</returns>
        public static string GetPhysicalDriveForDriveLetter(char diskLetter)
        {
            // This builds the WMI object path Win32_LogicalDisk='E:' from the letter. Only the
            // first drive related to the first partition that has one is returned.
            using (var disk = new ManagementObject(string.Format("Win32_LogicalDisk='{0}:'", diskLetter)))
            {
                foreach (ManagementObject partition in disk.GetRelated("Win32_DiskPartition"))
                {
                    foreach (ManagementBaseObject drive in partition.GetRelated("Win32_Diskdrive"))
                        return drive["Name"].ToString();
                }
            }

            // Reached when the letter has no related partition, or the partition has no related
            // drive.
            return null;
        }
    };
    
    /// <summary>
    /// Represents a WMI Win32_Bios object.
    /// </summary>
    public sealed class Win32Bios
        : WmiObject
    {
        
        /// <summary>
        /// The name of the BIOS.
        /// </summary>
        public string Name { get; private set; }
        
        /// <summary>
        /// One entry is returned for each Win32_Bios instance.
        /// </summary>
        public static IEnumerable<Win32Bios> GetWin32Bios()
        {
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_Bios"))
            {
                return searcher
                    .Get()
                    .Cast<ManagementObject>()
                    .Select(biosObject =>
                        new Win32Bios()
                        {
                            Name = (string)GetPropertyOrDefault(biosObject, "Name", null)
                        }).ToList();
            }
        }
    };

    /// <summary>
    /// Represents a WMI Win32_DiskDrive object.
    /// </summary>
    public sealed class Win32DiskDrive
        : WmiObject, IWin32DiskDrive
    {
        /// <summary>
        /// Only the query methods of this class create instances through this constructor and its
        /// object initializers.
        /// </summary>
        private Win32DiskDrive() { /* Disabling Ctor access. */ }
        
        /// <summary>
        /// This builds a disk without WMI. Index, PNPDeviceID and Type stay unset and therefore
        /// null.
        /// </summary>
        internal Win32DiskDrive(
            uint   bytesPerSector    = 0,
            string deviceId          = "",
            string firmwareRevision  = "",
            string interfaceType     = "",
            string mediaType         = "",
            string model             = "",
            uint   partitionCount    = 0,
            uint   scsiBus           = 0,
            ushort scsiLun           = 0,
            ushort scsiPort          = 0,
            ushort scsiTarget        = 0,
            string serialNumber      = "",
            ulong  size              = 0,
            //  AdvancedMode properties.
            ulong  cylinders         = 0,
            uint   heads             = 0,
            ulong  sectors           = 0,
            ulong  tracks            = 0,
            uint   sectorsPerTrack   = 0,
            uint   tracksPerCylinder = 0,

            IEnumerable<Win32DiskPartition> partitions = null)
        {
            BytesPerSector    = bytesPerSector;
            DeviceId          = deviceId;
            InterfaceType     = interfaceType;
            MediaType         = mediaType;
            Model             = model;
            PartitionCount    = partitionCount;
            ScsiBus           = scsiBus;
            ScsiLun           = scsiLun;
            ScsiPort          = scsiPort;
            ScsiTarget        = scsiTarget;
            SerialNumber      = serialNumber;
            Size              = size;
            Cylinders         = cylinders;
            Heads             = heads;
            Sectors           = sectors;
            Tracks            = tracks;
            SectorsPerTrack   = sectorsPerTrack;
            TracksPerCylinder = tracksPerCylinder;
            // ToList copies the sequence, so later changes to the caller's collection do not reach
            // this disk. A null argument becomes an empty list, so Partitions can always be
            // enumerated.
            _partitions       = (partitions ?? new List<Win32DiskPartition>()).ToList();
        }

        /// <summary>
        /// Gets the number of bytes per sector for the physical disk drive.
        /// </summary>
        public uint? BytesPerSector { get; private set; }

        /// <summary>
        /// Gets the unique identifier of the physical disk drive.
        /// </summary>
        public string DeviceId { get; private set; }

        /// <summary>
        /// Gets the firmware revision for the physical disk drive.
        /// </summary>
        public string FirmwareRevision { get; private set; }

        /// <summary>
        /// Gets the interface type used by the physical disk drive (Such as SCSI, IDE or USB).
        /// </summary>
        public string InterfaceType { get; private set; }

        /// <summary>
        /// Gets the media type of the physical disk drive.
        /// </summary>
        public string MediaType { get; private set; }

        /// <summary>
        /// Gets the disk model.
        /// </summary>
        public string Model { get; private set; }

        /// <summary>
        /// Gets the partition count.
        /// </summary>
        public uint? PartitionCount { get; private set; }

        public uint? ScsiBus { get; private set; }

        public ushort? ScsiLun { get; private set; }

        public ushort? ScsiPort { get; private set; }

        public ushort? ScsiTarget { get; private set; }

        /// <summary>
        /// Gets the physical disk serial number.
        /// </summary>
        public string SerialNumber { get; private set; }

        /// <summary>
        /// Gets the size of the physical disk drive in bytes.
        /// </summary>
        public ulong? Size { get; private set; }

        /// <summary>
        /// Gets the number of cylinders on the physical disk drive.
        /// </summary>
        public ulong? Cylinders { get; private set; }

        /// <summary>
        /// Gets the number of heads on the physical disk drive.
        /// </summary>
        public uint? Heads { get; private set; }

        /// <summary>
        /// Gets the physical disk drive index/number.
        /// </summary>
        public uint? Index { get; private set; }

        /// <summary>
        /// Gets number of sectors on the physical disk drive.
        /// </summary>
        public ulong? Sectors { get; private set; }

        /// <summary>
        /// Gets the number of tracks on the physical disk drive.
        /// </summary>
        public ulong? Tracks { get; private set; }

        /// <summary>
        /// Gets the number of sectors per track on the physical disk drive.
        /// </summary>
        public uint? SectorsPerTrack { get; private set; }

        /// <summary>
        /// Gets the number of tracks per cylinder on the physical disk drive.
        /// </summary>
        public uint? TracksPerCylinder { get; private set; }

        /// <summary>
        /// Gets the PNP device serial number.
        /// </summary>
        public string PNPDeviceID { get; private set; }

        /// <summary>
        /// A list that contains all partitions.
        /// </summary>
        private List<Win32DiskPartition> _partitions;

        /// <summary>
        /// Gets a read only list of all partitions on physical disk drive.
        /// </summary>
        public IEnumerable<Win32DiskPartition> Partitions => _partitions.AsReadOnly();

        /// <summary>
        /// Gets the Disk Partition style /MBR or GPT).
        /// </summary>
        public System.Type Type { get; private set; }

        /// <summary>
        /// GetPhysicalDisksList runs the query at once, inside the try, so a ManagementException
        /// raised while enumerating is caught. After the first failure it waits 5 seconds and tries once more; a
        /// second failure propagates to the caller. The list is materialized, so callers can
        /// enumerate it repeatedly without querying again.
        /// </summary>
        public static IEnumerable<Win32DiskDrive> GetPhysicalDisks()
        {
            IEnumerable<Win32DiskDrive> disks;

            try
            {
                disks = GetPhysicalDisksList();
            }
            catch (ManagementException)
            {
                System.Threading.Thread.Sleep(5000);
                disks = GetPhysicalDisksList();
            }

            return disks;

        }


        private static IEnumerable<Win32DiskDrive> GetPhysicalDisksList()
        {
            // USB-attached drives are excluded here, so every lookup built on GetPhysicalDisks
            // (sector sizes, drive-letter mapping, refresh) never sees a USB disk.
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive WHERE InterfaceType!='USB'"))
            {
                return searcher
                           .Get()
                           .Cast<ManagementObject>()
                           .Select(diskObject =>
                               new Win32DiskDrive()
                               {
                                   WmiPath = diskObject.Path.Path,
                                   BytesPerSector = (uint?)GetPropertyOrDefault(diskObject, "BytesPerSector", null),
                                   DeviceId = (string)GetPropertyOrDefault(diskObject, "DeviceID", null),
                                   FirmwareRevision = (string)GetPropertyOrDefault(diskObject, "FirmwareRevision", null),
                                   InterfaceType = (string)GetPropertyOrDefault(diskObject, "InterfaceType", null),
                                   MediaType = (string)GetPropertyOrDefault(diskObject, "MediaType", null),
                                   Model = (string)GetPropertyOrDefault(diskObject, "Model", null),
                                   PartitionCount = (uint?)GetPropertyOrDefault(diskObject, "Partitions", null),
                                   ScsiBus = (uint?)GetPropertyOrDefault(diskObject, "ScsiBus", null),
                                   ScsiLun = (ushort?)GetPropertyOrDefault(diskObject, "SCSILogicalUnit", null),
                                   ScsiPort = (ushort?)GetPropertyOrDefault(diskObject, "ScsiPort", null),
                                   ScsiTarget = (ushort?)GetPropertyOrDefault(diskObject, "ScsiTargetId", null),
                                   SerialNumber = (string)GetPropertyOrDefault(diskObject, "SerialNumber", null),
                                   Index = (uint?)GetPropertyOrDefault(diskObject, "Index", null),
                                   Size = (ulong?)GetPropertyOrDefault(diskObject, "Size", null),
                                   Cylinders = (ulong?)GetPropertyOrDefault(diskObject, "TotalCylinders", null),
                                   Heads = (uint?)GetPropertyOrDefault(diskObject, "TotalHeads", null),
                                   Sectors = (ulong?)GetPropertyOrDefault(diskObject, "TotalSectors", null),
                                   Tracks = (ulong?)GetPropertyOrDefault(diskObject, "TotalTracks", null),
                                   SectorsPerTrack = (uint?)GetPropertyOrDefault(diskObject, "SectorsPerTrack", null),
                                   TracksPerCylinder = (uint?)GetPropertyOrDefault(diskObject, "TracksPerCylinder", null),
                                   PNPDeviceID = (string)GetPropertyOrDefault(diskObject, "PNPDeviceID", null),
                                   _partitions = Win32DiskPartition.GetPartitionsOfPhysicalDisk(diskObject)
                               }).ToList();
            }
        }

        /// <summary>
        /// Unlike GetPhysicalDisks, USB drives are included here, and only WmiPath and SerialNumber
        /// are filled in.
        /// </summary>
        public static IEnumerable<Win32DiskDrive> GetSerialNumberOfPhysicalDisks()
        {
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive"))
            {
                return searcher
                           .Get()
                           .Cast<ManagementObject>()
                           .Select(diskObject =>
                               new Win32DiskDrive()
                               {
                                   WmiPath = diskObject.Path.Path,
                                   SerialNumber = (string)GetPropertyOrDefault(diskObject, "SerialNumber", null)
                               }).ToList();
            }
        }

        /// <summary>
        /// The drive Name returned by DiskHelper is compared with DeviceId, because both carry the
        /// same device path for a disk drive. First throws InvalidOperationException when nothing
        /// matches, for example when the letter lives on a USB disk or the helper returned null.
        /// </summary>
        public static Win32DiskDrive GetPhysicalDriveFromDriveLetter(char driveLetter)
        {
            var driveName = DiskHelper.GetPhysicalDriveForDriveLetter(driveLetter);
            return GetPhysicalDisks().First(x => x.DeviceId == driveName);
        }

        public static Win32DiskDrive RefreshDiskProperties(Win32DiskDrive disk)
        {
            // This returns a new instance; the disk passed in is left unchanged. It is matched by
            // DeviceId, so a disk that is now gone, or was never non-USB, throws.
            var refreshedDisk = GetPhysicalDisks().FirstOrDefault(x => x.DeviceId == disk.DeviceId);

            if (refreshedDisk == null)
                throw new Exception(string.Format("Physical Disk {0} could not be found", disk.DeviceId));

            return refreshedDisk;
        }
    }

    /// <summary>
    /// Represents a WMI Win32_DiskPartition or a Get-Partition (With extended properties) object.
    /// </summary>
    public sealed class Win32DiskPartition
        : WmiObject
    {
        private Win32DiskPartition() { /* Disabling Ctor access. */ }

        /// <summary>
        /// This builds a partition without WMI. Bootable and TypeIsGpt default to true;
        /// BootPartition, StartingOffset and BlockSize stay null.
        /// </summary>
        internal Win32DiskPartition(
            string                 name               = "",
            bool                   bootable           = true,
            ulong                  size               = 0,
            bool                   typeIsGpt          = true,
            
            Win32LogicalDisk win32LogicalDisk = null)
        {
            Name               = name;
            Bootable           = bootable;
            Size               = size;
            TypeIsGpt          = typeIsGpt;
            Win32LogicalDisk   = win32LogicalDisk;
        }

        /// <summary>
        /// Name of the disk partition.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Is the partition active (Supports boot and system functions).
        /// </summary>
        public bool? Bootable { get; private set; }

        /// <summary>
        /// Is the partition the boot partition for the current computer.
        /// </summary>
        public bool? BootPartition { get; private set; }

        /// <summary>
        /// The size of the partition.
        /// </summary>
        public ulong? Size { get; private set; }

        /// <summary>
        /// The starting offset of the partition within the physical disk.
        /// </summary>
        public ulong? StartingOffset { get; private set; }

        /// <summary>
        /// True if the disk partition type is GPT.
        /// False if the disk partition type is MBR.
        /// </summary>
        public bool TypeIsGpt { get; private set; }

        /// <summary>
        /// The size of the data blocks of the partition.
        /// </summary>
        public ulong? BlockSize { get; private set; }

        /// <summary>
        /// The corresponding Win32_LogicalDisk (Such as TestData on E:, F:, P:, D: + TestData00 etc).
        /// </summary>
        public Win32LogicalDisk Win32LogicalDisk { get; private set; }
        

        internal static List<Win32DiskPartition> GetPartitionsOfPhysicalDisk(ManagementObject physicalDiskObject)
        {
            // ToList fetches all partitions, and each one's logical disk, while the disk object is
            // being built.
            return physicalDiskObject
                       .GetRelated("Win32_DiskPartition")
                       .Cast<ManagementObject>()
                       .Select(partitionObject =>
                           new Win32DiskPartition()
                           {
                               WmiPath                       = partitionObject.Path.Path,
                               Name                          = (string)GetPropertyOrDefault(partitionObject, "Name", null),
                               Bootable                      = (bool?)GetPropertyOrDefault(partitionObject, "Bootable", null),
                               BootPartition                 = (bool?)GetPropertyOrDefault(partitionObject, "BootPartition", null),
                               Size                          = (ulong?)GetPropertyOrDefault(partitionObject, "Size", null),
                               StartingOffset                = (ulong?)GetPropertyOrDefault(partitionObject, "StartingOffset", null),
                               BlockSize                     = (ulong?)GetPropertyOrDefault(partitionObject, "BlockSize", null),
                               Win32LogicalDisk              = Win32LogicalDisk.GetLogicalDiskFromPartition(partitionObject),
                               TypeIsGpt                     = ((string)GetPropertyOrDefault(partitionObject, "Type", "")).StartsWith("GPT")
                           })
                       .ToList();
        }
    }

    public sealed class Win32IdeController : WmiObject, IWin32StorageController
    {
        public string Caption { get; private set; }
        
        public string CreationClassName { get; private set; }

        public string DeviceID { get; private set; }

        public string DriverName { get; private set; }

        public string Manufacturer { get; private set; }

        public string Name { get; private set; }
        
        public string PNPDeviceID { get; private set; }
        
        public string Status { get; private set; }
        
        public static IEnumerable<IWin32StorageController> GetAllControllers()
        {
            // The local root\cimv2 namespace is named explicitly; the other queries here rely on
            // the default scope.
            using (var searcher = new ManagementObjectSearcher(new ManagementScope("\\\\.\\ROOT\\cimv2"),
                new ObjectQuery("SELECT * FROM Win32_IDEController")))
            {
                return searcher
                           .Get()
                           .Cast<ManagementObject>()
                           .Select(controllerObj =>
                               new Win32IdeController()
                               {
                                   PNPDeviceID = (string)GetPropertyOrDefault(controllerObj, "PNPDeviceID", null),
                                   Name = (string)GetPropertyOrDefault(controllerObj, "Name", null),
                                   Status = (string)GetPropertyOrDefault(controllerObj, "Status", null),
                                   CreationClassName = (string)GetPropertyOrDefault(controllerObj, "CreationClassName", null),
                                   DriverName = "storahci",
                                   Manufacturer = (string)GetPropertyOrDefault(controllerObj, "Manufacturer", null),
                                   Caption = (string)GetPropertyOrDefault(controllerObj, "Caption", null)
                               }).ToList();
            }
        }
    }

    public sealed class Win32IdeControllerDevice : WmiObject, IWin32StorageControllerDevice
    {
        public string Antecedent { get; private set; }

        public string Dependent { get; private set; }

        /// <summary>
        /// Antecedent and Dependent are WMI object path strings that link a controller to an
        /// attached device.
        /// </summary>
        public static IEnumerable<IWin32StorageControllerDevice> GetAllControllersDevices()
        {
            using (var searcher = new ManagementObjectSearcher(new ManagementScope("\\\\.\\ROOT\\cimv2"),
                new ObjectQuery("SELECT * FROM Win32_IDEControllerDevice ")))
            {
                return searcher
                           .Get()
                           .Cast<ManagementObject>()
                           .Select(controllerObj =>
                               new Win32IdeControllerDevice()
                               {
                                   Antecedent = (string)GetPropertyOrDefault(controllerObj, "Antecedent", null),
                                   Dependent = (string)GetPropertyOrDefault(controllerObj, "Dependent", null)
                               }).ToList();
            }
        }
    }

    /// <summary>
    /// Represents a WMI Win32_LocalDisk object.
    /// </summary>
    public sealed class Win32LogicalDisk
        : WmiObject
    {
        private Win32LogicalDisk() { /* Disabling Ctor access. */ }

        internal Win32LogicalDisk(
            string driveLetter = "",
            string volumeName = "",
            ulong size = 0,
            ulong freeSpace = 0)
        {
            DriveLetter = driveLetter;
            VolumeName  = volumeName;
            Size        = size;
            FreeSpace   = freeSpace;
        }

        /// <summary>
        /// This holds the WMI DeviceId of the volume, for example "E:", colon included; lookups
        /// compare only its first character.
        /// </summary>
        public string DriveLetter { get; private set; }

        public string VolumeName { get; private set; }

        public ulong? Size { get; private set; }

        public ulong? FreeSpace { get; private set; }

        /// <summary>
        /// Any failure yields null, as does a partition with no volume. Callers test
        /// Win32LogicalDisk for null before reading DriveLetter. Only the first related logical
        /// disk is kept.
        /// </summary>
        internal static Win32LogicalDisk GetLogicalDiskFromPartition(ManagementObject partitionObject)
        {
            try
            {
                return partitionObject
                           .GetRelated("Win32_LogicalDisk")
                           .Cast<ManagementObject>()
                           .Select(logicalDisk =>
                               new Win32LogicalDisk()
                               {
                                   WmiPath = logicalDisk.Path.Path,
                                   DriveLetter = (string)GetPropertyOrDefault(logicalDisk, "DeviceId", null),
                                   VolumeName = (string)GetPropertyOrDefault(logicalDisk, "VolumeName", null),
                                   Size = (ulong?)GetPropertyOrDefault(logicalDisk, "Size", null),
                                   FreeSpace = (ulong?)GetPropertyOrDefault(logicalDisk, "FreeSpace", null)
                               })
                           .FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    public sealed class Win32NTLogEvent : WmiObject
    {
        private Win32NTLogEvent() { /* Disabling Ctor access. */ }

        /// <summary>
        /// Gets the event type.
        /// </summary>
        public string EventType { get; private set; }

        /// <summary>
        /// Gets the event code.
        /// </summary>
        public string EventCode { get; private set; }

        /// <summary>
        /// Gets the message.
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// Gets the source name.
        /// </summary>
        public string SourceName { get; private set; }

        /// <summary>
        /// Gets time generated.
        /// </summary>
        public string TimeGenerated { get; private set; }


        /// <summary>
        /// Get windows system event logs since a certain time.
        /// </summary>
        /// <param name="dateTime">DateTime The since from which to get event logs.</param>
        /// <returns>List of Win32NTLogEvents</returns>
        public static List<Win32NTLogEvent> GetSystemLogSince(DateTime? dateTime)
        {
            // A null dateTime throws InvalidOperationException here. The time is converted to UTC
            // before it becomes a DMTF string (yyyymmddHHMMSS.mmmmmm+UUU), so the comparison is
            // independent of the local zone. Only events strictly later than this time are
            // returned.
            string oldTimeConv = ManagementDateTimeConverter.ToDmtfDateTime(dateTime.Value.ToUniversalTime());
            string eventQuery = "SELECT * FROM Win32_NTLogEvent WHERE Logfile = 'System' AND TimeGenerated > '" + oldTimeConv + "'";
            using (var searcher = new ManagementObjectSearcher(eventQuery))
            {
                IEnumerable<Win32NTLogEvent> listOfEvents = searcher.Get().Cast<ManagementObject>()
                          .Select(mObject => new Win32NTLogEvent()
                          {
                              WmiPath = mObject.Path.Path,
                              EventType = GetPropertyOrDefault(mObject, "EventType", null).ToString(),
                              EventCode = GetPropertyOrDefault(mObject, "EventCode", null).ToString(),
                              Message = (string)GetPropertyOrDefault(mObject, "Message", null),
                              SourceName = (string)GetPropertyOrDefault(mObject, "SourceName", null),
                              TimeGenerated = (string)GetPropertyOrDefault(mObject, "TimeGenerated", null)
                          });
                // ToList runs the query while the searcher is still open.
                return listOfEvents.ToList();
            }

        }
    }

    /// <summary>
    /// Helper class to know if pagefile exists on the target drive and modify or resize the existing pagefile.
    /// </summary>
    public static class Win32PageFile
    {
        /// <summary>
        /// Each setting whose name begins with the current letter is renamed to the target drive,
        /// and then settings still on the current letter are deleted. The rename must come first,
        /// because DeletePageFilesOn runs a fresh query and the renamed entries no longer start
        /// with the old letter. For example, ("D", "E") turns "D:\pagefile.sys" into
        /// "E:\pagefile.sys".
        /// </summary>
        public static void MovePageFileTo(string currentDriverLetter, string targetDriveLetter)
        {
            var scope = new ManagementScope("\\\\.\\ROOT\\cimv2");
            var query = new ObjectQuery("SELECT * FROM Win32_PageFileSetting");

            using (var managementObjectSearcher = new ManagementObjectSearcher(scope, query))
            {
                var pagefileSettings = managementObjectSearcher.Get();
                // A missing setting throws here, whereas VerifyExistPageFile returns false and
                // DeletePageFilesOn does nothing.
                if (pagefileSettings.Count == 0)
                    throw new Exception("No pagefile present. Need to create one before proceeding.");

                // Setting names are full paths such as "C:\pagefile.sys", so a prefix match on the
                // letter selects that drive's file, ignoring case.
                foreach (ManagementObject managementObject in pagefileSettings.Cast<ManagementObject>().Where(m=> ((string)m["name"]).StartsWith(currentDriverLetter, StringComparison.OrdinalIgnoreCase)))
                {
                        managementObject["Name"] = string.Format("{0}:\\pagefile.sys", targetDriveLetter);
                        managementObject.Put();
                }
                DeletePageFilesOn(currentDriverLetter);
            }
        }

        /// <summary>
        /// Automatic management is switched off before the settings are queried and written, so the
        /// sizes below are not left under Windows' automatic control. Sizes are in megabytes, so
        /// (1024, 4096) means 1 GB initial and 4 GB maximum. When no setting matches the letter,
        /// nothing is written and no error is raised.
        /// </summary>
        public static void ModifyPageFile(int initialSize, int maximumSize, string driveLetter = "C")
        {
            SetAutomaticManagedPagefileProperty(false);
            using (var managementObjectSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_PageFileSetting"))
            {
                var pagefileSettings = managementObjectSearcher.Get();
                if (pagefileSettings.Count == 0)
                    throw new Exception("No pagefile present. Need to create one before proceeding.");

                foreach (ManagementObject managementObject in pagefileSettings.Cast<ManagementObject>().Where(m=> ((string)m["name"]).StartsWith(driveLetter, StringComparison.OrdinalIgnoreCase)))
                {
                    managementObject["InitialSize"] = initialSize;
                    managementObject["MaximumSize"] = maximumSize;
                    managementObject.Put();
                }
            }
        }

        /// <summary>
        /// Returns true as soon as one setting's name begins with the letter, and false when there
        /// are no settings at all.
        /// </summary>
        public static bool VerifyExistPageFile(string driveLetter = "C")
        {
            // Get the Pagefile setting
            using (var managementObjectSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_PageFileSetting"))
            {
                var pagefileSettings = managementObjectSearcher.Get();
                if (pagefileSettings.Count == 0)
                {
                    return false;
                }

                foreach (ManagementObject managementObject in pagefileSettings.Cast<ManagementObject>().Where(m=> ((string)m["name"]).StartsWith(driveLetter, StringComparison.OrdinalIgnoreCase)))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// When no page file setting exists there is nothing to delete, and the method returns
        /// without error.
        /// </summary>
        public static void DeletePageFilesOn(string driveLetter)
        {
            var scope = new ManagementScope("\\\\.\\ROOT\\cimv2");
            var query = new ObjectQuery("SELECT * FROM Win32_PageFileSetting");

            using (var managementObjectSearcher = new ManagementObjectSearcher(scope, query))
            {
                var pagefileSettings = managementObjectSearcher.Get();
                if (pagefileSettings.Count == 0)
                    return;

                foreach (ManagementObject managementObject in pagefileSettings.Cast<ManagementObject>().Where(m=> ((string)m["name"]).StartsWith(driveLetter, StringComparison.OrdinalIgnoreCase)))
                    managementObject.Delete();
            }
        }
        /// <summary>
        /// Method to modify USeAutoPagefileManagement
        /// </summary>
        /// <param name="value">This is a boolean
        /// True - Auto Manage
        /// False - setup your pagefile to your desired size
        /// </param>
        public static void SetAutomaticManagedPagefileProperty(bool value)
        {
            // The finally block runs even after the catch returns, so a write that failed with a
            // ManagementException still reaches the check below and throws when the value did not
            // change. The exception is effectively swallowed only when the property already held
            // the requested value.
            using (var computerSystemSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem"))
            {
                try
                {
                    var computerSystems = computerSystemSearcher.Get();
                    // Only the first Win32_ComputerSystem instance is changed; First throws when
                    // the query returns none.
                    ManagementObject targetObject = computerSystems.Cast<ManagementObject>()
                        .Select(mObject => mObject).First();
                    targetObject.SetPropertyValue("AutomaticManagedPagefile", value);
                    targetObject.Put();
                }
                catch (ManagementException)
                {
                    return;
                }
                finally
                {
                    // The object is read again from a new Get so the check sees the value Windows
                    // stored, not the local copy written above.
                    var computerSystems = computerSystemSearcher.Get();
                    ManagementObject targetObject = computerSystems.Cast<ManagementObject>()
                        .Select(mObject => mObject).First();
                    var storedValue = (bool)targetObject.GetPropertyValue("AutomaticManagedPagefile");
                    if (storedValue != value)
                        throw new Exception("AutomaticManagedPagefile property should be set to " + value);
                }
            }
        }
    }

    /// <summary>
    /// Represents a WMI Win32_PnpEntity object.
    /// </summary>
    public sealed class Win32PnpEntity
        : WmiObject
    {
        
        /// <summary>
        /// The DeviceID.
        /// </summary>
        public string DeviceID { get; private set; }

        /// <summary>
        /// The Hardware ID.
        /// </summary>
        public string[] HardwareID { get; private set; }
        
        /// <summary>
        /// The device name.
        /// </summary>
        public string Name { get; private set; }


        public static IEnumerable<Win32PnpEntity> GetSoftwareDevices()
        {
            // Only devices of the SoftwareDevice PnP class are returned.
            using (var searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PNPEntity WHERE PNPClass='SoftwareDevice'"))
            {
                return searcher
                           .Get()
                           .Cast<ManagementObject>()
                           .Select(softwareDevice =>
                               new Win32PnpEntity
                               {
                                   WmiPath = softwareDevice.Path.Path,
                                   DeviceID = (string)GetPropertyOrDefault(softwareDevice, "DeviceID", null),
                                   HardwareID = (string[])GetPropertyOrDefault(softwareDevice, "HardwareID", null),
                                   Name = (string)GetPropertyOrDefault(softwareDevice, "Name", null)
                               }).ToList();
            }
        }
    };
}

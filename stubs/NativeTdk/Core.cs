// Stand-in for the native drive toolkit's core (tdk::core): status objects, device handles and the
// device scan, over the simulated machine of Simulation.cs. Not the toolkit itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using tdk.simulation;

namespace tdk.core
{
    /// <summary>Status categories the toolkit reports (0 with code 0 is success).</summary>
    public static class StatusCategory
    {
        public const int Success = 0;
        public const int OS = 1;
        public const int Feature = 2;
        public const int NsgDriver = 3;
        public const int RstDriver = 4;
        public const int MsftDriver = 13;
        public const int NvmeCommandSpecific = 0x16;
        public const int NvmeGeneric = 0x17;
    }

    /// <summary>Codes of the Feature category.</summary>
    public static class FeatureCode
    {
        public const int NotSupported = 1;
        public const int InvalidParameter = 2;
        public const int DeviceNotFound = 3;
        public const int Busy = 4;
        public const int Canceled = 5;
        public const int OsDrive = 6;
        public const int SecurityFrozen = 7;
        public const int NoFirmwareImage = 8;
        public const int ImageInvalid = 9;
        public const int ImageModelMismatch = 10;
        public const int ImageTooLarge = 11;
        public const int SameFirmware = 12;
        public const int NotEnoughSpace = 13;
        public const int AlreadyEnabled = 14;
        public const int NotEnabled = 15;
        public const int RaidMemberCount = 16;
        public const int RaidMemberUnavailable = 17;
        public const int VolumeNotFound = 18;
        public const int FileAccess = 19;
    }

    /// <summary>Native status: a category and a code.</summary>
    public unsafe struct Status
    {
        private int category;
        private int code;

        public static Status* Create()
        {
            var status = (Status*)NativeMemory.AllocZeroed((nuint)sizeof(Status));
            return status;
        }

        public static void Destroy(Status* status)
        {
            NativeMemory.Free(status);
        }

        public int GetCategory() => category;
        public int GetCode() => code;

        public void Set(int category, int code)
        {
            this.category = category;
            this.code = code;
        }

        public void SetFeature(int code) => Set(StatusCategory.Feature, code);

        public void Clear() => Set(StatusCategory.Success, 0);

        public bool IsSuccess() => category == 0 && code == 0;

        public string GetMessage()
        {
            if (IsSuccess())
            {
                return "Success";
            }
            if (category == StatusCategory.Feature)
            {
                int value = code;
                var name = typeof(FeatureCode).GetFields().FirstOrDefault(f => (int)f.GetValue(null) == value)?.Name;
                return name ?? $"Feature error {code}";
            }
            return $"Error {category}:{code}";
        }
    }

    /// <summary>
    /// Native handle to one simulated drive or RAID volume. Partitions are reached through their drive.
    /// </summary>
    public unsafe struct Device
    {
        private int machine;
        private int driveId;
        private Guid volumeId;

        internal int MachineId => machine;
        internal SimulatedSystem System => Machine.Get(machine);
        internal SimulatedDrive Drive => volumeId == Guid.Empty ? System.Drive(driveId) : null;
        internal SimulatedRaidVolume Volume => volumeId == Guid.Empty ? null : System.Volume(volumeId);

        /// <summary>The machine of the given device, or without a device that of the data folder the last scan was given.</summary>
        internal static int MachineOf(Device* device) => device != null ? device->machine : Machine.Open(Machine.ScannedFolder);

        public static Device* Create(int machine, int driveId, Guid volumeId)
        {
            var device = (Device*)NativeMemory.AllocZeroed((nuint)sizeof(Device));
            device->machine = machine;
            device->driveId = driveId;
            device->volumeId = volumeId;
            return device;
        }

        public static void Destroy(Device* device)
        {
            NativeMemory.Free(device);
        }

        public bool IsVolume() => volumeId != Guid.Empty;

        public bool IsConnected()
        {
            lock (Machine.Sync)
            {
                if (IsVolume())
                {
                    return Volume != null;
                }
                var drive = Drive;
                return drive != null && drive.Connected;
            }
        }

        /// <summary>Reads what the toolkit knows about this drive or volume.</summary>
        public DeviceInfo GetInfo()
        {
            lock (Machine.Sync)
            {
                return IsVolume() ? DeviceInfo.FromVolume(System, Volume) : DeviceInfo.FromDrive(Drive);
            }
        }
    }

    public class PartitionInfo
    {
        public string Letter;
        public string Label;
        public string FileSystem;
        public long Size;
        public long FreeSpace;
        public string Type;
    }

    /// <summary>Snapshot of a drive or a RAID volume as the toolkit reports it.</summary>
    public class DeviceInfo
    {
        public uint DeviceNumber;
        public string Model;
        public string Serial;
        public string Firmware;
        public string MarketingName;
        public string Oem;
        public string Sku;
        public ushort VendorId;
        public long Capacity;
        public string Bus;
        public int SectorSize;
        public string FormFactor;
        public uint PciLinkGen;
        public uint PciLinkWidth;
        public bool IsOsDrive;
        public bool IsHdd;
        public bool TrimSupported;
        public bool SecurityFrozen;
        public bool SmartEnabled;
        public bool DynamicDisk;
        public bool StorageSpaceMember;
        public bool VendorDriver;
        public string DriverDescription;
        public string DriverManufacturer;
        public string DriverProvider;
        public string DriverVersion;
        public List<string> HardwareIds = new List<string>();
        public List<string> CompatibleIds = new List<string>();
        public string PartitionStyle;
        public List<PartitionInfo> Partitions = new List<PartitionInfo>();
        public bool RaidCapable;
        public bool IsRaidVolume;
        public Guid RaidVolumeId;
        public uint RaidLevel;
        public uint RaidStripSizeKb;
        public List<uint> RaidMembers = new List<uint>();
        public bool RaidMigrating;

        internal static DeviceInfo FromDrive(SimulatedDrive d)
        {
            if (d == null)
            {
                return null;
            }
            return new DeviceInfo
            {
                DeviceNumber = d.DeviceNumber ?? 0,
                Model = d.Model,
                Serial = d.Serial,
                Firmware = d.Firmware,
                MarketingName = string.IsNullOrEmpty(d.MarketingName) ? d.Model : d.MarketingName,
                Oem = d.Oem,
                Sku = d.Sku,
                VendorId = d.Identify.VendorId,
                Capacity = d.CapacityBytes,
                Bus = d.Bus,
                SectorSize = d.SectorSize,
                FormFactor = d.FormFactor,
                PciLinkGen = d.PciLinkGen,
                PciLinkWidth = d.PciLinkWidth,
                IsOsDrive = d.IsOsDrive,
                IsHdd = d.IsHdd,
                TrimSupported = d.TrimSupported,
                SecurityFrozen = d.SecurityFrozen,
                SmartEnabled = true,
                DynamicDisk = d.DynamicDisk,
                StorageSpaceMember = d.StorageSpaceMember,
                VendorDriver = d.VendorDriver,
                DriverDescription = d.DriverDescription,
                DriverManufacturer = d.DriverManufacturer,
                DriverProvider = d.DriverProvider,
                DriverVersion = d.DriverVersion,
                HardwareIds = d.HardwareIds.ToList(),
                CompatibleIds = d.CompatibleIds.ToList(),
                PartitionStyle = d.PartitionStyle,
                Partitions = d.Partitions.Select(p => new PartitionInfo
                {
                    Letter = p.Letter, Label = p.Label, FileSystem = p.FileSystem, Size = p.SizeBytes, FreeSpace = p.FreeBytes, Type = p.Type
                }).ToList(),
                RaidCapable = d.RaidCapable,
                RaidVolumeId = d.RaidVolume,
            };
        }

        internal static DeviceInfo FromVolume(SimulatedSystem system, SimulatedRaidVolume v)
        {
            if (v == null)
            {
                return null;
            }
            var members = system.Drives.Where(d => v.Members.Contains(d.Serial)).ToList();
            RaidVolumes.AdvanceMigration(v);
            return new DeviceInfo
            {
                DeviceNumber = v.DeviceNumber ?? 0,
                Model = v.Name,
                MarketingName = v.Name,
                Oem = "",
                Sku = "",
                Serial = v.Id.ToString(),
                Firmware = "",
                Capacity = RaidVolumes.VolumeSize(v.Level, members.Select(m => m.CapacityBytes)),
                Bus = "RAID",
                SectorSize = members.Select(m => m.SectorSize).DefaultIfEmpty(512).Max(),
                FormFactor = "",
                DriverDescription = "RAID Controller",
                DriverManufacturer = "Standard",
                DriverProvider = "Standard",
                DriverVersion = "",
                PartitionStyle = "UnknownStyle",
                IsRaidVolume = true,
                RaidVolumeId = v.Id,
                RaidLevel = v.Level,
                RaidStripSizeKb = v.StripSizeKb,
                RaidMembers = members.Select(m => m.DeviceNumber ?? 0).ToList(),
                RaidMigrating = v.MigrationStarted != null,
                TrimSupported = members.All(m => m.TrimSupported),
                SmartEnabled = false,
            };
        }
    }

    /// <summary>Finds the simulated drives and RAID volumes.</summary>
    public static unsafe class DeviceScanner
    {
        /// <summary>
        /// Scans the simulated machine (see Machine for the JSON file a data folder gives). Returns
        /// one handle per connected drive, then one per RAID volume; the caller destroys them.
        /// </summary>
        public static List<IntPtr> Scan(string dataFolder)
        {
            var handles = new List<IntPtr>();
            Machine.ScannedFolder = dataFolder;
            int machine = Machine.Open(dataFolder);
            lock (Machine.Sync)
            {
                var system = Machine.Get(machine);
                foreach (var drive in system.Drives.Where(d => d.Connected))
                {
                    handles.Add((IntPtr)Device.Create(machine, drive.Id, Guid.Empty));
                }
                foreach (var volume in system.RaidVolumes)
                {
                    handles.Add((IntPtr)Device.Create(machine, -1, volume.Id));
                }
            }
            return handles;
        }
    }
}

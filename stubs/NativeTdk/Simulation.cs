// Stand-in for the native drive toolkit (tdk.*, Module1): not the toolkit itself. It simulates the
// drives, partitions and RAID volumes described in a JSON file, so ManagedTDK can run without the
// native library and without real drives. The file is NativeTdkDrives.json in the data folder a scan
// is given, else the one named by the NATIVETDK_DRIVES environment variable, else the one next to
// the binaries (see Machine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace tdk.simulation
{
    public class SimulatedPartition
    {
        public string Letter { get; set; } = "";
        public string Label { get; set; } = "";
        public string FileSystem { get; set; } = "NTFS";
        public long SizeBytes { get; set; }
        public long FreeBytes { get; set; }
        /// <summary>A name of ManagedTDK.Interfaces.PartitionTypes, e.g. GptBasicData.</summary>
        public string Type { get; set; } = "GptBasicData";
    }

    public class SimulatedSmart
    {
        public byte CriticalWarning { get; set; }
        public byte AvailableSpare { get; set; } = 100;
        public byte AvailableSpareThreshold { get; set; } = 10;
        public byte PercentageUsed { get; set; }
        public byte EnduranceCriticalWarning { get; set; }
        public ulong DataUnitsRead { get; set; }
        public ulong DataUnitsWritten { get; set; }
        public ulong HostReadCommands { get; set; }
        public ulong HostWriteCommands { get; set; }
        public ulong ControllerBusyTime { get; set; }
        public ulong PowerCycles { get; set; }
        public ulong PowerOnHours { get; set; }
        public ulong UnsafeShutdowns { get; set; }
        public ulong MediaErrors { get; set; }
        public ulong ErrorLogEntries { get; set; }
        public uint WarningTemperatureTimeMinutes { get; set; }
        public uint CriticalTemperatureTimeMinutes { get; set; }
        public List<int> TemperatureSensorsCelsius { get; set; } = new List<int>();
        public uint ThermalManagement1Transitions { get; set; }
        public uint ThermalManagement2Transitions { get; set; }
        public uint ThermalManagement1Seconds { get; set; }
        public uint ThermalManagement2Seconds { get; set; }
    }

    public class SimulatedIdentify
    {
        public ushort VendorId { get; set; } = 0x1B36;
        public ushort SubsystemVendorId { get; set; } = 0x1B36;
        public int WarningTemperatureThresholdCelsius { get; set; } = 75;
        public int CriticalTemperatureThresholdCelsius { get; set; } = 80;
        public string NvmeVersion { get; set; } = "1.4";
        public byte FirmwareSlots { get; set; } = 3;
    }

    public class SimulatedSelfTestEntry
    {
        public byte Type { get; set; }
        public byte Result { get; set; }
        public byte Segment { get; set; }
        public ulong PowerOnHours { get; set; }
        public long? FailingLba { get; set; }
    }

    public class SimulatedSelfTest
    {
        public double ShortSeconds { get; set; } = 5;
        public double ExtendedSeconds { get; set; } = 30;
        /// <summary>When set, a test that reaches this segment fails there (NVMe segments 1 to 7).</summary>
        public byte? FailingSegment { get; set; }
        public long? FailingLba { get; set; }
        public List<SimulatedSelfTestEntry> Log { get; set; } = new List<SimulatedSelfTestEntry>();
    }

    public class SimulatedDrive
    {
        public uint? DeviceNumber { get; set; }
        public string Model { get; set; } = "";
        public string Serial { get; set; } = "";
        public string Firmware { get; set; } = "";
        /// <summary>Product name the toolkit knows the model by; the model when empty.</summary>
        public string MarketingName { get; set; }
        public string Oem { get; set; } = "";
        public string Sku { get; set; } = "";
        public long CapacityBytes { get; set; }
        /// <summary>"NVMe" or "SATA".</summary>
        public string Bus { get; set; } = "NVMe";
        public int SectorSize { get; set; } = 512;
        public string FormFactor { get; set; } = "M.2";
        public uint PciLinkGen { get; set; }
        public uint PciLinkWidth { get; set; }
        public bool IsOsDrive { get; set; }
        public bool IsHdd { get; set; }
        public bool TrimSupported { get; set; } = true;
        public bool SecurityFrozen { get; set; }
        public bool Connected { get; set; } = true;
        public bool DynamicDisk { get; set; }
        public bool StorageSpaceMember { get; set; }
        /// <summary>Whether the drive runs on the drive maker's own storage driver.</summary>
        public bool VendorDriver { get; set; }
        public string DriverDescription { get; set; } = "Standard NVM Express Controller";
        public string DriverManufacturer { get; set; } = "Standard NVM Express Controller";
        public string DriverProvider { get; set; } = "Microsoft";
        public string DriverVersion { get; set; } = "10.0.19041.1";
        public List<string> HardwareIds { get; set; } = new List<string>();
        public List<string> CompatibleIds { get; set; } = new List<string>();
        public string PartitionStyle { get; set; } = "GPT";
        public List<SimulatedPartition> Partitions { get; set; } = new List<SimulatedPartition>();
        public int TemperatureCelsius { get; set; } = 35;
        public SimulatedSmart Smart { get; set; } = new SimulatedSmart();
        public SimulatedIdentify Identify { get; set; } = new SimulatedIdentify();
        public SimulatedSelfTest SelfTest { get; set; } = new SimulatedSelfTest();
        /// <summary>Firmware image the toolkit offers for this drive; relative paths start at the JSON file's folder.</summary>
        public string FirmwareImage { get; set; }
        /// <summary>Largest image the drive's firmware slot takes, in bytes.</summary>
        public long FirmwareSlotBytes { get; set; } = 4 * 1024 * 1024;
        public bool RaidCapable { get; set; }
        public bool HmbSupported { get; set; }
        public bool HmbEnabled { get; set; }
        public uint HmbSizeBytes { get; set; }
        public bool HmcSupported { get; set; }
        /// <summary>A name of ManagedTDK.Interfaces.HmcStatusEnum.</summary>
        public string HmcState { get; set; } = "NotSupportedOrCapableDrive";
        public bool HintingSupported { get; set; }
        public bool HintingEnabled { get; set; }
        public List<string> Hints { get; set; } = new List<string>();
        public bool OverProvisioningSupported { get; set; }
        public long WriteCacheDirtyBytes { get; set; }
        public long UntrimmedBytes { get; set; }
        public byte[] TelemetryLog { get; set; }

        // Run-time state, not read from the file.
        [JsonIgnore] internal int Id;
        [JsonIgnore] internal DateTime? SelfTestStarted;
        [JsonIgnore] internal byte SelfTestType;
        [JsonIgnore] internal Guid RaidVolume;
    }

    public class SimulatedRaidVolume
    {
        public Guid Id { get; set; }
        public uint? DeviceNumber { get; set; }
        public string Name { get; set; } = "Volume";
        public uint Level { get; set; }
        public uint StripSizeKb { get; set; } = 128;
        /// <summary>Serial numbers of the member drives.</summary>
        public List<string> Members { get; set; } = new List<string>();
        /// <summary>Seconds a new redundant volume spends initializing.</summary>
        public double InitializeSeconds { get; set; } = 10;
        [JsonIgnore] internal DateTime? MigrationStarted;
        [JsonIgnore] internal byte MigrationType;
    }

    public class SimulatedSystem
    {
        public List<SimulatedDrive> Drives { get; set; } = new List<SimulatedDrive>();
        public List<SimulatedRaidVolume> RaidVolumes { get; set; } = new List<SimulatedRaidVolume>();
        public bool RaidBootSupported { get; set; }
        /// <summary>A name of ManagedTDK.Interfaces.RaidBootSupportState.</summary>
        public string RaidBootState { get; set; } = "Disabled";
        [JsonIgnore] internal string RaidBootPrevious;
        public bool DefragScheduled { get; set; } = true;
        public bool SuperfetchEnabled { get; set; } = true;
        public bool ReadyBoostEnabled { get; set; }
        public bool RstCacheEnabled { get; set; }
        public int TrimSchedule { get; set; }
        public DateTime? TrimLastRun { get; set; }
        public int TrimLastResult { get; set; }

        [JsonIgnore] internal string Path;
        /// <summary>The file's text when it was read; null when there was no file.</summary>
        [JsonIgnore] internal string Text;

        internal SimulatedDrive Drive(int id) => id >= 0 && id < Drives.Count ? Drives[id] : null;

        internal SimulatedRaidVolume Volume(Guid id) => RaidVolumes.FirstOrDefault(v => v.Id == id);

        internal uint NextDeviceNumber() =>
            Drives.Select(d => d.DeviceNumber ?? 0).Concat(RaidVolumes.Select(v => v.DeviceNumber ?? 0)).DefaultIfEmpty(0u).Max() + 1;

        /// <summary>Relative paths start at the JSON file's folder.</summary>
        internal string ResolvePath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return path;
            }
            return global::System.IO.Path.IsPathRooted(path) ? path : global::System.IO.Path.Combine(global::System.IO.Path.GetDirectoryName(Path), path);
        }
    }

    /// <summary>
    /// The simulated machines: each JSON file is loaded on the first scan that names it, and again
    /// on a scan after the file changed, as a toolkit enumerates the drives afresh; operations change
    /// the loaded machine in memory. A scan takes NativeTdkDrives.json in the data folder
    /// it is given, else the file named by NATIVETDK_DRIVES, else NativeTdkDrives.json next to
    /// the binaries. Device handles keep the machine they were found on.
    /// </summary>
    public static class Machine
    {
        public const string PathVariable = "NATIVETDK_DRIVES";
        public const string DefaultFileName = "NativeTdkDrives.json";

        private static readonly object sync = new object();
        private static readonly List<SimulatedSystem> machines = new List<SimulatedSystem>();

        internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
        };

        internal static object Sync => sync;

        /// <summary>
        /// The data folder the last scan was given. A feature made without a device (such as RAID boot)
        /// works on its machine, as the toolkit works on the one system it enumerated.
        /// </summary>
        internal static string ScannedFolder;

        /// <summary>The machine of the JSON file a scan in the given data folder uses.</summary>
        internal static int Open(string dataFolder)
        {
            string path = null;
            if (!string.IsNullOrEmpty(dataFolder) && File.Exists(Path.Combine(dataFolder, DefaultFileName)))
            {
                path = Path.Combine(dataFolder, DefaultFileName);
            }
            if (path == null)
            {
                path = Environment.GetEnvironmentVariable(PathVariable);
            }
            if (string.IsNullOrEmpty(path))
            {
                path = Path.Combine(AppContext.BaseDirectory, DefaultFileName);
            }
            path = Path.GetFullPath(path);
            string text = File.Exists(path) ? File.ReadAllText(path) : null;
            lock (sync)
            {
                int id = machines.FindLastIndex(m => m.Path == path);
                if (id < 0 || machines[id].Text != text)
                {
                    machines.Add(Load(path, text));
                    id = machines.Count - 1;
                }
                return id;
            }
        }

        internal static SimulatedSystem Get(int id)
        {
            lock (sync)
            {
                return machines[id];
            }
        }

        private static SimulatedSystem Load(string path, string text)
        {
            var loaded = text != null
                ? JsonSerializer.Deserialize<SimulatedSystem>(text, Options) ?? new SimulatedSystem()
                : new SimulatedSystem();
            loaded.Path = path;
            loaded.Text = text;

            uint next = 0;
            for (int i = 0; i < loaded.Drives.Count; i++)
            {
                var drive = loaded.Drives[i];
                drive.Id = i;
                drive.DeviceNumber ??= next;
                next = Math.Max(next, drive.DeviceNumber.Value + 1);
            }
            foreach (var volume in loaded.RaidVolumes)
            {
                if (volume.Id == Guid.Empty)
                {
                    volume.Id = Guid.NewGuid();
                }
                volume.DeviceNumber ??= next;
                next = Math.Max(next, volume.DeviceNumber.Value + 1);
                foreach (var drive in loaded.Drives.Where(d => volume.Members.Contains(d.Serial)))
                {
                    drive.RaidVolume = volume.Id;
                }
            }
            return loaded;
        }
    }
}

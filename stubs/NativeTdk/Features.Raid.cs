// Stand-in for the native drive toolkit's RAID and system tuning features over the simulated
// machine of Simulation.cs. Not the toolkit itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using tdk.core;
using tdk.simulation;

namespace tdk.simulation
{
    internal static class RaidVolumes
    {
        /// <summary>Raid level numbers as ManagedTDK passes them: 0, 1, 5 and 10.</summary>
        internal static bool MemberCountFits(uint level, int count) => level switch
        {
            0 => count >= 2,
            1 => count == 2,
            5 => count >= 3,
            10 => count == 4,
            _ => false,
        };

        internal static long VolumeSize(uint level, IEnumerable<long> memberSizes)
        {
            var sizes = memberSizes.ToList();
            if (sizes.Count == 0)
            {
                return 0;
            }
            long smallest = sizes.Min();
            return level switch
            {
                0 => smallest * sizes.Count,
                1 => smallest,
                5 => smallest * (sizes.Count - 1),
                10 => smallest * sizes.Count / 2,
                _ => 0,
            };
        }

        /// <summary>Ends the migration of a volume once its time is up.</summary>
        internal static uint AdvanceMigration(SimulatedRaidVolume volume)
        {
            if (volume.MigrationStarted == null)
            {
                return 100;
            }
            double elapsed = (DateTime.UtcNow - volume.MigrationStarted.Value).TotalSeconds;
            uint progress = (uint)Math.Min(100, 100 * elapsed / Math.Max(0.001, volume.InitializeSeconds));
            if (progress >= 100)
            {
                volume.MigrationStarted = null;
            }
            return progress;
        }

        internal static bool Available(SimulatedDrive drive) =>
            drive.Connected && drive.RaidCapable && !drive.IsOsDrive && drive.RaidVolume == Guid.Empty;
    }
}

namespace tdk.features.raid
{
    public unsafe struct Raid_CreateVolume
    {
        private int machine;
        private SimulatedSystem System => Machine.Get(machine);

        public static Raid_CreateVolume* Create(Device* device = null)
        {
            var block = (Raid_CreateVolume*)NativeMemory.AllocZeroed((nuint)sizeof(Raid_CreateVolume));
            block->machine = Device.MachineOf(device);
            return block;
        }
        public static void Destroy(Raid_CreateVolume* create) => NativeMemory.Free(create);

        public void CanRun(Status* status)
        {
            status->Clear();
            lock (Machine.Sync)
            {
                if (!System.Drives.Any(d => d.Connected && d.RaidCapable))
                {
                    status->SetFeature(FeatureCode.NotSupported);
                }
            }
        }

        /// <summary>Raid levels and migrations, as the values of ManagedTDK.Interfaces.RaidFeatures.</summary>
        public List<int> GetSupportedFeatures(Status* status)
        {
            CanRun(status);
            if (!status->IsSuccess())
            {
                return new List<int>();
            }
            lock (Machine.Sync)
            {
                int capable = System.Drives.Count(d => d.Connected && d.RaidCapable);
                var features = new List<int> { 0, 1 };
                if (capable >= 3) features.Add(2);
                if (capable >= 4) features.Add(3);
                features.AddRange(new[] { 5, 6 });
                return features;
            }
        }

        public List<uint> GetCompatibleDrives(Status* status, uint deviceNumber)
        {
            status->Clear();
            lock (Machine.Sync)
            {
                var first = System.Drives.FirstOrDefault(d => d.DeviceNumber == deviceNumber);
                if (first == null || !RaidVolumes.Available(first))
                {
                    status->SetFeature(first == null ? FeatureCode.DeviceNotFound : FeatureCode.RaidMemberUnavailable);
                    return new List<uint>();
                }
                return System.Drives
                    .Where(d => d != first && RaidVolumes.Available(d) && string.Equals(d.Bus, first.Bus, StringComparison.OrdinalIgnoreCase))
                    .Select(d => d.DeviceNumber.Value).ToList();
            }
        }

        public void EstimateSize(Status* status, uint[] members, ulong* minSize, ulong* maxSize)
        {
            status->Clear();
            lock (Machine.Sync)
            {
                *minSize = *maxSize = 0;
                var drives = Members(System, status, members);
                if (drives == null)
                {
                    return;
                }
                var sizes = drives.Select(d => d.CapacityBytes).ToList();
                var levels = new uint[] { 0, 1, 5, 10 }.Where(l => RaidVolumes.MemberCountFits(l, sizes.Count)).ToList();
                if (levels.Count == 0)
                {
                    status->SetFeature(FeatureCode.RaidMemberCount);
                    return;
                }
                *minSize = (ulong)levels.Min(l => RaidVolumes.VolumeSize(l, sizes));
                *maxSize = (ulong)levels.Max(l => RaidVolumes.VolumeSize(l, sizes));
            }
        }

        public Guid CreateVolume(Status* status, uint[] members, uint level, uint stripSizeKb, string name)
        {
            status->Clear();
            lock (Machine.Sync)
            {
                var drives = Members(System, status, members);
                if (drives == null)
                {
                    return Guid.Empty;
                }
                if (!RaidVolumes.MemberCountFits(level, drives.Count))
                {
                    status->SetFeature(FeatureCode.RaidMemberCount);
                    return Guid.Empty;
                }
                if (stripSizeKb == 0 || (stripSizeKb & (stripSizeKb - 1)) != 0 || stripSizeKb < 4 || stripSizeKb > 1024)
                {
                    status->SetFeature(FeatureCode.InvalidParameter);
                    return Guid.Empty;
                }
                var volume = new SimulatedRaidVolume
                {
                    Id = Guid.NewGuid(),
                    DeviceNumber = System.NextDeviceNumber(),
                    Name = string.IsNullOrEmpty(name) ? "Volume" + (System.RaidVolumes.Count + 1) : name,
                    Level = level,
                    StripSizeKb = stripSizeKb,
                    Members = drives.Select(d => d.Serial).ToList(),
                    MigrationStarted = level == 0 ? null : DateTime.UtcNow,
                };
                foreach (var drive in drives)
                {
                    drive.RaidVolume = volume.Id;
                    drive.Partitions.Clear();
                    drive.PartitionStyle = "UnknownStyle";
                }
                System.RaidVolumes.Add(volume);
                return volume.Id;
            }
        }

        private static List<SimulatedDrive> Members(SimulatedSystem system, Status* status, uint[] members)
        {
            var drives = new List<SimulatedDrive>();
            foreach (var number in members.Distinct())
            {
                var drive = system.Drives.FirstOrDefault(d => d.DeviceNumber == number);
                if (drive == null || !RaidVolumes.Available(drive))
                {
                    status->SetFeature(drive == null ? FeatureCode.DeviceNotFound : FeatureCode.RaidMemberUnavailable);
                    return null;
                }
                drives.Add(drive);
            }
            return drives;
        }
    }

    public unsafe struct Raid_DeleteVolume
    {
        private int machine;
        private SimulatedSystem System => Machine.Get(machine);

        public static Raid_DeleteVolume* Create(Device* device = null)
        {
            var block = (Raid_DeleteVolume*)NativeMemory.AllocZeroed((nuint)sizeof(Raid_DeleteVolume));
            block->machine = Device.MachineOf(device);
            return block;
        }
        public static void Destroy(Raid_DeleteVolume* delete) => NativeMemory.Free(delete);

        public void DeleteVolume(Status* status, Guid id)
        {
            status->Clear();
            lock (Machine.Sync)
            {
                var volume = System.Volume(id);
                if (volume == null)
                {
                    status->SetFeature(FeatureCode.VolumeNotFound);
                    return;
                }
                foreach (var drive in System.Drives.Where(d => d.RaidVolume == id))
                {
                    drive.RaidVolume = Guid.Empty;
                }
                System.RaidVolumes.Remove(volume);
            }
        }
    }

    public unsafe struct Raid_ManageVolume
    {
        private int machine;
        private SimulatedSystem System => Machine.Get(machine);

        public static Raid_ManageVolume* Create(Device* device = null)
        {
            var block = (Raid_ManageVolume*)NativeMemory.AllocZeroed((nuint)sizeof(Raid_ManageVolume));
            block->machine = Device.MachineOf(device);
            return block;
        }
        public static void Destroy(Raid_ManageVolume* manage) => NativeMemory.Free(manage);

        public void Rename(Status* status, Guid id, string name)
        {
            status->Clear();
            lock (Machine.Sync)
            {
                var volume = System.Volume(id);
                if (volume == null)
                {
                    status->SetFeature(FeatureCode.VolumeNotFound);
                    return;
                }
                if (string.IsNullOrWhiteSpace(name) || name.Length > 16)
                {
                    status->SetFeature(FeatureCode.InvalidParameter);
                    return;
                }
                volume.Name = name;
            }
        }

        /// <summary>Migration state; type 0 is initializing, as in ManagedTDK.Interfaces.RaidMigrationType.</summary>
        public void GetMigration(Status* status, Guid id, bool* running, int* type, uint* progress)
        {
            status->Clear();
            lock (Machine.Sync)
            {
                var volume = System.Volume(id);
                if (volume == null)
                {
                    status->SetFeature(FeatureCode.VolumeNotFound);
                    return;
                }
                *type = volume.MigrationType;
                *progress = RaidVolumes.AdvanceMigration(volume);
                *running = volume.MigrationStarted != null;
            }
        }
    }

    /// <summary>RAID boot support; the state values are those of ManagedTDK.Interfaces.RaidBootSupportState.</summary>
    public unsafe struct Raid_BootSupport
    {
        private static readonly string[] names = { "NotSupported", "Enabled", "Disabled", "Failed", "PendingReboot", "Unknown" };
        private int machine;
        /// <summary>Made without a device, it follows the machine of the drives' latest scan.</summary>
        private SimulatedSystem System => Machine.Get(machine < 0 ? Device.MachineOf(null) : machine);

        public static Raid_BootSupport* Create(Device* device = null)
        {
            var block = (Raid_BootSupport*)NativeMemory.AllocZeroed((nuint)sizeof(Raid_BootSupport));
            block->machine = device != null ? Device.MachineOf(device) : -1;
            return block;
        }
        public static void Destroy(Raid_BootSupport* boot) => NativeMemory.Free(boot);

        public void CanRun(Status* status)
        {
            status->Clear();
            lock (Machine.Sync)
            {
                if (!System.RaidBootSupported)
                {
                    status->SetFeature(FeatureCode.NotSupported);
                }
            }
        }

        public int GetState(Status* status)
        {
            CanRun(status);
            if (!status->IsSuccess())
            {
                return 0;
            }
            lock (Machine.Sync)
            {
                int state = Array.IndexOf(names, System.RaidBootState);
                return state < 0 ? 5 : state;
            }
        }

        /// <summary>Enable (1) or disable (2): the change waits for a reboot.</summary>
        public void SetState(Status* status, int requested)
        {
            CanRun(status);
            if (!status->IsSuccess())
            {
                return;
            }
            lock (Machine.Sync)
            {
                var system = System;
                if (system.RaidBootState == names[requested])
                {
                    status->SetFeature(requested == 1 ? FeatureCode.AlreadyEnabled : FeatureCode.NotEnabled);
                    return;
                }
                system.RaidBootPrevious = system.RaidBootState;
                system.RaidBootState = names[4];
            }
        }

        /// <summary>Takes back a change that waits for a reboot.</summary>
        public void Rollback(Status* status)
        {
            CanRun(status);
            if (!status->IsSuccess())
            {
                return;
            }
            lock (Machine.Sync)
            {
                var system = System;
                if (system.RaidBootState != names[4] || system.RaidBootPrevious == null)
                {
                    status->SetFeature(FeatureCode.InvalidParameter);
                    return;
                }
                system.RaidBootState = system.RaidBootPrevious;
                system.RaidBootPrevious = null;
            }
        }
    }
}

namespace tdk.features.system_tuner
{
    /// <summary>One Windows setting the tuner checks and changes; the simulated machine holds its value.</summary>
    public unsafe struct ConfigDefrag
    {
        private int machine;
        private SimulatedSystem System => Machine.Get(machine);
        public static ConfigDefrag* Create(Device* device = null)
        {
            var block = (ConfigDefrag*)NativeMemory.AllocZeroed((nuint)sizeof(ConfigDefrag));
            block->machine = Device.MachineOf(device);
            return block;
        }
        public static void Destroy(ConfigDefrag* config) => NativeMemory.Free(config);
        /// <summary>Scheduled defragmentation wears SSDs; optimal is off.</summary>
        public bool IsOptimal() { lock (Machine.Sync) return !System.DefragScheduled; }
        public string GetSetting() { lock (Machine.Sync) return System.DefragScheduled ? "Scheduled" : "Not scheduled"; }
        public void Optimize(Status* status) { status->Clear(); lock (Machine.Sync) System.DefragScheduled = false; }
    }

    public unsafe struct ConfigSuperFetch
    {
        private int machine;
        private SimulatedSystem System => Machine.Get(machine);
        public static ConfigSuperFetch* Create(Device* device = null)
        {
            var block = (ConfigSuperFetch*)NativeMemory.AllocZeroed((nuint)sizeof(ConfigSuperFetch));
            block->machine = Device.MachineOf(device);
            return block;
        }
        public static void Destroy(ConfigSuperFetch* config) => NativeMemory.Free(config);
        public bool IsOptimal() { lock (Machine.Sync) return !System.SuperfetchEnabled; }
        public string GetSetting() { lock (Machine.Sync) return System.SuperfetchEnabled ? "Enabled" : "Disabled"; }
        public void Optimize(Status* status) { status->Clear(); lock (Machine.Sync) System.SuperfetchEnabled = false; }
    }

    public unsafe struct ConfigReadyBoost
    {
        private int machine;
        private SimulatedSystem System => Machine.Get(machine);
        public static ConfigReadyBoost* Create(Device* device = null)
        {
            var block = (ConfigReadyBoost*)NativeMemory.AllocZeroed((nuint)sizeof(ConfigReadyBoost));
            block->machine = Device.MachineOf(device);
            return block;
        }
        public static void Destroy(ConfigReadyBoost* config) => NativeMemory.Free(config);
        public bool IsOptimal() { lock (Machine.Sync) return !System.ReadyBoostEnabled; }
        public string GetSetting() { lock (Machine.Sync) return System.ReadyBoostEnabled ? "Enabled" : "Disabled"; }
        public void Optimize(Status* status) { status->Clear(); lock (Machine.Sync) System.ReadyBoostEnabled = false; }
    }

    public unsafe struct ConfigRSTCache
    {
        private int machine;
        private SimulatedSystem System => Machine.Get(machine);
        public static ConfigRSTCache* Create(Device* device = null)
        {
            var block = (ConfigRSTCache*)NativeMemory.AllocZeroed((nuint)sizeof(ConfigRSTCache));
            block->machine = Device.MachineOf(device);
            return block;
        }
        public static void Destroy(ConfigRSTCache* config) => NativeMemory.Free(config);
        /// <summary>Write-back caching of the RAID driver; optimal is on.</summary>
        public bool IsOptimal() { lock (Machine.Sync) return System.RstCacheEnabled; }
        public string GetSetting() { lock (Machine.Sync) return System.RstCacheEnabled ? "Enabled" : "Disabled"; }
        public void Optimize(Status* status) { status->Clear(); lock (Machine.Sync) System.RstCacheEnabled = true; }
    }
}

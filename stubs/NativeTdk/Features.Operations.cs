// Stand-in for the native drive toolkit's features that change a drive (firmware update, format,
// trim, flush, host memory buffer and cache, over-provisioning, hinting) over the simulated drives
// of Simulation.cs. Not the toolkit itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using tdk.core;
using tdk.simulation;

namespace tdk.features.firmware_update
{
    /// <summary>
    /// Firmware update from the image the toolkit holds for a drive (FirmwareImage in the JSON
    /// file). An image is a text header, "TDKFW" then key=value lines (model, firmware, bootloader,
    /// reboot), an empty line, then the payload. It fits a drive when its model matches and its
    /// size is within the drive's firmware slot.
    /// </summary>
    public unsafe struct FirmwareUpdate
    {
        private Device device;
        private byte rebootRequired;

        public static FirmwareUpdate* Create(Device* device) => Native.Alloc<FirmwareUpdate>(device);
        public static void Destroy(FirmwareUpdate* update) => NativeMemory.Free(update);

        public bool RequiresReboot() => rebootRequired != 0;

        /// <summary>Target firmware of the drive's image ("FIRMWARE=x BOOTLOADER=y") when the image fits the drive, or null.</summary>
        public string GetAvailableFirmware(Status* status)
        {
            fixed (Device* d = &device)
            {
                SimulatedDrive drive;
                string path;
                lock (Machine.Sync)
                {
                    drive = Native.Drive(d, status);
                    if (drive == null)
                    {
                        return null;
                    }
                    path = d->System.ResolvePath(drive.FirmwareImage);
                }
                var image = ReadImage(status, path, out long length);
                if (image == null || !Fits(status, image, length, drive))
                {
                    return null;
                }
                var target = "FIRMWARE=" + image.GetValueOrDefault("firmware", "");
                if (image.TryGetValue("bootloader", out var bootloader))
                {
                    target += " BOOTLOADER=" + bootloader;
                }
                return target;
            }
        }

        public void Update(Status* status, IntPtr progressFn, void* context)
        {
            fixed (Device* d = &device)
            {
                SimulatedDrive drive;
                string path;
                lock (Machine.Sync)
                {
                    drive = Native.Drive(d, status);
                    if (drive == null)
                    {
                        return;
                    }
                    path = d->System.ResolvePath(drive.FirmwareImage);
                }
                var image = ReadImage(status, path, out long length);
                if (image == null || !Fits(status, image, length, drive))
                {
                    return;
                }
                var firmware = image.GetValueOrDefault("firmware", "");
                if (firmware == drive.Firmware)
                {
                    status->SetFeature(FeatureCode.SameFirmware);
                    return;
                }
                // Download in chunks, then commit.
                for (int percent = 0; percent <= 100; percent += 10)
                {
                    Native.Report(progressFn, context, percent);
                    Thread.Sleep(5);
                }
                lock (Machine.Sync)
                {
                    drive.Firmware = firmware;
                }
                rebootRequired = string.Equals(image.GetValueOrDefault("reboot", "false"), "true", StringComparison.OrdinalIgnoreCase) ? (byte)1 : (byte)0;
            }
        }

        /// <summary>Whether the image is for the drive's model and within its firmware slot; sets the refusal when not.</summary>
        private static bool Fits(Status* status, Dictionary<string, string> image, long length, SimulatedDrive drive)
        {
            if (!string.Equals(image.GetValueOrDefault("model", ""), drive.Model, StringComparison.OrdinalIgnoreCase))
            {
                status->SetFeature(FeatureCode.ImageModelMismatch);
                return false;
            }
            if (length > drive.FirmwareSlotBytes)
            {
                status->SetFeature(FeatureCode.ImageTooLarge);
                return false;
            }
            return true;
        }

        private static Dictionary<string, string> ReadImage(Status* status, string path, out long length)
        {
            length = 0;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                status->SetFeature(FeatureCode.NoFirmwareImage);
                return null;
            }
            length = new FileInfo(path).Length;
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            using (var reader = new StreamReader(path, Encoding.ASCII))
            {
                if (reader.ReadLine() != "TDKFW")
                {
                    status->SetFeature(FeatureCode.ImageInvalid);
                    return null;
                }
                string line;
                while (!string.IsNullOrEmpty(line = reader.ReadLine()))
                {
                    int eq = line.IndexOf('=');
                    if (eq > 0)
                    {
                        values[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                    }
                }
            }
            if (!values.ContainsKey("model") || !values.ContainsKey("firmware"))
            {
                status->SetFeature(FeatureCode.ImageInvalid);
                return null;
            }
            return values;
        }
    }
}

namespace tdk.features.format
{
    /// <summary>Secure erase through Format NVM (user data or cryptographic erase).</summary>
    public unsafe struct Delete
    {
        private Device device;

        public static Delete* Create(Device* device) => Native.Alloc<Delete>(device);
        public static void Destroy(Delete* delete) => NativeMemory.Free(delete);

        public void Run(Status* status, bool userDataErase, IntPtr progressFn, IntPtr canceledFn, void* context)
        {
            fixed (Device* d = &device)
            {
                SimulatedDrive drive;
                lock (Machine.Sync)
                {
                    drive = Native.Drive(d, status);
                    if (drive == null)
                    {
                        return;
                    }
                    if (drive.IsOsDrive)
                    {
                        status->SetFeature(FeatureCode.OsDrive);
                        return;
                    }
                    if (drive.SecurityFrozen)
                    {
                        status->SetFeature(FeatureCode.SecurityFrozen);
                        return;
                    }
                    if (drive.RaidVolume != Guid.Empty)
                    {
                        status->SetFeature(FeatureCode.RaidMemberUnavailable);
                        return;
                    }
                }
                for (int percent = 0; percent < 100; percent += 10)
                {
                    if (Native.Canceled(canceledFn, context))
                    {
                        status->SetFeature(FeatureCode.Canceled);
                        return;
                    }
                    Native.Report(progressFn, context, percent);
                    Thread.Sleep(10);
                }
                lock (Machine.Sync)
                {
                    drive.Partitions.Clear();
                    drive.PartitionStyle = "UnknownStyle";
                    drive.UntrimmedBytes = 0;
                    drive.WriteCacheDirtyBytes = 0;
                    drive.Hints.Clear();
                }
                Native.Report(progressFn, context, 100);
            }
        }
    }
}

namespace tdk.features.trim
{
    /// <summary>Trim of the free space of every partition, and the trim schedule of the machine.</summary>
    public unsafe struct Trim
    {
        private Device device;

        public static Trim* Create(Device* device) => Native.Alloc<Trim>(device);
        public static void Destroy(Trim* trim) => NativeMemory.Free(trim);

        public void Run(Status* status, IntPtr progressFn, IntPtr canceledFn, void* context)
        {
            fixed (Device* d = &device)
            {
                SimulatedDrive drive;
                List<SimulatedDrive> drives;
                lock (Machine.Sync)
                {
                    if (d->IsVolume())
                    {
                        var volume = d->Volume;
                        drives = volume == null ? new List<SimulatedDrive>() : d->System.Drives.Where(m => volume.Members.Contains(m.Serial)).ToList();
                        status->Set(drives.Count == 0 ? StatusCategory.Feature : 0, drives.Count == 0 ? FeatureCode.DeviceNotFound : 0);
                    }
                    else
                    {
                        drive = Native.Drive(d, status);
                        drives = drive == null ? new List<SimulatedDrive>() : new List<SimulatedDrive> { drive };
                    }
                    if (drives.Count == 0)
                    {
                        return;
                    }
                    if (drives.Any(m => !m.TrimSupported))
                    {
                        status->SetFeature(FeatureCode.NotSupported);
                        return;
                    }
                }
                int steps = 10;
                for (int step = 0; step < steps; step++)
                {
                    if (Native.Canceled(canceledFn, context))
                    {
                        status->SetFeature(FeatureCode.Canceled);
                        break;
                    }
                    lock (Machine.Sync)
                    {
                        foreach (var m in drives)
                        {
                            m.UntrimmedBytes -= m.UntrimmedBytes / (steps - step);
                        }
                    }
                    Native.Report(progressFn, context, 100 * (step + 1) / steps);
                    Thread.Sleep(5);
                }
                lock (Machine.Sync)
                {
                    d->System.TrimLastRun = DateTime.Now;
                    d->System.TrimLastResult = status->GetCode();
                }
            }
        }

        /// <summary>Trim schedule of the machine, as the values of OptimizerBase.ScheduleFrequency.</summary>
        public int GetSchedule()
        {
            lock (Machine.Sync) return device.System.TrimSchedule;
        }

        public void SetSchedule(Status* status, int frequency)
        {
            status->Clear();
            if (frequency < 0 || frequency > 4)
            {
                status->SetFeature(FeatureCode.InvalidParameter);
                return;
            }
            lock (Machine.Sync) device.System.TrimSchedule = frequency;
        }

        /// <summary>False while trim has never run on the machine.</summary>
        public bool GetLastRun(out DateTime time, out int result)
        {
            lock (Machine.Sync)
            {
                var system = device.System;
                time = system.TrimLastRun ?? default;
                result = system.TrimLastResult;
                return system.TrimLastRun != null;
            }
        }
    }
}

namespace tdk.features.force_flush
{
    /// <summary>Flush of the drive's volatile write cache.</summary>
    public unsafe struct ForceFlush
    {
        private Device device;

        public static ForceFlush* Create(Device* device) => Native.Alloc<ForceFlush>(device);
        public static void Destroy(ForceFlush* flush) => NativeMemory.Free(flush);

        public void Run(Status* status)
        {
            fixed (Device* d = &device)
            {
                lock (Machine.Sync)
                {
                    var drive = Native.Drive(d, status);
                    if (drive == null)
                    {
                        return;
                    }
                    if (drive.IsHdd)
                    {
                        status->SetFeature(FeatureCode.NotSupported);
                        return;
                    }
                    drive.WriteCacheDirtyBytes = 0;
                }
            }
        }
    }
}

namespace tdk.features.nvme_features
{
    /// <summary>NVMe Host Memory Buffer feature (Get Features 0Dh).</summary>
    public unsafe struct NVMeFeature_HostMemoryBuffer
    {
        private Device device;

        public static NVMeFeature_HostMemoryBuffer* Create(Device* device) => Native.Alloc<NVMeFeature_HostMemoryBuffer>(device);
        public static void Destroy(NVMeFeature_HostMemoryBuffer* hmb) => NativeMemory.Free(hmb);

        public void Get(Status* status, bool* supported, bool* enabled, uint* size)
        {
            fixed (Device* d = &device)
            {
                lock (Machine.Sync)
                {
                    *supported = false;
                    *enabled = false;
                    *size = 0;
                    var drive = Native.Drive(d, status);
                    if (drive == null)
                    {
                        return;
                    }
                    if (!Native.IsNvme(drive))
                    {
                        status->SetFeature(FeatureCode.NotSupported);
                        return;
                    }
                    *supported = drive.HmbSupported;
                    *enabled = drive.HmbSupported && drive.HmbEnabled;
                    *size = *enabled ? drive.HmbSizeBytes : 0;
                }
            }
        }
    }
}

namespace tdk.features.host_memory_cache
{
    /// <summary>Host memory cache: the state values are those of ManagedTDK.Interfaces.HmcStatusEnum.</summary>
    public unsafe struct HostMemoryCache
    {
        public const int Enabled = 1;
        public const int NotSupportedOrCapableDrive = 2;
        public const int RebootPendingAfterEnablingInMetadata = 8;
        public const int RebootPendingAfterDisablingInMetadata = 9;
        private static readonly string[] names =
        {
            "", "Enabled", "NotSupportedOrCapableDrive", "DisabledInRegistry", "DisabledInMetadata", "InactiveInWinPe",
            "FailedToInitialize", "FailedToEnable", "RebootPendingAfterEnablingInMetadata", "RebootPendingAfterDisablingInMetadata"
        };
        private Device device;

        public static HostMemoryCache* Create(Device* device) => Native.Alloc<HostMemoryCache>(device);
        public static void Destroy(HostMemoryCache* hmc) => NativeMemory.Free(hmc);

        public void CanRun(Status* status)
        {
            fixed (Device* d = &device)
            {
                lock (Machine.Sync)
                {
                    var drive = Native.Drive(d, status);
                    if (drive != null && !drive.HmcSupported)
                    {
                        status->SetFeature(FeatureCode.NotSupported);
                    }
                }
            }
        }

        public int GetState(Status* status)
        {
            fixed (Device* d = &device)
            {
                lock (Machine.Sync)
                {
                    var drive = Native.Drive(d, status);
                    if (drive == null)
                    {
                        return 0;
                    }
                    if (!drive.HmcSupported)
                    {
                        return NotSupportedOrCapableDrive;
                    }
                    int state = Array.IndexOf(names, drive.HmcState);
                    return state > 0 ? state : 4;                  // DisabledInMetadata
                }
            }
        }

        public void SetState(Status* status, bool enable)
        {
            fixed (Device* d = &device)
            {
                lock (Machine.Sync)
                {
                    var drive = Native.Drive(d, status);
                    if (drive == null)
                    {
                        return;
                    }
                    if (!drive.HmcSupported)
                    {
                        status->SetFeature(FeatureCode.NotSupported);
                        return;
                    }
                    drive.HmcState = names[enable ? RebootPendingAfterEnablingInMetadata : RebootPendingAfterDisablingInMetadata];
                }
            }
        }
    }
}

namespace tdk.features.user_overprovisioning
{
    /// <summary>
    /// User over-provisioning: a partition of its own type at the end of the drive, taken from
    /// unallocated space first and then by shrinking the last data partition.
    /// </summary>
    public unsafe struct UserOverProvisioning
    {
        public const string PartitionType = "GptLanberoUserOverprovisioning";
        private Device device;

        public void Construct(Device* device) => this.device = *device;

        private SimulatedDrive Drive(Status* status)
        {
            fixed (Device* d = &device)
            {
                var drive = Native.Drive(d, status);
                if (drive != null && (!drive.OverProvisioningSupported || drive.PartitionStyle != "GPT"))
                {
                    status->SetFeature(FeatureCode.NotSupported);
                    return null;
                }
                return drive;
            }
        }

        public void CanRun(Status* status)
        {
            lock (Machine.Sync) Drive(status);
        }

        public void GetStatus(Status* status, bool* enabled, ulong* size)
        {
            lock (Machine.Sync)
            {
                var drive = Drive(status);
                var partition = drive?.Partitions.FirstOrDefault(p => p.Type == PartitionType);
                *enabled = partition != null;
                *size = partition == null ? 0 : (ulong)partition.SizeBytes;
            }
        }

        public void Estimate(Status* status, ulong* minSize, ulong* maxNoShrinkSize, ulong* maxSize)
        {
            lock (Machine.Sync)
            {
                *minSize = *maxNoShrinkSize = *maxSize = 0;
                var drive = Drive(status);
                if (drive == null)
                {
                    return;
                }
                long current = drive.Partitions.Where(p => p.Type == PartitionType).Sum(p => p.SizeBytes);
                long unallocated = drive.CapacityBytes - drive.Partitions.Sum(p => p.SizeBytes) + current;
                var last = drive.Partitions.LastOrDefault(p => p.Type != PartitionType && !string.IsNullOrEmpty(p.FileSystem));
                *minSize = (ulong)(drive.CapacityBytes / 100);
                *maxNoShrinkSize = (ulong)unallocated;
                *maxSize = (ulong)(unallocated + (last == null ? 0 : last.FreeBytes));
            }
        }

        public void Enable(Status* status, ulong requestedSize)
        {
            lock (Machine.Sync)
            {
                ulong min, noShrink, max;
                Estimate(status, &min, &noShrink, &max);
                if (!status->IsSuccess())
                {
                    return;
                }
                if (requestedSize < min || requestedSize > max)
                {
                    status->SetFeature(requestedSize > max ? FeatureCode.NotEnoughSpace : FeatureCode.InvalidParameter);
                    return;
                }
                var drive = Drive(status);
                drive.Partitions.RemoveAll(p => p.Type == PartitionType);
                if (requestedSize > noShrink)
                {
                    var last = drive.Partitions.Last(p => !string.IsNullOrEmpty(p.FileSystem));
                    long shrink = (long)(requestedSize - noShrink);
                    last.SizeBytes -= shrink;
                    last.FreeBytes -= shrink;
                }
                drive.Partitions.Add(new SimulatedPartition { Type = PartitionType, FileSystem = "", SizeBytes = (long)requestedSize });
            }
        }

        public void Disable(Status* status, bool extendDataPartition)
        {
            lock (Machine.Sync)
            {
                var drive = Drive(status);
                if (drive == null)
                {
                    return;
                }
                var partition = drive.Partitions.FirstOrDefault(p => p.Type == PartitionType);
                if (partition == null)
                {
                    status->SetFeature(FeatureCode.NotEnabled);
                    return;
                }
                drive.Partitions.Remove(partition);
                var last = drive.Partitions.LastOrDefault(p => !string.IsNullOrEmpty(p.FileSystem));
                if (extendDataPartition && last != null)
                {
                    long free = drive.CapacityBytes - drive.Partitions.Sum(p => p.SizeBytes);
                    last.SizeBytes += free;
                    last.FreeBytes += free;
                }
            }
        }
    }
}

namespace tdk.features.user_assisted_hinting
{
    public enum HintingFileResult
    {
        success,
        end_of_range,
        out_of_order,
        overlapping,
        access_failure,
        bad_input,
        no_file,
        unknown_failure
    }

    /// <summary>
    /// User assisted hinting: files and folders whose data the drive keeps in its fast region. The
    /// state values are those of ManagedTDK.Interfaces.UserAssistedHintingState.
    /// </summary>
    public unsafe struct UserAssistedHinting
    {
        public const int MaxHints = 64;
        private Device device;

        public void Construct(Device* device) => this.device = *device;

        private SimulatedDrive Drive(Status* status, bool mustBeEnabled)
        {
            fixed (Device* d = &device)
            {
                var drive = Native.Drive(d, status);
                if (drive != null && !drive.HintingSupported)
                {
                    status->SetFeature(FeatureCode.NotSupported);
                    return null;
                }
                if (drive != null && mustBeEnabled && !drive.HintingEnabled)
                {
                    status->SetFeature(FeatureCode.NotEnabled);
                    return null;
                }
                return drive;
            }
        }

        public void CanRun(Status* status)
        {
            lock (Machine.Sync) Drive(status, false);
        }

        public void SetEnabled(Status* status, bool enable)
        {
            lock (Machine.Sync)
            {
                var drive = Drive(status, false);
                if (drive != null)
                {
                    drive.HintingEnabled = enable;
                }
            }
        }

        /// <summary>0 enabled, 1 disabled.</summary>
        public int GetState(Status* status)
        {
            lock (Machine.Sync)
            {
                var drive = Drive(status, false);
                return drive == null ? 4 : drive.HintingEnabled ? 0 : 1;
            }
        }

        public HintingFileResult AddHint(Status* status, string path)
        {
            lock (Machine.Sync)
            {
                var drive = Drive(status, true);
                if (drive == null)
                {
                    return HintingFileResult.unknown_failure;
                }
                if (string.IsNullOrWhiteSpace(path))
                {
                    return HintingFileResult.bad_input;
                }
                string full;
                try
                {
                    full = Path.GetFullPath(path);
                }
                catch (Exception)
                {
                    return HintingFileResult.bad_input;
                }
                if (!File.Exists(full) && !Directory.Exists(full))
                {
                    return HintingFileResult.no_file;
                }
                if (drive.Hints.Any(h => full.Equals(h, StringComparison.OrdinalIgnoreCase) || full.StartsWith(h.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)))
                {
                    return HintingFileResult.overlapping;
                }
                if (drive.Hints.Count >= MaxHints)
                {
                    return HintingFileResult.end_of_range;
                }
                try
                {
                    if (File.Exists(full))
                    {
                        using (File.OpenRead(full)) { }
                    }
                }
                catch (Exception)
                {
                    return HintingFileResult.access_failure;
                }
                drive.Hints.Add(full);
                return HintingFileResult.success;
            }
        }

        public HintingFileResult RemoveHint(Status* status, string path)
        {
            lock (Machine.Sync)
            {
                var drive = Drive(status, true);
                if (drive == null)
                {
                    return HintingFileResult.unknown_failure;
                }
                if (string.IsNullOrWhiteSpace(path))
                {
                    return HintingFileResult.bad_input;
                }
                var full = Path.GetFullPath(path);
                return drive.Hints.RemoveAll(h => h.Equals(full, StringComparison.OrdinalIgnoreCase)) > 0
                    ? HintingFileResult.success
                    : HintingFileResult.no_file;
            }
        }

        public List<string> GetHints(Status* status, bool folders)
        {
            lock (Machine.Sync)
            {
                var drive = Drive(status, false);
                return drive == null
                    ? new List<string>()
                    : drive.Hints.Where(h => Directory.Exists(h) == folders).ToList();
            }
        }
    }
}

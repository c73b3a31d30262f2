// Stand-in for the native drive toolkit's read-side features (SMART, identify, self-test, health
// state, telemetry) over the simulated drives of Simulation.cs. Not the toolkit itself.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using tdk.core;
using tdk.simulation;

namespace tdk.simulation
{
    internal static unsafe class Native
    {
        internal static T* Alloc<T>(Device* device) where T : unmanaged
        {
            var block = (T*)NativeMemory.AllocZeroed((nuint)sizeof(T));
            *(Device*)block = *device;
            return block;
        }

        /// <summary>The drive behind a device handle, or null with DeviceNotFound set.</summary>
        internal static SimulatedDrive Drive(Device* device, Status* status)
        {
            var drive = device->Drive;
            if (drive == null || !drive.Connected)
            {
                status->SetFeature(FeatureCode.DeviceNotFound);
                return null;
            }
            status->Clear();
            return drive;
        }

        internal static bool IsNvme(SimulatedDrive drive) => string.Equals(drive.Bus, "NVMe", StringComparison.OrdinalIgnoreCase);

        internal static void Put16(byte* buffer, int offset, ulong value) { for (int i = 0; i < 2; i++) buffer[offset + i] = (byte)(value >> (8 * i)); }
        internal static void Put32(byte* buffer, int offset, ulong value) { for (int i = 0; i < 4; i++) buffer[offset + i] = (byte)(value >> (8 * i)); }
        internal static void Put64(byte* buffer, int offset, ulong value) { for (int i = 0; i < 8; i++) buffer[offset + i] = (byte)(value >> (8 * i)); }

        internal static void PutAscii(byte* buffer, int offset, int length, string text)
        {
            var bytes = Encoding.ASCII.GetBytes((text ?? "").PadRight(length));
            for (int i = 0; i < length; i++) buffer[offset + i] = bytes[i];
        }

        /// <summary>ATA strings: two characters a word, first character in the high byte.</summary>
        internal static void PutAtaString(byte* buffer, int word, int words, string text)
        {
            var bytes = Encoding.ASCII.GetBytes((text ?? "").PadRight(words * 2));
            for (int i = 0; i < words * 2; i += 2)
            {
                buffer[word * 2 + i] = bytes[i + 1];
                buffer[word * 2 + i + 1] = bytes[i];
            }
        }

        internal static ushort Kelvin(int celsius) => (ushort)(celsius + 273);

        internal static void Report(IntPtr progressFn, void* context, int percent)
        {
            if (progressFn != IntPtr.Zero)
            {
                ((delegate* unmanaged<void*, byte, void>)progressFn)(context, (byte)percent);
            }
        }

        internal static bool Canceled(IntPtr canceledFn, void* context)
        {
            return canceledFn != IntPtr.Zero && ((delegate* unmanaged<void*, byte>)canceledFn)(context) != 0;
        }

        /// <summary>Logical blocks in use: the partitions' used space plus space not trimmed yet.</summary>
        internal static ulong UsedBlocks(SimulatedDrive drive)
        {
            long used = drive.Partitions.Sum(p => p.SizeBytes - p.FreeBytes) + drive.UntrimmedBytes;
            return (ulong)(Math.Min(used, drive.CapacityBytes) / Math.Max(1, drive.SectorSize));
        }
    }
}

namespace tdk.features.smart
{
    /// <summary>SMART / Health Information log (NVMe log page 02h, 512 bytes).</summary>
    public unsafe struct SMART
    {
        public const uint LogSize = 512;
        private Device device;

        public static SMART* Create(Device* device) => Native.Alloc<SMART>(device);
        public static void Destroy(SMART* smart) => NativeMemory.Free(smart);

        public void Read(Status* status, byte* buffer, uint size)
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
                    if (size < LogSize)
                    {
                        status->SetFeature(FeatureCode.InvalidParameter);
                        return;
                    }
                    var s = drive.Smart;
                    new Span<byte>(buffer, (int)size).Clear();
                    buffer[0] = s.CriticalWarning;
                    Native.Put16(buffer, 1, Native.Kelvin(drive.TemperatureCelsius));
                    buffer[3] = s.AvailableSpare;
                    buffer[4] = s.AvailableSpareThreshold;
                    buffer[5] = s.PercentageUsed;
                    buffer[6] = s.EnduranceCriticalWarning;
                    Native.Put64(buffer, 32, s.DataUnitsRead);
                    Native.Put64(buffer, 48, s.DataUnitsWritten);
                    Native.Put64(buffer, 64, s.HostReadCommands);
                    Native.Put64(buffer, 80, s.HostWriteCommands);
                    Native.Put64(buffer, 96, s.ControllerBusyTime);
                    Native.Put64(buffer, 112, s.PowerCycles);
                    Native.Put64(buffer, 128, s.PowerOnHours);
                    Native.Put64(buffer, 144, s.UnsafeShutdowns);
                    Native.Put64(buffer, 160, s.MediaErrors);
                    Native.Put64(buffer, 176, s.ErrorLogEntries);
                    Native.Put32(buffer, 192, s.WarningTemperatureTimeMinutes);
                    Native.Put32(buffer, 196, s.CriticalTemperatureTimeMinutes);
                    for (int i = 0; i < Math.Min(8, s.TemperatureSensorsCelsius.Count); i++)
                    {
                        Native.Put16(buffer, 200 + 2 * i, Native.Kelvin(s.TemperatureSensorsCelsius[i]));
                    }
                    Native.Put32(buffer, 216, s.ThermalManagement1Transitions);
                    Native.Put32(buffer, 220, s.ThermalManagement2Transitions);
                    Native.Put32(buffer, 224, s.ThermalManagement1Seconds);
                    Native.Put32(buffer, 228, s.ThermalManagement2Seconds);
                }
            }
        }
    }
}

namespace tdk.features.identify
{
    /// <summary>Identify data: ATA IDENTIFY DEVICE (512 bytes) or NVMe Identify controller / namespace (4096 bytes).</summary>
    public unsafe struct Identify
    {
        public const int TargetController = 0;
        public const int TargetNamespace = 1;
        private Device device;

        public static Identify* Create(Device* device) => Native.Alloc<Identify>(device);
        public static void Destroy(Identify* identify) => NativeMemory.Free(identify);

        public bool IsNvme()
        {
            lock (Machine.Sync)
            {
                var drive = device.Drive;
                return drive != null && Native.IsNvme(drive);
            }
        }

        public uint GetDataSize() => IsNvme() ? 4096u : 512u;

        public void Read(Status* status, int target, byte* buffer, uint size)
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
                    bool nvme = Native.IsNvme(drive);
                    if (size < (nvme ? 4096u : 512u) || (!nvme && target != TargetController))
                    {
                        status->SetFeature(nvme ? FeatureCode.InvalidParameter : FeatureCode.NotSupported);
                        return;
                    }
                    new Span<byte>(buffer, (int)size).Clear();
                    if (!nvme)
                    {
                        ReadAta(drive, buffer);
                    }
                    else if (target == TargetController)
                    {
                        ReadController(drive, buffer);
                    }
                    else
                    {
                        ReadNamespace(drive, buffer);
                    }
                }
            }
        }

        private static void ReadAta(SimulatedDrive drive, byte* b)
        {
            ulong lbas = (ulong)(drive.CapacityBytes / drive.SectorSize);
            Native.PutAtaString(b, 10, 10, drive.Serial);
            Native.PutAtaString(b, 23, 4, drive.Firmware);
            Native.PutAtaString(b, 27, 20, drive.Model);
            Native.Put32(b, 60 * 2, Math.Min(lbas, 0x0FFFFFFFu));
            Native.Put16(b, 82 * 2, 0x0003);                       // SMART and security feature sets supported
            Native.Put64(b, 100 * 2, lbas);
            Native.Put16(b, 128 * 2, (ulong)(0x0001 | (drive.SecurityFrozen ? 0x0008 : 0)));
            Native.Put16(b, 169 * 2, drive.TrimSupported ? 1u : 0u);
            Native.Put16(b, 217 * 2, drive.IsHdd ? 7200u : 1u);
        }

        private static void ReadController(SimulatedDrive drive, byte* b)
        {
            var id = drive.Identify;
            Native.Put16(b, 0, id.VendorId);
            Native.Put16(b, 2, id.SubsystemVendorId);
            Native.PutAscii(b, 4, 20, drive.Serial);
            Native.PutAscii(b, 24, 40, drive.Model);
            Native.PutAscii(b, 64, 8, drive.Firmware);
            b[77] = 5;                                              // MDTS
            var version = Version.TryParse(id.NvmeVersion, out var v) ? v : new Version(1, 4);
            Native.Put32(b, 80, (ulong)((version.Major << 16) | (Math.Max(0, version.Minor) << 8)));
            Native.Put16(b, 256, 0x0017);                           // security, format, firmware, self-test
            b[260] = (byte)(id.FirmwareSlots << 1);
            b[261] = 0x03;
            Native.Put16(b, 266, Native.Kelvin(id.WarningTemperatureThresholdCelsius));
            Native.Put16(b, 268, Native.Kelvin(id.CriticalTemperatureThresholdCelsius));
            Native.Put32(b, 272, drive.HmbSupported ? drive.HmbSizeBytes / 4096 : 0);
            Native.Put64(b, 280, (ulong)drive.CapacityBytes);
            ulong allocated = (ulong)drive.Partitions.Sum(p => p.SizeBytes);
            Native.Put64(b, 296, (ulong)drive.CapacityBytes - Math.Min(allocated, (ulong)drive.CapacityBytes));
            Native.Put32(b, 516, 1);                                // one namespace
            Native.Put16(b, 520, drive.TrimSupported ? 0x0004u : 0u); // dataset management
            b[525] = 1;                                             // volatile write cache present
        }

        private static void ReadNamespace(SimulatedDrive drive, byte* b)
        {
            ulong blocks = (ulong)(drive.CapacityBytes / drive.SectorSize);
            Native.Put64(b, 0, blocks);
            Native.Put64(b, 8, blocks);
            Native.Put64(b, 16, Native.UsedBlocks(drive));
            b[24] = drive.TrimSupported ? (byte)1 : (byte)0;        // thin provisioning
            b[26] = 0;
            Native.Put64(b, 48, (ulong)drive.CapacityBytes);        // NVMCAP
            b[128 + 2] = (byte)Math.Log2(drive.SectorSize);        // LBAF0 data size
        }
    }
}

namespace tdk.features.drive_self_test
{
    /// <summary>Device self-test: start (1 short, 2 extended), abort (0Fh) and the self-test log (log page 06h, 564 bytes).</summary>
    public unsafe struct DriveSelfTest
    {
        public const byte Short = 1;
        public const byte Extended = 2;
        public const byte Abort = 0x0F;
        public const uint LogSize = 564;
        private Device device;

        public static DriveSelfTest* Create(Device* device) => Native.Alloc<DriveSelfTest>(device);
        public static void Destroy(DriveSelfTest* test) => NativeMemory.Free(test);

        public void Start(Status* status, byte type)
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
                    // Nothing runs between calls in this stub. A test ends only when Start or
                    // ReadLog calls Update after its time is up, or once its failing segment is
                    // reached. A real drive runs and finishes the test on its own.
                    Update(drive);
                    if (type == Abort)
                    {
                        if (drive.SelfTestStarted != null)
                        {
                            Finish(drive, 1, 0);                    // aborted by a Device Self-test command
                        }
                        return;
                    }
                    if (type != Short && type != Extended)
                    {
                        status->SetFeature(FeatureCode.InvalidParameter);
                        return;
                    }
                    if (drive.SelfTestStarted != null)
                    {
                        status->Set(StatusCategory.NvmeCommandSpecific, 0x1D);   // self-test in progress
                        return;
                    }
                    drive.SelfTestStarted = DateTime.UtcNow;
                    drive.SelfTestType = type;
                }
            }
        }

        public void ReadLog(Status* status, byte* buffer, uint size)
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
                    if (size < LogSize)
                    {
                        status->SetFeature(FeatureCode.InvalidParameter);
                        return;
                    }
                    Update(drive);
                    new Span<byte>(buffer, (int)size).Clear();
                    if (drive.SelfTestStarted != null)
                    {
                        buffer[0] = drive.SelfTestType;
                        buffer[1] = (byte)Percent(drive);
                    }
                    var log = drive.SelfTest.Log;
                    for (int i = 0; i < 20; i++)
                    {
                        byte* entry = buffer + 4 + 28 * i;
                        if (i >= log.Count)
                        {
                            entry[0] = 0x0F;                        // entry not used
                            continue;
                        }
                        var e = log[log.Count - 1 - i];             // newest first
                        entry[0] = (byte)((e.Type << 4) | e.Result);
                        entry[1] = e.Segment;
                        entry[2] = (byte)(e.FailingLba != null ? 0x03 : 0x00);
                        Native.Put64(entry, 4, e.PowerOnHours);
                        Native.Put32(entry, 12, 1);                 // namespace 1
                        if (e.FailingLba != null)
                        {
                            Native.Put64(entry, 16, (ulong)e.FailingLba.Value);
                        }
                    }
                }
            }
        }

        private static double Duration(SimulatedDrive drive) =>
            drive.SelfTestType == Extended ? drive.SelfTest.ExtendedSeconds : drive.SelfTest.ShortSeconds;

        private static int Percent(SimulatedDrive drive)
        {
            // Progress in this stub is the wall-clock time since Start divided by the simulated
            // test's set duration, capped at 100. A real drive reports how far its own test has
            // got. For example, 30 s into a 120 s test gives 100 * 30 / 120 = 25.
            double elapsed = (DateTime.UtcNow - drive.SelfTestStarted.Value).TotalSeconds;
            return (int)Math.Min(100, 100 * elapsed / Math.Max(0.001, Duration(drive)));
        }

        /// <summary>Ends a running test whose time is up; a failing segment ends it early.</summary>
        private static void Update(SimulatedDrive drive)
        {
            if (drive.SelfTestStarted == null)
            {
                return;
            }
            int percent = Percent(drive);
            int segments = drive.SelfTestType == Extended ? 7 : 5;
            var failing = drive.SelfTest.FailingSegment;
            if (failing != null && failing.Value <= segments && percent >= 100 * (failing.Value - 1) / segments)
            {
                Finish(drive, 7, failing.Value);                   // failed segment
            }
            else if (percent >= 100)
            {
                Finish(drive, 0, 0);
            }
        }

        private static void Finish(SimulatedDrive drive, byte result, byte segment)
        {
            drive.SelfTest.Log.Add(new SimulatedSelfTestEntry
            {
                Type = drive.SelfTestType,
                Result = result,
                Segment = segment,
                PowerOnHours = drive.Smart.PowerOnHours,
                FailingLba = result == 7 ? drive.SelfTest.FailingLba : null,
            });
            drive.SelfTestStarted = null;
        }
    }
}

namespace tdk.features.health_state
{
    /// <summary>Drive health and remaining life, worked out from the SMART log.</summary>
    public unsafe struct HealthState
    {
        private Device device;

        public static HealthState* Create(Device* device) => Native.Alloc<HealthState>(device);
        public static void Destroy(HealthState* health) => NativeMemory.Free(health);

        public void Run(Status* status, int* health, int* life)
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
                    var s = drive.Smart;
                    int value = 100;
                    if ((s.CriticalWarning & 0x01) != 0 || s.AvailableSpare < s.AvailableSpareThreshold) value -= 40;
                    if ((s.CriticalWarning & 0x04) != 0) value -= 40;
                    if ((s.CriticalWarning & 0x02) != 0) value -= 10;
                    value -= (int)Math.Min(20UL, s.MediaErrors);
                    if ((s.CriticalWarning & 0x28) != 0) value = 0;    // read only
                    *health = Math.Max(0, value);
                    *life = Math.Max(0, 100 - s.PercentageUsed);
                }
            }
        }
    }
}

namespace tdk.features.telemetry
{
    /// <summary>Telemetry log: host-initiated (07h) or controller-initiated (08h).</summary>
    public unsafe struct Telemetry
    {
        private Device device;
        private int generation;

        public static Telemetry* Create(Device* device) => Native.Alloc<Telemetry>(device);
        public static void Destroy(Telemetry* telemetry) => NativeMemory.Free(telemetry);

        public byte[] Collect(Status* status, bool hostInitiated)
        {
            fixed (Device* d = &device)
            {
                lock (Machine.Sync)
                {
                    var drive = Native.Drive(d, status);
                    if (drive == null)
                    {
                        return null;
                    }
                    if (!Native.IsNvme(drive))
                    {
                        status->SetFeature(FeatureCode.NotSupported);
                        return null;
                    }
                    // If the simulated drive holds no stored log, this stub makes a body from the
                    // model, serial, firmware and power-on hours joined by '|'. A real controller
                    // returns its own telemetry data.
                    var body = drive.TelemetryLog ?? Encoding.ASCII.GetBytes($"{drive.Model}|{drive.Serial}|{drive.Firmware}|{drive.Smart.PowerOnHours}");
                    var data = new byte[512 + body.Length];
                    data[0] = hostInitiated ? (byte)0x07 : (byte)0x08;
                    if (hostInitiated)
                    {
                        // This stub keeps the generation count in the handle, so each new
                        // Telemetry handle starts again from zero, and only host-initiated
                        // collections raise it. On a real NVMe drive the controller keeps this
                        // number.
                        generation++;
                    }
                    data[382] = (byte)generation;                   // data generation number
                    fixed (byte* p = data)
                    {
                        Native.Put16(p, 8, (ulong)((body.Length + 511) / 512));
                    }
                    body.CopyTo(data, 512);
                    return data;
                }
            }
        }
    }
}

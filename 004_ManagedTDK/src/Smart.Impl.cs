/*
 * Reads the NVMe SMART / Health Information log into a native buffer that this object owns, and
 * decodes its fields on demand. doWork fills the buffer through the native SMART object, and
 * runWorkerCompleted sets Pass from the returned status. Each property calls read or readBig at a
 * fixed byte offset, and both return 0 unless the last run passed. Unlike the other operations,
 * doWork takes no device semaphore and reports no progress. onFinalize frees both the native
 * object and the buffer.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>
    /// Reads the SMART / Health Information log. The values decode the raw log (NVMe log page 02h)
    /// read by the last run, and read 0 while the last run did not pass.
    /// </summary>
    public partial class Smart
    {
        public unsafe Smart(Device device, [MarshalAs(UnmanagedType.U1)] bool createBackgroundWorker)
        {
            this.device = device;
            if (this.device == null)
            {
                throw new NullReferenceException("Null device parameter.");
            }

            this.IsCanceled = false;
            this.IsComplete = false;
            this.IsRunning = false;

            this.smart = tdk.features.smart.SMART.Create(device.getDevice());
            // The buffer is sized to the toolkit's log size and zeroed, so it reads as 0 before
            // the first run.
            this.rawNvmeSize = tdk.features.smart.SMART.LogSize;
            this.rawNvmeData = (byte*)NativeMemory.AllocZeroed(this.rawNvmeSize);

            this.worker = null;
            if (createBackgroundWorker)
            {
                this.worker = new BackgroundWorker();
                this.worker.DoWork += new DoWorkEventHandler(this.doWork);
                this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.runWorkerCompleted);
            }
        }

        ~Smart()
        {
            Dispose(false);
        }

        private unsafe void doWork(object sender, DoWorkEventArgs e)
        {
            var status = new Status();
            // The read goes straight into the shared buffer, overwriting the previous log even if
            // this run fails.
            smart->Read(status.getStatus(), rawNvmeData, rawNvmeSize);
            this.Status = status;
        }

        private void runWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Pass = this.Status != null && this.Status.IsSuccess;
            // With no cancel path, every run that does not pass counts as Fail.
            this.Fail = !this.Pass;
            this.IsRunning = false;
            this.IsComplete = true;
            this.OnStopped();
        }

        private unsafe void onFinalize()
        {
            if (smart != null)
            {
                tdk.features.smart.SMART.Destroy(smart);
                smart = null;
            }
            if (rawNvmeData != null)
            {
                // The buffer is native memory, and onFinalize is the only place that frees it.
                NativeMemory.Free(rawNvmeData);
                rawNvmeData = null;
            }
        }

        /// <summary>Little-endian value of the given size at the given offset of the log.</summary>
        private unsafe ulong read(int offset, int size)
        {
            // The Pass check keeps a failed read from exposing partial or stale bytes.
            if (!this.Pass)
            {
                return 0;
            }
            ulong value = 0;
            // Bytes are taken from highest to lowest. For example, bytes 0x2C, 0x01 at offset 1
            // give 0x01 and then 0x012C = 300. size must be at most 8, and offset + size must lie
            // within rawNvmeSize.
            for (int i = size - 1; i >= 0; i--)
            {
                value = (value << 8) | rawNvmeData[offset + i];
            }
            return value;
        }

        private BigValue readBig(int offset)
        {
            // Bytes offset..offset+7 form the first argument, and bytes offset+8..offset+15 form
            // the second.
            return new BigValue(read(offset, 8), read(offset + 8, 8));
        }

        /// <summary>
        /// Offsets and sizes follow the health log layout. The last field ends at byte 231, which
        /// must lie inside the log size.
        /// </summary>
        public override ushort CompositTemperature => (ushort)read(1, 2);
        public override byte AvailableSpare => (byte)read(3, 1);
        public override byte AvailableSpareThreshold => (byte)read(4, 1);
        public override byte LifePercentageUsed => (byte)read(5, 1);
        /// <summary>
        /// Byte 6 is handed whole to CriticalWarningData, which holds its flags.
        /// </summary>
        public override CriticalWarningData EnduranceCriticalWarnings => new CriticalWarningData((byte)read(6, 1));
        public override BigValue DataUnitsRead => readBig(32);
        public override BigValue DataUnitsWritten => readBig(48);
        public override BigValue HostReadCommands => readBig(64);
        public override BigValue HostWriteCommands => readBig(80);
        public override BigValue ControllerBusyTime => readBig(96);
        public override BigValue PowerCycles => readBig(112);
        public override BigValue PowerOnHours => readBig(128);
        public override BigValue UnsafeShutdowns => readBig(144);
        public override BigValue IntegrityErrors => readBig(160);
        public override BigValue ErrorLogEntries => readBig(176);
        public override uint WarningCompositeTemperatureTime => (uint)read(192, 4);
        public override uint CriticalCompositeTemperatureTime => (uint)read(196, 4);
        public override ushort TemperatureSensor1 => (ushort)read(200, 2);
        public override ushort TemperatureSensor2 => (ushort)read(202, 2);
        public override ushort TemperatureSensor3 => (ushort)read(204, 2);
        public override ushort TemperatureSensor4 => (ushort)read(206, 2);
        public override ushort TemperatureSensor5 => (ushort)read(208, 2);
        public override ushort TemperatureSensor6 => (ushort)read(210, 2);
        public override ushort TemperatureSensor7 => (ushort)read(212, 2);
        public override ushort TemperatureSensor8 => (ushort)read(214, 2);
        public override uint ThermalManagementTemp1Transitions => (uint)read(216, 4);
        public override uint ThermalManagementTemp2Transitions => (uint)read(220, 4);
        public override uint ThermalManagementTemp1Time => (uint)read(224, 4);
        public override uint ThermalManagementTemp2Time => (uint)read(228, 4);
    }
}

/*
 * Collects the drive's telemetry log through a native object created for the device, either on a
 * background worker or without one. doWork collects with the current hostInitiated choice, stores
 * the log as hex text, optionally saves the raw bytes, and sets Status, Pass and Fail.
 * runWorkerCompleted then marks the run complete and raises Stopped; with a worker, an exception
 * thrown in doWork reaches it as e.Error and forces a fail.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>
    /// Reads the drive's telemetry log, host-initiated or controller-initiated. DataOutput holds
    /// the log as hexadecimal text; with SaveFile set, the log is also written to that file.
    /// </summary>
    public partial class Telemetry
    {
        /// <summary>
        /// Host-initiated unless HostInitiated is set to false before doWork runs; the value is
        /// read only when collecting.
        /// </summary>
        private bool hostInitiated = true;

        public unsafe Telemetry(Device device, [MarshalAs(UnmanagedType.U1)] bool createBackgroundWorker)
        {
            this.device = device;
            // A null device throws here, before any native object is created.
            if (this.device == null)
            {
                throw new NullReferenceException("Null device parameter.");
            }

            this.IsCanceled = false;
            this.IsComplete = false;
            this.IsRunning = false;

            this.telemetryLog = tdk.features.telemetry.Telemetry.Create(device.getDevice());

            this.worker = null;
            if (createBackgroundWorker)
            {
                this.worker = new BackgroundWorker();
                this.worker.DoWork += new DoWorkEventHandler(this.doWork);
                this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.runWorkerCompleted);
            }
        }

        ~Telemetry()
        {
            Dispose(false);
        }

        public override bool HostInitiated
        {
            set { this.hostInitiated = value; }
        }

        private unsafe void doWork(object sender, DoWorkEventArgs e)
        {
            var status = new Status();
            var data = telemetryLog->Collect(status.getStatus(), hostInitiated);
            if (status.IsSuccess)
            {
                // Convert.ToHexString gives two uppercase hex digits per byte, for example bytes
                // 0x0A and 0xFF become "0AFF".
                this.dataOutput = Convert.ToHexString(data);
                // The file is written only when a save path is set; File.WriteAllBytes replaces
                // any existing file.
                if (!string.IsNullOrEmpty(this.saveFile))
                {
                    File.WriteAllBytes(this.saveFile, data);
                }
            }
            this.Status = status;
            this.Pass = status.IsSuccess;
            this.Fail = !this.Pass;
        }

        private void runWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // e is null when this is called without a worker, so it is checked before reading
            // Error.
            if (e != null && e.Error != null)
            {
                // Writing the save file failed.
                this.Pass = false;
                this.Fail = true;
            }
            this.IsRunning = false;
            this.IsComplete = true;
            this.OnStopped();
        }

        private unsafe void onFinalize()
        {
            // Set to null after Destroy, so a second call skips it.
            if (telemetryLog != null)
            {
                tdk.features.telemetry.Telemetry.Destroy(telemetryLog);
                telemetryLog = null;
            }
        }
    }
}

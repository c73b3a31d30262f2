/*
 * Asks the toolkit at construction which firmware image it offers for the drive, and on execute
 * downloads that image, with progress reported through a native callback. execute runs doWork then
 * runWorkerCompleted, either on a BackgroundWorker or on the caller's thread. doWork takes the
 * device's semaphore and runWorkerCompleted releases it. A successful update refreshes the device
 * so Firmware shows the new version, and may ask for a restart.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>
    /// Updates the drive's firmware with the image the toolkit holds for it. FirmwareAvailable
    /// tells whether that image fits the drive (its model, within its firmware slot) and carries
    /// other firmware than the drive runs.
    /// </summary>
    public partial class FirmwareUpdate
    {
        public unsafe FirmwareUpdate(Device device, [MarshalAs(UnmanagedType.U1)] bool createBackgroundWorker)
        {
            this.device = device;
            if (this.device == null)
            {
                throw new NullReferenceException("Null device parameter.");
            }

            this.IsCanceled = false;
            this.IsComplete = false;
            this.IsRunning = false;

            this.firmwareUpdate = tdk.features.firmware_update.FirmwareUpdate.Create(device.getDevice());
            this.Firmware = device.Firmware;

            var status = new Status();
            // Only a successful query with a non-null name sets TargetFirmware and
            // FirmwareAvailable; otherwise neither is set here, and CanEnable and ShowFeature
            // follow whatever FirmwareAvailable already holds.
            string target = firmwareUpdate->GetAvailableFirmware(status.getStatus());
            if (status.IsSuccess && target != null)
            {
                this.TargetFirmware = target;
                this.FirmwareAvailable = this.TargetFirmwareShort != this.Firmware;
            }
            this.CanEnable = this.FirmwareAvailable;
            this.ShowFeature = this.FirmwareAvailable;

            this.worker = null;
            if (createBackgroundWorker)
            {
                this.worker = new BackgroundWorker();
                this.worker.DoWork += new DoWorkEventHandler(this.doWork);
                this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.runWorkerCompleted);
            }
        }

        ~FirmwareUpdate()
        {
            Dispose(false);
        }

        public override void execute()
        {
            this.Fail = false;
            this.Pass = false;
            this.Progress = 0;

            if (this.worker != null)
            {
                if (!this.worker.IsBusy)
                {
                    this.IsCanceled = false;
                    this.IsComplete = false;
                    this.IsRunning = true;

                    this.OnStarted();

                    worker.RunWorkerAsync();
                }
            }
            else
            {
                // Both steps run on the caller's thread, so execute blocks through the whole
                // download.
                this.doWork(null, null);
                this.runWorkerCompleted(null, null);
            }
        }

        /// <summary>A firmware download is not stopped halfway.</summary>
        public override void cancel()
        {
        }

        private unsafe void doWork(object sender, DoWorkEventArgs e)
        {
            // Released by runWorkerCompleted.
            device.getSemaphore().Wait();

            var status = new Status();
            // Kept in a field so the delegate stays reachable, and is not collected, while native
            // code calls the pointer made from it.
            this.progressDelegate = new ProgressDelegate(progressCallback);
            // Native handle that routes progress callbacks back to this object; a new one is made
            // for each run.
            var target = FirmwareUpdateCallbackTarget.Create(this);
            try
            {
                firmwareUpdate->Update(status.getStatus(), Marshal.GetFunctionPointerForDelegate(this.progressDelegate), target);
            }
            finally
            {
                // Destroyed in finally, so it is freed even if Update throws.
                FirmwareUpdateCallbackTarget.Destroy(target);
            }
            this.Status = status;
        }

        private unsafe void runWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Fail is the exact opposite of Pass, since the update cannot be canceled.
            this.Pass = this.Status != null && this.Status.IsSuccess;
            this.Fail = !this.Pass;
            if (this.Pass)
            {
                // The drive now reports the new firmware.
                device.refresh();
                this.Firmware = device.Firmware;
                this.FirmwareAvailable = false;
                // Asked only after a successful update; a failed one keeps the previous value.
                this.ForceRestartRequired = firmwareUpdate->RequiresReboot();
            }
            this.IsRunning = false;
            this.IsComplete = true;
            // Released before any restart prompt, so the prompt does not hold the drive.
            device.getSemaphore().Release();
            if (this.Pass && this.ForceRestartRequired)
            {
                this.ShowRestartPrompt();
            }
            this.OnStopped();
        }

        private unsafe void onFinalize()
        {
            if (firmwareUpdate != null)
            {
                tdk.features.firmware_update.FirmwareUpdate.Destroy(firmwareUpdate);
                // Set to null afterwards, so a second call does nothing.
                firmwareUpdate = null;
            }
        }
    }
}

/*
 * Flushes the drive's volatile write cache through a native force-flush object created for one
 * device. execute runs doWork and then runWorkerCompleted, either on a BackgroundWorker or inline.
 * doWork waits on the device semaphore and runs the flush, and runWorkerCompleted sets Pass and
 * Fail and releases the semaphore. onFinalize frees the native object.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>Clears the drive's write cache: the toolkit flushes its volatile cache.</summary>
    public partial class PerformanceBooster
    {
        public unsafe PerformanceBooster(Device device, [MarshalAs(UnmanagedType.U1)] bool createBackgroundWorker)
        {
            this.device = device;
            if (this.device == null)
            {
                throw new NullReferenceException("Null device parameter.");
            }

            this.IsCanceled = false;
            this.IsComplete = false;
            this.IsRunning = false;
            // CanEnable is derived only from the drive not being an HDD.
            this.CanEnable = !device.IsHdd;

            this.forceFlush = tdk.features.force_flush.ForceFlush.Create(device.getDevice());

            this.worker = null;
            if (createBackgroundWorker)
            {
                this.worker = new BackgroundWorker();
                this.worker.DoWork += new DoWorkEventHandler(this.doWork);
                this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.runWorkerCompleted);
            }
        }

        ~PerformanceBooster()
        {
            Dispose(false);
        }

        /// <summary>
        /// Progress is not reset here; doWork sets it to 100 once the flush returns. The
        /// synchronous path does not clear IsCanceled.
        /// </summary>
        public override void execute()
        {
            this.Fail = false;
            this.Pass = false;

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
                this.doWork(null, null);
                this.runWorkerCompleted(null, null);
            }
        }

        /// <summary>A flush is not stopped halfway.</summary>
        public override void cancel()
        {
        }

        private unsafe void doWork(object sender, DoWorkEventArgs e)
        {
            // Released by runWorkerCompleted.
            device.getSemaphore().Wait();

            var status = new Status();
            // Run takes no progress or cancel callbacks, so Progress jumps from its old value
            // straight to 100.
            forceFlush->Run(status.getStatus());
            this.Progress = 100;
            this.Status = status;
        }

        private void runWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Pass = this.Status != null && this.Status.IsSuccess;
            // cancel does nothing, so every run that does not pass counts as Fail.
            this.Fail = !this.Pass;
            this.IsRunning = false;
            this.IsComplete = true;
            device.getSemaphore().Release();
            this.OnStopped();
        }

        private unsafe void onFinalize()
        {
            // Setting the pointer to null makes a second call do nothing.
            if (forceFlush != null)
            {
                tdk.features.force_flush.ForceFlush.Destroy(forceFlush);
                forceFlush = null;
            }
        }
    }
}

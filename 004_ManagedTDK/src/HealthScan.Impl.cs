/*
 * Asks the toolkit for the drive's health and remaining life once per execute, holding the
 * device's semaphore while it does. execute clears Dropped on either path, then runs doWork and
 * runWorkerCompleted, either on a BackgroundWorker or on the caller's thread.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>Reads the drive's health and remaining life (in percent) from the toolkit.</summary>
    public partial class HealthScan
    {
        public unsafe HealthScan(Device device, [MarshalAs(UnmanagedType.U1)] bool createBackgroundWorker)
        {
            this.device = device;
            if (this.device == null)
            {
                throw new NullReferenceException("Null device parameter.");
            }

            this.IsCanceled = false;
            this.IsComplete = false;
            this.IsRunning = false;

            // Native feature object; onFinalize destroys it.
            this.healthStateFeature = tdk.features.health_state.HealthState.Create(device.getDevice());

            this.worker = null;
            if (createBackgroundWorker)
            {
                this.worker = new BackgroundWorker();
                this.worker.DoWork += new DoWorkEventHandler(this.doWork);
                this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.runWorkerCompleted);
            }
        }

        ~HealthScan()
        {
            Dispose(false);
        }

        public override void execute()
        {
            if (this.worker != null)
            {
                if (!this.worker.IsBusy)
                {
                    this.IsCanceled = false;
                    this.IsComplete = false;
                    this.IsRunning = true;
                    this.Dropped = false;

                    this.OnStarted();

                    worker.RunWorkerAsync();
                }
            }
            else
            {
                this.Dropped = false;
                // Both steps run on the caller's thread, so execute returns only once the scan has
                // finished.
                this.doWork(null, null);
                this.runWorkerCompleted(null, null);
            }
        }

        private unsafe void doWork(object sender, DoWorkEventArgs e)
        {
            // Released by runWorkerCompleted.
            device.getSemaphore().Wait();

            var status = new Status();
            // Seeded with NotApplicable, so a value the toolkit does not write keeps that marker.
            int health = NotApplicable;
            int life = NotApplicable;
            healthStateFeature->Run(status.getStatus(), &health, &life);
            // On failure, Health and Life keep their earlier values.
            if (status.IsSuccess)
            {
                this.Health = health;
                this.Life = life;
            }
            // Set to 100 whether or not the read worked; Status tells the two apart.
            this.Progress = 100;
            this.Status = status;
        }

        private unsafe void onFinalize()
        {
            if (healthStateFeature != null)
            {
                tdk.features.health_state.HealthState.Destroy(healthStateFeature);
                // Set to null afterwards, so a repeat call does nothing.
                healthStateFeature = null;
            }
        }
    }
}

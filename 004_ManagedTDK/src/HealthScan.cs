/*
 * Runs a native health-state check on a device, through a BackgroundWorker when one is set, and
 * turns the final Status into Pass, Fail and Dropped flags. Every completion returns a count to
 * the device's semaphore and raises the stopped event. cancel only sets IsCanceled.
 */
using System;
using System.ComponentModel;
using ManagedTDK.Interfaces;
using System.Runtime.ExceptionServices;

namespace ManagedTDK
{
    public partial class HealthScan : HealthScanBase, IDisposable
    {
        private bool isDisposed = false;
        private unsafe tdk.features.health_state.HealthState* healthStateFeature;
        private BackgroundWorker worker;

        private ManagedTDK.Device device;

        private void onDispose()
        {
            if (!isDisposed)
            {
                if (worker != null)
                {
                    ((System.IDisposable)worker).Dispose();
                }

                onFinalize();

                isDisposed = true;
            }
        }

        public override void cancel()
        {
            this.IsCanceled = true;
        }

        private void runWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Starts pessimistic: Fail stays true unless a non-null Status reports success, so a
            // missing Status counts as a failure and leaves Dropped untouched.
            this.IsComplete = true;
            this.IsRunning = false;
            this.Pass = false;
            this.Fail = true;

            if (this.Status != null)
            {
                if (this.Status.IsSuccess == true)
                {
                    this.Pass = true;
                    this.Fail = false;
                }
                else
                {
                    // We need to detect if the device is still connected OR if it was dropped from the system
                    if (!this.device.isConnected())
                    {
                        this.Dropped = true;
                    }
                }
            }
            // Releases one count of the device's semaphore on every completion, success or not,
            // before listeners are told the scan stopped.
            device.getSemaphore().Release();
            this.OnStopped();
        }
        #region IDisposable Support
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {

            if (disposing)
            {
                onDispose();
            }
            else
            {
                onFinalize();
            }
        }
        /// <summary>
        /// Release resources associated with this object
        /// </summary>
        public sealed override void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }
}

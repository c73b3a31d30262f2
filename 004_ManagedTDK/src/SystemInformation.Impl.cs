/*
 * Starts the system information read either on the background worker, when one exists, or at once
 * on the calling thread.
 */
using System;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    public partial class SystemInformation
    {
        /// <summary>Reads the system values, in the background when a worker was created.</summary>
        public override void execute()
        {
            if (this.worker != null)
            {
                // A call made while the worker is still busy is dropped, with no flags changed and
                // no Started event raised.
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
                // Without a worker both steps run in order on the caller's thread, so execute
                // returns only after the read has completed.
                this.doWork(null, null);
                this.runWorkerCompleted(null, null);
            }
        }
    }
}

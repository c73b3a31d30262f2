/*
 * Erases the drive through a native format-delete object created for one device, choosing the
 * erase type from userDataErase. execute runs doWork and then runWorkerCompleted, on a
 * BackgroundWorker or inline. doWork waits on the device semaphore and runs the erase with managed
 * progress and cancel callbacks. runWorkerCompleted sets Pass and Fail and releases the semaphore.
 * cancel only sets a flag, which the toolkit reads through the cancel callback.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>
    /// Erases all data of the drive through the toolkit's format feature: a user data erase, or a
    /// cryptographic erase when userDataErase is false. The toolkit refuses the OS drive.
    /// </summary>
    public partial class SecureErase
    {
        /// <summary>
        /// The value is fixed at construction and passed to every Run.
        /// </summary>
        private bool userDataErase;

        public unsafe SecureErase(Device device, [MarshalAs(UnmanagedType.U1)] bool createBackgroundWorker, [MarshalAs(UnmanagedType.U1)] bool userDataErase)
        {
            this.device = device;
            if (this.device == null)
            {
                throw new NullReferenceException("Null device parameter.");
            }

            this.userDataErase = userDataErase;
            this.IsCanceled = false;
            this.IsComplete = false;
            this.IsRunning = false;
            // CanEnable is false while the drive's security state is frozen.
            this.CanEnable = !device.SecurityFrozen;

            this.deleteFeature = tdk.features.format.Delete.Create(device.getDevice());

            this.worker = null;
            if (createBackgroundWorker)
            {
                this.worker = new BackgroundWorker();
                this.worker.DoWork += new DoWorkEventHandler(this.doWork);
                this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.runWorkerCompleted);
            }
        }

        ~SecureErase()
        {
            Dispose(false);
        }

        /// <summary>
        /// Pass, Fail and Progress are reset even when the worker is busy and nothing starts.
        /// </summary>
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
                // On this path OnStarted is not raised. IsCanceled is cleared so that a cancel
                // from an earlier run does not stop this one at once.
                this.IsCanceled = false;
                this.doWork(null, null);
                this.runWorkerCompleted(null, null);
            }
        }

        /// <summary>Only raises the flag that isCanceled reports back to the toolkit.</summary>
        public override void cancel()
        {
            // The toolkit sees the flag only when it next invokes the cancel callback during Run.
            this.IsCanceled = true;
        }

        private unsafe void doWork(object sender, DoWorkEventArgs e)
        {
            // Released by runWorkerCompleted.
            device.getSemaphore().Wait();

            var status = new Status();
            // The fields keep the delegates reachable while the toolkit holds their function
            // pointers during Run.
            this.progressDelegate = new ProgressDelegate(progressCallback);
            this.canceledDelegate = new IsCanceledDelegate(isCanceled);
            var target = SecureEraseCallbackTarget.Create(this);
            try
            {
                // The target is destroyed in finally even if Run throws, so it does not outlive
                // the call.
                deleteFeature->Run(status.getStatus(), userDataErase,
                    Marshal.GetFunctionPointerForDelegate(this.progressDelegate),
                    Marshal.GetFunctionPointerForDelegate(this.canceledDelegate),
                    target);
            }
            finally
            {
                SecureEraseCallbackTarget.Destroy(target);
            }
            this.Status = status;
        }

        private void runWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Pass = this.Status != null && this.Status.IsSuccess;
            // A canceled run that did not succeed is neither Pass nor Fail.
            this.Fail = !this.Pass && !this.IsCanceled;
            this.IsRunning = false;
            this.IsComplete = true;
            device.getSemaphore().Release();
            this.OnStopped();
        }

        private unsafe void onFinalize()
        {
            if (deleteFeature != null)
            {
                // Setting the pointer to null makes a second call do nothing.
                tdk.features.format.Delete.Destroy(deleteFeature);
                deleteFeature = null;
            }
        }
    }
}

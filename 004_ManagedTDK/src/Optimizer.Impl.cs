/*
 * Trims the drive's free space through a native trim object created for one device, and passes the
 * trim schedule straight through to that object. execute runs doWork and then runWorkerCompleted,
 * either on a BackgroundWorker or inline on the caller's thread. doWork takes the device semaphore
 * and hands the toolkit managed progress and cancel callbacks. runWorkerCompleted derives Pass and
 * Fail, refreshes LastRun and releases the semaphore. onFinalize frees the native object.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>
    /// Trims the free space of the drive's partitions, and reads and sets the trim schedule the
    /// toolkit keeps for the machine.
    /// </summary>
    public partial class Optimizer
    {
        public unsafe Optimizer(Device device, [MarshalAs(UnmanagedType.U1)] bool createBackgroundWorker)
        {
            this.device = device;
            // The null check comes before device.TrimSupported and getDevice(), so a null device
            // fails here with this message rather than deeper in the constructor.
            if (this.device == null)
            {
                throw new NullReferenceException("Null device parameter.");
            }

            this.IsCanceled = false;
            this.IsComplete = false;
            this.IsRunning = false;
            this.CanEnable = device.TrimSupported;

            this.trim = tdk.features.trim.Trim.Create(device.getDevice());

            DateTime lastRun;
            // While trim has never run, GetTaskLastTimeRun reports failure and LastRun keeps its
            // default value.
            if (GetTaskLastTimeRun(out lastRun).IsSuccess)
            {
                this.LastRun = lastRun;
            }

            this.worker = null;
            // Without a worker, execute does the whole trim synchronously and blocks the caller
            // until it ends.
            if (createBackgroundWorker)
            {
                this.worker = new BackgroundWorker();
                this.worker.DoWork += new DoWorkEventHandler(this.doWork);
                this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.runWorkerCompleted);
            }
        }

        ~Optimizer()
        {
            Dispose(false);
        }

        /// <summary>
        /// Pass, Fail and Progress are reset on every call. A call made while the worker is busy
        /// starts nothing.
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
                // On this path OnStarted is not raised and IsRunning is not set. doWork must run
                // before runWorkerCompleted, because runWorkerCompleted releases the semaphore
                // that doWork took.
                this.IsCanceled = false;
                this.doWork(null, null);
                this.runWorkerCompleted(null, null);
            }
        }

        public override unsafe StatusBase GetScheduledFrequency(out ScheduleFrequency frequency)
        {
            // The native value is cast to ScheduleFrequency without a range check. The returned
            // Status is never handed to the toolkit, so it carries no result of the read.
            frequency = (ScheduleFrequency)trim->GetSchedule();
            return new Status();
        }

        public override unsafe StatusBase SetScheduledFrequency(ScheduleFrequency frequency)
        {
            var status = new Status();
            // The toolkit fills the status, so a refused schedule shows up in the returned object.
            trim->SetSchedule(status.getStatus(), (int)frequency);
            return status;
        }

        /// <summary>A status of the toolkit's "not enabled" code while trim has never run.</summary>
        public override unsafe StatusBase GetTaskLastTimeRun(out DateTime dateTime)
        {
            int result;
            // Any false return from GetLastRun maps to the not-enabled status, and dateTime then
            // holds whatever GetLastRun wrote.
            if (trim->GetLastRun(out dateTime, out result))
            {
                return new Status();
            }
            return new Status(tdk.core.StatusCategory.Feature, tdk.core.FeatureCode.NotEnabled, "");
        }

        public override unsafe StatusBase GetTaskLastResult(out int result)
        {
            DateTime dateTime;
            // This is the same native query as GetTaskLastTimeRun; only the time is discarded.
            if (trim->GetLastRun(out dateTime, out result))
            {
                return new Status();
            }
            return new Status(tdk.core.StatusCategory.Feature, tdk.core.FeatureCode.NotEnabled, "");
        }

        private unsafe void doWork(object sender, DoWorkEventArgs e)
        {
            // Released by runWorkerCompleted.
            device.getSemaphore().Wait();

            var status = new Status();
            // The delegates are kept in fields so they stay reachable while the toolkit holds
            // function pointers to them during Run. A delegate held only by a local could be
            // collected in the middle of the run.
            this.progressDelegate = new ProgressDelegate(progressCallback);
            this.canceledDelegate = new IsCanceledDelegate(isCanceled);
            // The target links native callbacks back to this instance. It is destroyed in finally,
            // even when Run throws.
            var target = OptimizerCallbackTarget.Create(this);
            try
            {
                trim->Run(status.getStatus(),
                    Marshal.GetFunctionPointerForDelegate(this.progressDelegate),
                    Marshal.GetFunctionPointerForDelegate(this.canceledDelegate),
                    target);
            }
            finally
            {
                OptimizerCallbackTarget.Destroy(target);
            }
            // Status is published only after Run returns, and runWorkerCompleted reads it from
            // here.
            this.Status = status;
        }

        private void runWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A run that failed after a cancel is neither Pass nor Fail. For example, a failed
            // Status with IsCanceled true gives Pass false and Fail false.
            this.Pass = this.Status != null && this.Status.IsSuccess;
            this.Fail = !this.Pass && !this.IsCanceled;
            DateTime lastRun;
            if (GetTaskLastTimeRun(out lastRun).IsSuccess)
            {
                this.LastRun = lastRun;
            }
            this.IsRunning = false;
            this.IsComplete = true;
            // The semaphore is released before OnStopped, so a Stopped handler can start another
            // operation on the device without blocking.
            device.getSemaphore().Release();
            this.OnStopped();
        }

        private unsafe void onFinalize()
        {
            // Setting the pointer to null makes a second call do nothing.
            if (trim != null)
            {
                tdk.features.trim.Trim.Destroy(trim);
                trim = null;
            }
        }
    }
}

/*
 * Collects system tuning items through four native configuration objects (defragmentation, RST
 * cache, ReadyBoost and SuperFetch) and a list of devices. execute starts the BackgroundWorker
 * with a fresh SystemTunerItems list, and scan makes the same call. Completion only updates the
 * running flags and raises the stopped event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ManagedTDK.Interfaces;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace ManagedTDK
{
    public partial class SystemTuner : SystemTunerBase, IDisposable
    {
        private bool isDisposed = false;
        private bool isPortable;
        private BackgroundWorker worker;

        private unsafe tdk.features.system_tuner.ConfigDefrag* configDefrag;
        private unsafe tdk.features.system_tuner.ConfigRSTCache* configRSTCache;
        private unsafe tdk.features.system_tuner.ConfigReadyBoost* configReadyBoost;
        private unsafe tdk.features.system_tuner.ConfigSuperFetch* configSuperfetch;

        private List<IDevice> devices;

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

        #region Abstract Members

        public override void scan()
        {
            // scan and execute are interchangeable; both pass through the busy check.
            this.execute();
        }

        public override void execute()
        {
            // worker must be non-null here, because this method has no synchronous fallback.
            if (!worker.IsBusy)
            {
                this.IsCanceled = false;
                this.IsComplete = false;
                this.IsRunning = true;

                this.OnStarted();

                // The list is replaced before the worker starts, so items from an earlier run
                // never mix with new ones. A call made while busy leaves the current list alone.
                this.SystemTunerItems = new List<SystemTunerItem>();
                worker.RunWorkerAsync();
            }
        }

        public override void cancel()
        {
            //Nothing to cancel...
        }

        #endregion

        #region Private Methods

        private void runWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Completion sets no Pass or Fail, only the running state.
            this.IsComplete = true;
            this.IsRunning = false;

            this.OnStopped();
        }

        #endregion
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
        public sealed override void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }
}

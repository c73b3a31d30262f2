/*
 * Reads SMART health data from a device through a native SMART object and keeps the raw NVMe log
 * as a native byte pointer with its size. execute runs the read on a BackgroundWorker, or
 * synchronously with doWork then runWorkerCompleted when there is none. CriticalWarnings decodes
 * the first raw byte only after a passing run.
 */
using System;
using System.ComponentModel;
using ManagedTDK.Interfaces;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace ManagedTDK
{
    public partial class Smart : SmartBase, IDisposable
    {
        private bool isDisposed = false;
        private unsafe tdk.features.smart.SMART* smart;
        private BackgroundWorker worker;

        private ManagedTDK.Device device;
        /// <summary>
        /// Native buffer that the garbage collector does not track. This class reads it only when
        /// Pass is true.
        /// </summary>
        private unsafe byte* rawNvmeData;
        private uint rawNvmeSize;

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
        #endregion

        public override void cancel()
        {
            //Does nothing
        }

        public override void execute()
        {
            // Results of the previous run are cleared first, even when the worker is busy and
            // nothing new starts.
            this.Fail = false;
            this.Pass = false;

            if (this.worker != null)
            {
                if (!this.worker.IsBusy)
                {
                    this.IsComplete = false;
                    this.IsRunning = true;
                    this.IsCanceled = false;

                    this.OnStarted();

                    worker.RunWorkerAsync();
                }
            }
            else
            {
                // Both handlers receive null arguments here and run on the calling thread.
                this.doWork(null, null);
                this.runWorkerCompleted(null, null);
            }
        }

        public override unsafe CriticalWarningData CriticalWarnings
        {
            get
            {
                byte raw;
                // Pass gates the dereference, so rawNvmeData must point at readable memory
                // whenever Pass is true. Otherwise the warnings read as 0.
                if (this.Pass)
                {
                    raw = *this.rawNvmeData;
                }
                else
                {
                    raw = 0;
                }
                // Only the first byte of the log feeds CriticalWarningData; rawNvmeSize is not
                // checked here.
                return new CriticalWarningData(raw);
            }
        }
    }
}

/*
 * Pulls a telemetry log from a device through a native telemetry object. The text result is
 * exposed through DataOutput, and a settable SaveFile string is kept alongside it. execute runs
 * doWork on the BackgroundWorker when one exists, or directly on the calling thread otherwise.
 */
using System;
using System.ComponentModel;
using ManagedTDK.Interfaces;
using System.Runtime.ExceptionServices;

namespace ManagedTDK
{
    public partial class Telemetry : TelemetryBase, IDisposable
    {
        private bool isDisposed = false;
        private unsafe tdk.features.telemetry.Telemetry* telemetryLog;
        private BackgroundWorker worker;
        private ManagedTDK.Device device;
        /// <summary>
        /// Readable only through DataOutput; nothing outside the class can assign it.
        /// </summary>
        private string dataOutput;
        private string saveFile;

        public virtual string DataOutput { get { return this.dataOutput; } }

        /// <summary>
        /// Plain pass-through; the value is not checked here.
        /// </summary>
        public virtual string SaveFile { get { return this.saveFile; } set { this.saveFile = value; } }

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
        public override void cancel()
        {
            //Does nothing
        }

        public override void execute()
        {
            if (this.worker != null)
            {
                // While the worker is busy, execute does nothing, so runs on one instance cannot
                // overlap.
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
                // Runs synchronously with null arguments; only doWork is called on this path.
                this.doWork(null, null);
            }
        }
    }
}

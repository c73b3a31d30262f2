/*
 * Reads identify data for a disk, controller or NVMe namespace through a native identify object
 * and exposes the raw bytes. execute either starts the BackgroundWorker or, when there is none,
 * runs doWork and then runWorkerCompleted in sequence on the calling thread. getData returns the
 * identifyData field.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ManagedTDK.Interfaces;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace ManagedTDK
{
    public partial class Identify : IdentifyBase, IDisposable
    {
        private bool isDisposed = false;
        private unsafe tdk.features.identify.Identify* identify;
        private BackgroundWorker worker;

        private ManagedTDK.Device device;
        List<DeviceInformationItem> namespaceIdItems;
        public enum IdentifyTarget
        {
            DiskOrController = 0,
            NvmeNamespace = 1
        };

        /// <summary>
        /// Defaults to the disk or controller, so a namespace target has to be chosen explicitly.
        /// </summary>
        private IdentifyTarget identifyTarget = IdentifyTarget.DiskOrController;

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
        }

        public override void execute()
        {
            // Pass and Fail are cleared even when the worker is busy and the call then does
            // nothing more.
            this.Fail = false;
            this.Pass = false;

            if (this.worker != null)
            {
                // A second execute while the worker is running is ignored, not queued.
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
                // Both handlers get null arguments on this path, so they must not rely on sender
                // or the event args.
                this.doWork(null, null);
                this.runWorkerCompleted(null, null);
            }
        }

        byte[] identifyData;
        public byte[] getData()
        {
            // Returns the field's own array, not a copy, so a caller that changes it changes what
            // later callers see.
            return identifyData;
        }
    }
}

/*
 * Wraps a native force-flush feature for one device, optionally run through a BackgroundWorker.
 * Dispose(true) runs once: it disposes the worker and calls onFinalize. The finalizer path calls
 * onFinalize without the guard.
 */
using System;
using System.ComponentModel;
using ManagedTDK.Interfaces;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace ManagedTDK
{
    public partial class PerformanceBooster : PerformanceBoosterBase, IDisposable
    {
        private bool isDisposed = false;
        private unsafe tdk.features.force_flush.ForceFlush* forceFlush;
        private BackgroundWorker worker;

        private ManagedTDK.Device device;

        private void onDispose()
        {
            if (!isDisposed)
            {
                // The worker field may be null, so it is disposed only when it is set.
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

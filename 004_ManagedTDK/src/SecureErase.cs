/*
 * Runs a native format or delete operation on a device. Native code calls back into static methods
 * to report progress and to ask whether to stop. Each callback receives a context pointer to a
 * SecureEraseCallbackTarget, whose target object has its IsCanceled read or its Progress set.
 */
using System;
using System.ComponentModel;
using ManagedTDK.Interfaces;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace ManagedTDK
{
    public partial class SecureErase : SecureEraseBase, IDisposable
    {
        private bool isDisposed = false;
        private unsafe tdk.features.format.Delete* deleteFeature;
        private BackgroundWorker worker;

        private ManagedTDK.Device device;

        /// <summary>
        /// Exposes the concrete device through the IDevice interface. There is no setter, so
        /// callers cannot replace the device.
        /// </summary>
        public override IDevice Device
        {
            get { return this.device; }
        }

        #region --- Unmanaged IsCanceled Callback ---

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private unsafe static bool isCanceled(void* callingClass)
        {
            // Answers with IsCanceled as it stands at the moment native code asks.
            return ((SecureEraseCallbackTarget*)callingClass)->GetTarget().IsCanceled;
        }

        #endregion

        #region --- Unmanaged Progress Callback ---

        /// <summary>
        /// A field keeps a delegate reachable as long as this instance lives. A delegate handed to
        /// native code as a function pointer must stay alive while it can still be called.
        /// </summary>
        private ProgressDelegate progressDelegate = null;
        private IsCanceledDelegate canceledDelegate = null;

        /// <summary>
        /// The byte widens to int unchanged, so a native value from 0 to 255 becomes the same
        /// Progress number; for example, 42 stays 42.
        /// </summary>
        private unsafe static void progressCallback(void* callingClass, byte progress)
        {
            ((SecureEraseCallbackTarget*)callingClass)->GetTarget().Progress = (int)progress;
        }

        #endregion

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
    }
}

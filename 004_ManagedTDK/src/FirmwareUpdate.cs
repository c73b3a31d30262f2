using System;
using System.ComponentModel;
using ManagedTDK.Interfaces;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace ManagedTDK
{
    public partial class FirmwareUpdate : FirmwareUpdateBase, IDisposable
    {
        private bool isDisposed = false;
        private unsafe tdk.features.firmware_update.FirmwareUpdate* firmwareUpdate;
        private BackgroundWorker worker;

        private ManagedTDK.Device device;
        /// <summary>
        /// Held in a field so the delegate stays reachable for as long as this object is. A
        /// callback handed to native code must not be collected while that code can still call it.
        /// </summary>
        private ProgressDelegate progressDelegate = null;

        /// <summary>
        /// The method is called from unmanaged code
        /// Unsafe code is used to convert the context void* pointer to the instanced FirmwareUpdate
        /// after which its Progress member is set
        /// </summary>
        /// <param name="callingClass">void* pointer to the callback target of the ManagedTDK.FirmwareUpdate</param>
        /// <param name="progress">byte which contains the current progress in percent, from the unmanaged firmware update class</param>
        private unsafe static void progressCallback(void* callingClass, byte progress)
        {
            ((FirmwareUpdateCallbackTarget*)callingClass)->GetTarget().Progress = (int)progress;
        }

        #region IDisposable Support
        /// <summary>
        /// When disposing, the worker is released as well. Otherwise only the native firmware
        /// update state is released.
        /// </summary>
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
                // The worker is disposed before the native state is released in onFinalize.
                if (worker != null)
                {
                    ((System.IDisposable)worker).Dispose();
                }

                onFinalize();

                // This is set only after the cleanup has finished, so a throw in onFinalize leaves
                // a retry possible.
                isDisposed = true;
            }
        }
        #endregion
    }
}

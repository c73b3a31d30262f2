/*
 * Wraps a native status object made in the constructor and exposes its category and code. Success
 * means both are zero. Disposal uses the same run-once guarded path as the feature classes.
 */
using System;
using System.Security.Permissions;
using System.Runtime.ExceptionServices;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    public partial class Status : ManagedTDK.Interfaces.StatusBase, IDisposable
    {
        private bool isDisposed = false;
        private unsafe tdk.core.Status* status;

        public unsafe Status()
        {
            isDisposed = false;
            // Each construction through this constructor makes a new native status object.
            status = tdk.core.Status.Create();
        }
        private void onDispose()
        {
            if (!isDisposed)
            {
                onFinalize();

                isDisposed = true;
            }
        }

        public override unsafe int Category
        {
            get
            {
                // Reads through the native pointer on every access; nothing is cached.
                return status->GetCategory();
            }
        }

        public override unsafe int Code
        {
            get
            {
                return status->GetCode();
            }
        }

        public override bool IsSuccess
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get { return (this.Category == 0 && this.Code == 0); }
        }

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
    }
}

/*
 * Ties a native RAID boot-support object for a device to the standard dispose pattern. The public
 * Dispose runs the guarded path once and suppresses finalization. There is no worker, so onDispose
 * only calls onFinalize and sets the flag.
 */
using System;
using ManagedTDK.Interfaces;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace ManagedTDK
{
    public partial class RaidBootSupport : IRaidBootSupport, IDisposable
    {
        private ManagedTDK.Device device;
        private bool isDisposed = false;
        private unsafe tdk.features.raid.Raid_BootSupport* bootSupport;

        private void onDispose()
        {
            if (!isDisposed)
            {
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

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
            // Prevents collection, and therefore the finalizer, until Dispose(true) has returned.
            GC.KeepAlive(this);
        }
        #endregion
    }
}

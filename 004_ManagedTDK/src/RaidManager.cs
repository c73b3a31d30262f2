/*
 * Groups three native RAID operations behind one disposable object: volume creation, deletion and
 * management. Dispose() takes the guarded path once and suppresses the finalizer. A
 * finalizer-driven Dispose(false) goes straight to onFinalize.
 */
using System;
using ManagedTDK.Interfaces;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace ManagedTDK
{
    public partial class RaidManager : IRaidManager, IDisposable
    {
        // Private
        private bool isDisposed = false;
        private unsafe tdk.features.raid.Raid_CreateVolume* createVolume;
        private unsafe tdk.features.raid.Raid_DeleteVolume* deleteVolume;
        private unsafe tdk.features.raid.Raid_ManageVolume* manageVolume;

        private void onDispose()
        {
            // Guards against double disposal, so only the first call reaches onFinalize.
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
            GC.KeepAlive(this);
        }
        #endregion
    }
}

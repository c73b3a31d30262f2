/*
 * Exposes the host memory buffer feature of an NVMe device. Support, current state and size come
 * from cached fields rather than being queried on each access. The class holds the device, a
 * native feature pointer and a dispose flag. It has no worker, and cancel does nothing.
 */
using System;
using System.Security.Permissions;
using System.Runtime.ExceptionServices;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    public partial class HostMemoryBuffer : HostMemoryBufferBase, IDisposable
    {
        private ManagedTDK.Device device;
        private bool enabled = false;
        private uint size;
        private unsafe tdk.features.nvme_features.NVMeFeature_HostMemoryBuffer* hmbFeature;

        private bool isDisposed = false;
        private void onDispose()
        {
            // Only the first call reaches onFinalize. Later Dispose calls return at once.
            if (!isDisposed)
            {
                onFinalize();

                this.isDisposed = true;
            }
        }

        public override void cancel()
        {
            //Does nothing
        }

        /// <summary>
        /// Support is whatever CanEnable reports, so a device that cannot enable the buffer reads
        /// as unsupported.
        /// </summary>
        public override bool IsSupported { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get { return (this.CanEnable); } }

        /// <summary>
        /// Returns the cached flag, which starts as false.
        /// </summary>
        public override bool IsEnabled { [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get { return this.enabled; } }

        public override uint Size { get { return this.size; } }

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

/*
 * Holds a pointer to a native object built for a Device: the constructor allocates
 * nativeTypeAllocationBytes, hands the block and the device's native handle to Module1.ieh and
 * stores the result in userOPFeature, releasing the block if that call throws. Dispose() passes
 * through an isDisposed guard to PerformFinalizerDispose and then suppresses finalization.
 */
using System;
using System.Runtime;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using tdk.features.user_overprovisioning;

namespace ManagedTDK
{
    public partial class UserOverProvisioning : ManagedTDK.Interfaces.IUserOverProvisioning, IDisposable
    {
        private Device device;

        private bool isDisposed = false;

        private unsafe tdk.features.user_overprovisioning.UserOverProvisioning* userOPFeature;
        public unsafe UserOverProvisioning(Device device)
        {
            this.device = device;

            // The null check comes before allocation, so a null device throws without touching
            // native memory.
            if (this.device == null)
            {
                throw new NullReferenceException("Null device parameter.");
            }

            
                tdk.features.user_overprovisioning.UserOverProvisioning* block = (tdk.features.user_overprovisioning.UserOverProvisioning*)Module1.@new(nativeTypeAllocationBytes);
                
                tdk.features.user_overprovisioning.UserOverProvisioning* constructed;
                try
                {

                    // A null block from Module1.@new skips Module1.ieh and leaves userOPFeature
                    // null without an exception.
                    if (block != null)
                    {

                        constructed = Module1.ieh(block, this.device.getDevice()); // Call constructor.
                    }
                    else
                    {
                        constructed = null;
                    }
                }
                catch
                {
                    // Deleting with the same nativeTypeAllocationBytes used for allocation returns
                    // the block before the exception propagates, and userOPFeature stays
                    // unassigned.
                    Module1.delete(block, nativeTypeAllocationBytes); // Don't forget to delete.
                    throw;
                }
                this.userOPFeature = constructed;
                GC.KeepAlive(this);
        }

        private void PerformManagedDispose()
        {
            if (!isDisposed)
            {
                PerformFinalizerDispose();
                isDisposed = true;
            }
        }

        /// <summary>
        /// A false disposing argument skips the isDisposed flag and calls PerformFinalizerDispose
        /// directly.
        /// </summary>
        [global::System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([global::System.Runtime.InteropServices.MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                PerformManagedDispose();

            }
            else
            {
                PerformFinalizerDispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // After Dispose(true) the object leaves finalization, so the runtime runs no finalizer
            // for it afterwards.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);

        }


    }
}

/*
 * Exposes a native user over-provisioning feature through managed calls that each hand a fresh
 * Status to the native method and return it. The query methods copy native results into their ref
 * arguments only when the status is a success, so on failure the caller's values stay as they
 * were. The finalizer calls Dispose(false), and PerformFinalizerDispose frees the native object at
 * most once.
 */
using System;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>
    /// User over-provisioning: space at the end of the drive kept free for the drive's own use,
    /// taken from unallocated space and, past that, by shrinking the last data partition.
    /// </summary>
    public partial class UserOverProvisioning
    {
        private const ulong nativeTypeAllocationBytes = 232uL;

        ~UserOverProvisioning()
        {
            Dispose(false);
        }

        public unsafe StatusBase CanRun()
        {
            var status = new Status();
            userOPFeature->CanRun(status.getStatus());
            return status;
        }

        public unsafe StatusBase GetOverProvisioningStatus(ref bool isEnabled, ref ulong size)
        {
            var status = new Status();
            bool enabled;
            ulong bytes;
            // The native call writes into locals first, and the status check below decides whether
            // they reach the caller.
            userOPFeature->GetStatus(status.getStatus(), &enabled, &bytes);
            if (status.IsSuccess)
            {
                isEnabled = enabled;
                size = bytes;
            }
            return status;
        }

        public unsafe StatusBase EstimateAvailableSpace(ref ulong minSize, ref ulong maxNoShrinkSize, ref ulong maxSize)
        {
            var status = new Status();
            ulong min, maxNoShrink, max;
            // Three estimates: the smallest size, the largest size reachable without shrinking a
            // partition, and the largest overall.
            userOPFeature->Estimate(status.getStatus(), &min, &maxNoShrink, &max);
            if (status.IsSuccess)
            {
                minSize = min;
                maxNoShrinkSize = maxNoShrink;
                maxSize = max;
            }
            return status;
        }

        public unsafe StatusBase Enable(ulong requestedSize)
        {
            var status = new Status();
            userOPFeature->Enable(status.getStatus(), requestedSize);
            return status;
        }

        public unsafe StatusBase Disable(bool extendDataPartition)
        {
            var status = new Status();
            userOPFeature->Disable(status.getStatus(), extendDataPartition);
            return status;
        }

        private unsafe void PerformFinalizerDispose()
        {
            // Resetting the pointer to null keeps a repeated call from freeing the native object
            // twice.
            if (userOPFeature != null)
            {
                Module1.delete(userOPFeature, nativeTypeAllocationBytes);
                userOPFeature = null;
            }
        }
    }
}

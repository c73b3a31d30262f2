/*
 * Wraps the toolkit's host memory cache feature. At construction it asks whether the feature can
 * run and keeps that status; it reads or sets the cache state through the native object.
 */
using System;
using ManagedTDK.Interfaces;

namespace ManagedTDK
{
    /// <summary>Host memory cache: its state, and turning it on or off (which takes a reboot).</summary>
    public partial class HostMemoryCache
    {
        private unsafe tdk.features.host_memory_cache.HostMemoryCache* hmcFeature;

        public unsafe HostMemoryCache(Device device)
        {
            this.device = device;
            if (this.device == null)
            {
                throw new NullReferenceException("Null device parameter.");
            }

            // Native feature object owned here and destroyed by onFinalize.
            this.hmcFeature = tdk.features.host_memory_cache.HostMemoryCache.Create(device.getDevice());

            var status = new Status();
            hmcFeature->CanRun(status.getStatus());
            // Kept rather than acted on: whether the feature can be turned on is read from this
            // status later.
            this.canEnableStatus = status;
        }

        ~HostMemoryCache()
        {
            // Skipped once isDisposed is set, and it is set afterwards, so this finalizer destroys
            // the native object at most once.
            if (!isDisposed)
            {
                onFinalize();
                isDisposed = true;
            }
        }

        public virtual unsafe StatusBase GetHmcState(out HmcStatusEnum state)
        {
            var status = new Status();
            // state holds the native value cast to HmcStatusEnum; the returned status says whether
            // the read worked.
            state = (HmcStatusEnum)hmcFeature->GetState(status.getStatus());
            return status;
        }

        private unsafe StatusBase SetState(bool enable)
        {
            var status = new Status();
            // Returns the status without updating any property.
            hmcFeature->SetState(status.getStatus(), enable);
            return status;
        }

        private unsafe void onFinalize()
        {
            if (hmcFeature != null)
            {
                tdk.features.host_memory_cache.HostMemoryCache.Destroy(hmcFeature);
                hmcFeature = null;
            }
        }
    }
}

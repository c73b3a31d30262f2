using System;
using Domain.DataInterfaces;
using Domain.Interfaces;
using ManagedTDK.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// The host memory cache (FastLane) of one drive. Enable and Disable throw when the toolkit
    /// refuses.
    /// </summary>
    public class FastLaneDataProvider : IFastLaneDataProvider
    {
        private readonly IHostMemoryCache _hostMemoryCache;

        public FastLaneDataProvider(IHostMemoryCache hostMemoryCache)
        {
            ArgumentNullException.ThrowIfNull(hostMemoryCache);
            _hostMemoryCache = hostMemoryCache;
        }

        public bool IsFastLaneSupported() => _hostMemoryCache.CanRun().IsSuccess;

        public bool IsFastLaneEnabled() => GetFastLaneStatus() == FastLaneStatus.Enabled;

        /// <summary>
        /// The toolkit's states have the same values as FastLaneStatus.
        /// </summary>
        public FastLaneStatus GetFastLaneStatus()
        {
            ThrowOnFailure(_hostMemoryCache.GetHmcState(out HmcStatusEnum state));
            return (FastLaneStatus)(int)state;
        }

        public void Enable() => ThrowOnFailure(_hostMemoryCache.Enable());

        public void Disable() => ThrowOnFailure(_hostMemoryCache.Disable());

        private static void ThrowOnFailure(StatusBase status)
        {
            if (!status.IsSuccess)
            {
                throw new InvalidOperationException($"FastLane operation failed: category {status.Category}, code {status.Code}, {status.Message}");
            }
        }
    }
}

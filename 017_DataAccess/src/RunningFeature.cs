using System;
using System.Threading.Tasks;
using Domain.DataInterfaces;
using ManagedTDK.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// A toolkit feature (scan, trim, erase, ...) as a task that ends when the feature has
    /// stopped. Its flags and progress are the feature's own.
    /// </summary>
    public class RunningFeature : IRunningFeature
    {
        private const int PollInterval = 100;
        private readonly IFeature _feature;

        public RunningFeature(IFeature feature)
        {
            ArgumentNullException.ThrowIfNull(feature);
            _feature = feature;
        }

        public bool CanEnable => _feature.CanEnable;
        public bool IsRunning => _feature.IsRunning;
        public bool IsComplete => _feature.IsComplete;
        public bool IsCanceled => _feature.IsCanceled;
        public bool Pass => _feature.Pass;
        public int Progress => _feature.Progress;
        public int StatusCategory => _feature.Status?.Category ?? 0;
        public int StatusCode => _feature.Status?.Code ?? 0;

        public string GetFeatureName() => _feature.GetType().Name;

        /// <summary>
        /// A feature with a background worker returns from execute at once; the task then waits
        /// until the worker has finished.
        /// </summary>
        public async Task Execute()
        {
            await Task.Run(() => _feature.execute());
            while (_feature.IsRunning)
            {
                await Task.Delay(PollInterval);
            }
        }

        public void Cancel() => _feature.cancel();
    }
}

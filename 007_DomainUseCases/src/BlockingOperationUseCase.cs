/*
 * Keeps features that share devices from running at once. Each instance subscribes in its
 * constructor to the notifier's ExclusiveFeatureStatusChanged event. From that event it records in
 * OtherRunningFeatureName which other feature started or finished on overlapping devices, then
 * raises ExclusiveFeatureUpdated. RunBlockingOperationAsync refuses to start while another feature
 * is recorded. Otherwise it brackets the operation with started and finished notifications, and
 * those notifications reach the other instances through the same event.
 */
using Domain.Interfaces;
using Domain.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Domain.UseCases
{
    public class BlockingOperationUseCase : IBlockingOperationUseCase, IExclusiveFeatureUseCase
    {
        public event EventHandler ExclusiveFeatureUpdated;
        public FeatureName? OtherRunningFeatureName { get; private set; }
        public FeatureName CurrentFeatureName { get; protected set; }
        protected ILogger _logger;
        protected IEventNotifier _eventNotifier;
        /// <summary>
        /// Not null-checked. In IsCurrentFeatureAffected an empty list is treated as touching every
        /// device.
        /// </summary>
        private List<uint> _deviceNumbers;

        public BlockingOperationUseCase(IEventNotifier eventNotifier, List<uint> deviceNumbers, ILogger logger, FeatureName currentFeatureName)
        {
            ArgumentNullException.ThrowIfNull(eventNotifier, nameof(eventNotifier));
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));
            _eventNotifier = eventNotifier;
            _deviceNumbers = deviceNumbers;
            _logger = logger;
            CurrentFeatureName = currentFeatureName;
            _eventNotifier.ExclusiveFeatureStatusChanged += OnExclusiveFeatureStatusChanged;
        }

        public async Task<T> RunBlockingOperationAsync<T>(Func<Task<T>> blockingOperation)
        {
            if (OtherRunningFeatureName is not null)
            {
                var errorText = $"Feature:{OtherRunningFeatureName} is already running. Cannot run: {CurrentFeatureName} at this time";
                _logger.Error(errorText);
                throw new Exception(errorText);
            }
            _eventNotifier.RaiseFeatureStarted(CurrentFeatureName, _deviceNumbers);
            T result;
            try
            {
                result = await blockingOperation();
            }
            finally
            {
                // Raised in finally, so a throwing operation still clears the other instances'
                // recorded feature. The exception then propagates to the caller after the
                // notification.
                _eventNotifier.RaiseFeatureFinished(CurrentFeatureName, _deviceNumbers);
            }
            return result;
        }

        /// <summary>
        /// Example: the same feature name with an equal device list returns false, so an instance
        /// ignores its own start and finish. Lists [1,2] and [2,3] from a different feature overlap
        /// and return true. An empty list on either side returns true whenever the first check did
        /// not match.
        /// </summary>
        public bool IsCurrentFeatureAffected((FeatureName featureName, bool isStart, List<uint> deviceNumbers) args)
        {
            if(args.featureName == CurrentFeatureName && args.deviceNumbers.SequenceEqual(_deviceNumbers))
            {
                return false;
            }

            if (args.deviceNumbers.IsEmpty() || _deviceNumbers.IsEmpty())
            {
                return true;
            }

            return args.deviceNumbers.Intersect(_deviceNumbers).Any() && args.featureName != CurrentFeatureName;
        }

        private void OnExclusiveFeatureStatusChanged(object sender, (FeatureName featureName, bool isStart, List<uint> deviceNumbers) args)
        {
            if (!IsCurrentFeatureAffected(args))
            {
                return;
            }
                if (args.isStart)
                {
                    OtherRunningFeatureName = args.featureName;
                }
                else
                {
                    OtherRunningFeatureName = null;
                }

                ExclusiveFeatureUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}

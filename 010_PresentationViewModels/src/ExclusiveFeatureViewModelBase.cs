/*
 * Base for view models that react to exclusive features. The constructor subscribes to the
 * notifier, and each notification first raises a change for OtherRunningFeatureName and then calls
 * the derived class's abstract handler.
 */
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public abstract class ExclusiveFeatureViewModelBase : NotifyPropertyChanged, IExclusiveFeatureViewModel
    {
        private IExclusiveFeatureUseCase _exclusiveFeatureUseCase;
        protected IEventNotifier _eventNotifier;

        public ExclusiveFeatureViewModelBase(IEventNotifier eventNotifier,
                                             IExclusiveFeatureUseCase exclusiveFeatureUseCase)
        {
            ArgumentNullException.ThrowIfNull(eventNotifier);
            ArgumentNullException.ThrowIfNull(exclusiveFeatureUseCase);

            _eventNotifier = eventNotifier;
            _exclusiveFeatureUseCase = exclusiveFeatureUseCase;
            _eventNotifier.ExclusiveFeatureStatusChanged += OnBaseExclusiveFeatureStatusChanged;
        }

        public FeatureName? OtherRunningFeatureName => _exclusiveFeatureUseCase.OtherRunningFeatureName;

        private void OnBaseExclusiveFeatureStatusChanged(object? sender,
                                                         (FeatureName FeatureName, bool IsRunning, List<uint>? AffectedFeatureInstances) e)
        {
            // The change is raised before the derived handler runs, so bindings see the new
            // running feature before the derived status logic reacts.
            OnPropertyChanged(nameof(OtherRunningFeatureName));
            OnExclusiveFeatureStatusChanged(sender, e);
        }
        public abstract void OnExclusiveFeatureStatusChanged(object? sender,
                                                             (FeatureName FeatureName, bool IsRunning, List<uint>? AffectedFeatureInstances) e);
    }
}

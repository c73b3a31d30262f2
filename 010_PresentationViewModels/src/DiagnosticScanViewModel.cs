/*
 * Wraps one diagnostic scan kind for one device on top of a feature-runner base class, turning the
 * feature status into a visual status and detecting a throttled outcome. Each real status change
 * calls UpdateVisualStatus. That method reports that another feature is running whenever the
 * exclusive use case names one, and otherwise mirrors the status one to one. The view model also
 * listens to exclusive-feature events from the event notifier, so while it is idle it refreshes
 * its visual status when an affecting feature starts or stops. When a run completes, the result's
 * category and code decide IsScanThrotled.
 */
using Domain.Interfaces;
using Domain.DataInterfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public class DiagnosticScanViewModel : SingleFeatureRunnerViewModelBase, IDiagnosticScanViewModel
    {
        /// <summary>
        /// A result counts as throttled only when its status category equals CoreStatusCategory and
        /// its status code equals this value.
        /// </summary>
        private const int ThrotledStatusCode = 94;
        private const int CoreStatusCategory = 0;

        /// <summary>
        /// Starts false and is changed only in OnRunCompleted.
        /// </summary>
        private bool isScanThrotled;
        private IExclusiveRunnableUseCase _exclusiveRunnableUseCase;
        private DiagnosticScanVisualStatus _visualStatus;
        private IEventNotifier _eventNotifier;

        public DiagnosticScanViewModel(
            uint deviceNumber,
            IExclusiveRunnableUseCase diagnosticScanFeatureRunner,
            IDeviceMapper deviceMapper,
            DiagnosticScanType scanType,
            IEventNotifier eventNotifier) : base(deviceNumber, diagnosticScanFeatureRunner, deviceMapper)
        {
            ArgumentNullException.ThrowIfNull(eventNotifier);
            _eventNotifier = eventNotifier;
            // The same instance is handed to the base class. It is kept here to ask about other
            // running features and affected devices.
            _exclusiveRunnableUseCase = diagnosticScanFeatureRunner;
            ScanType = scanType;
            // Subscribed for the lifetime of the object. Every exclusive-feature event reaches the
            // handler, which filters the events itself.
            _eventNotifier.ExclusiveFeatureStatusChanged += OnExclusiveFeatureStatusChanged;
        }

        public bool IsScanThrotled 
        {
            get
            {
                return isScanThrotled;
            }

            private set
            {
                if (value != isScanThrotled)
                {
                    isScanThrotled = value;
                    OnPropertyChanged(nameof(IsScanThrotled));
                }
            }
        }

        public override FeatureStatus Status
        {
            get
            {
                return _status;
            }

            protected set
            {
                // Repeating the current status is ignored, so UpdateVisualStatus runs only on a
                // real change.
                if ((value != _status))
                {
                    _status = value;
                    OnPropertyChanged(nameof(Status));
                    UpdateVisualStatus();
                }
            }
        }

        public DiagnosticScanVisualStatus VisualStatus
        {
            get
            {
                return _visualStatus;
            }

            private set
            {
                _visualStatus = value;
                OnPropertyChanged(nameof(VisualStatus));
            }
        }

        public FeatureName? OtherRunningFeatureName
        {
            get
            {
                // Null means no other feature is running, which makes UpdateVisualStatus mirror
                // Status instead.
                return _exclusiveRunnableUseCase?.OtherRunningFeatureName;
            }
        }

        public DiagnosticScanType ScanType { get; }

        public void OnExclusiveFeatureStatusChanged(object sender, (FeatureName featureName, bool isRunning, List<uint> affectedDevicesIds) e)
        {
            // Skipped while this scan runs, because its visual status then follows its own Status
            // changes.
            if (Status != FeatureStatus.Running && _exclusiveRunnableUseCase.IsCurrentFeatureAffected(e))
            {
                UpdateVisualStatus();
            }
        }

        protected override void OnRunCompleted(object sender, IFeatureResult result)
        {
            // The base handling runs first. Then the throttled flag is set from the same result,
            // and a null result clears the flag.
            base.OnRunCompleted(sender, result);
            IsScanThrotled = result is not null && result.StatusCategory == CoreStatusCategory && result.StatusCode == ThrotledStatusCode;
        }

        private void UpdateVisualStatus()
        {
            // Another running feature takes precedence over this scan's own status.
            if (OtherRunningFeatureName is not null)
            {
                VisualStatus = DiagnosticScanVisualStatus.OtherFeatureIsRunning;
                // Raised here because OtherRunningFeatureName has no setter that could announce a
                // change of name.
                OnPropertyChanged(nameof(OtherRunningFeatureName));
            }
            else
            {
                // Any status value not listed below leaves VisualStatus unchanged.
                switch (Status)
                {
                    case FeatureStatus.NotRunning:
                        VisualStatus = DiagnosticScanVisualStatus.NotRunning;
                        break;

                    case FeatureStatus.Running:
                        VisualStatus = DiagnosticScanVisualStatus.Running;
                        break;

                    case FeatureStatus.Completed:
                        VisualStatus = DiagnosticScanVisualStatus.Completed;
                        break;

                    case FeatureStatus.Stopped:
                        VisualStatus = DiagnosticScanVisualStatus.Stopped;
                        break;

                    case FeatureStatus.Faulted:
                        VisualStatus = DiagnosticScanVisualStatus.Faulted;
                        break;

                    case FeatureStatus.Failed:
                        VisualStatus = DiagnosticScanVisualStatus.Failed;
                        break;

                    case FeatureStatus.Unknown:
                        VisualStatus = DiagnosticScanVisualStatus.Unknown;
                        break;
                }
            }
        }
    }
}

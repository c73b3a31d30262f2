using System;
using System.Collections.Generic;
using Domain.Interfaces;

namespace Domain.Utils
{
    /// <summary>
    /// The application-wide event hub: each Raise method invokes its event synchronously on the
    /// caller's thread, with this notifier as sender.
    /// </summary>
    public class EventNotifier : IEventNotifier
    {
        public event EventHandler RescanOccured;
        public event EventHandler<uint> GoToDriveOccured;
        public event EventHandler<Guid?> GoToRaidOccured;
        public event EventHandler<ScheduleFrequency> ScheduleFrequencyChanged;
        public event EventHandler<(FeatureName, bool, List<uint>)> ExclusiveFeatureStatusChanged;

        public void RaiseRescanEvent()
        {
            RescanOccured?.Invoke(this, EventArgs.Empty);
        }

        public void RaiseGoToDriveEvent(uint driveViewModelToGoTo)
        {
            GoToDriveOccured?.Invoke(this, driveViewModelToGoTo);
        }

        public void RaiseGoToRaidEvent(Guid? raidId)
        {
            GoToRaidOccured?.Invoke(this, raidId);
        }

        public void RaiseScheduleFrequencyChangedEvent(ScheduleFrequency scheduleFrequency)
        {
            ScheduleFrequencyChanged?.Invoke(this, scheduleFrequency);
        }

        /// <summary>
        /// The tuple carries the feature, true for a start, and the devices it holds (an empty
        /// list stands for all devices).
        /// </summary>
        public void RaiseFeatureStarted(FeatureName featureName, List<uint> deviceNumbers)
        {
            ExclusiveFeatureStatusChanged?.Invoke(this, (featureName, true, deviceNumbers));
        }

        public void RaiseFeatureFinished(FeatureName featureName, List<uint> deviceNumbers)
        {
            ExclusiveFeatureStatusChanged?.Invoke(this, (featureName, false, deviceNumbers));
        }
    }
}

/*
 * Pairs app-wide events with Raise methods for rescans, navigation to a drive or RAID, schedule
 * changes and feature start or finish, so separate parts of the application can react to one
 * another.
 */
using System;
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IEventNotifier
    {
        event EventHandler RescanOccured;
        void RaiseRescanEvent();
        event EventHandler<uint> GoToDriveOccured;
        event EventHandler<Guid?> GoToRaidOccured;
        event EventHandler<ScheduleFrequency> ScheduleFrequencyChanged;
        /// <summary>
        /// Unnamed tuple with the same shape that IsCurrentFeatureAffected names featureName,
        /// isStart and deviceNumbers.
        /// </summary>
        event EventHandler<(FeatureName, bool, List<uint>)> ExclusiveFeatureStatusChanged;
        void RaiseGoToDriveEvent(uint driveViewModelToGoTo);
        void RaiseGoToRaidEvent(Guid? raidId);
        void RaiseScheduleFrequencyChangedEvent(ScheduleFrequency scheduleFrequency);
        void RaiseFeatureStarted(FeatureName featureName, List<uint> deviceNumbers);
        void RaiseFeatureFinished(FeatureName featureName, List<uint> deviceNumbers);
    }
}

using System;
using Domain.Interfaces;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// The trim schedule of a drive and when trim last ran, by hand or by the schedule.
    /// </summary>
    public interface ITrimDto
    {
        ScheduleFrequency ScheduleFrequency { get; }
        DateTime? LastTrimRun { get; }
        DateTime? LastTrimScheduledRun { get; }
    }
}

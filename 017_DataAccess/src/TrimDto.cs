/*
 * Immutable trim settings of one drive: how often trim is scheduled, plus the times of the last
 * trim run and of the last scheduled run, either of which may be null.
 */
using System;
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Data.Access
{
    public class TrimDto : ITrimDto
    {
        public TrimDto(ScheduleFrequency scheduleFrequency, DateTime? lastTrimRun, DateTime? lastTrimScheduledRun)
        {
            ScheduleFrequency = scheduleFrequency;
            LastTrimRun = lastTrimRun;
            LastTrimScheduledRun = lastTrimScheduledRun;
        }

        public ScheduleFrequency ScheduleFrequency { get; }
        public DateTime? LastTrimRun { get; }
        public DateTime? LastTrimScheduledRun { get; }
    }
}

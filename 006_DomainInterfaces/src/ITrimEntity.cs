/*
 * Trim state of one device: last run and last scheduled run, each possibly absent, and the
 * schedule frequency.
 */
using System;

namespace Domain.Interfaces
{
    public interface ITrimEntity
    {
        uint DeviceNumber { get; }
        DateTime? LastTrimRun { get; }
        DateTime? LastTrimScheduledRun { get; }
        ScheduleFrequency ScheduleFrequency { get; }
    }
}

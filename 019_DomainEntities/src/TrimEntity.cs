/*
 * Combines a drive's device number with the trim data read for it, copying the schedule frequency
 * and both last-run times; either time stays null when the trim data has none.
 */
using System;
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.Entities
{
    public class TrimEntity : ITrimEntity
    {
        public TrimEntity(uint deviceNumber, ITrimDto trimDto)
        {
            DeviceNumber = deviceNumber;
            LastTrimRun = trimDto.LastTrimRun;
            LastTrimScheduledRun = trimDto.LastTrimScheduledRun;
            ScheduleFrequency = trimDto.ScheduleFrequency;
        }

        public uint DeviceNumber { get; }
        public DateTime? LastTrimRun { get; }
        public DateTime? LastTrimScheduledRun { get; }
        public ScheduleFrequency ScheduleFrequency { get; }
    }
}

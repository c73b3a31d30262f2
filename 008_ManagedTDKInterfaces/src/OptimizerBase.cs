/*
 * Optimizer feature with schedule get/set and last-task queries, each returning a StatusBase with
 * its output in an out parameter.
 */
using System;

namespace ManagedTDK.Interfaces
{
    public abstract class OptimizerBase : FeatureBase
    {
        public enum ScheduleFrequency
        {
            Disabled, Daily, Weekly, Monthly, Custom
        }
        DateTime? lastRun;

        public abstract StatusBase GetScheduledFrequency(out ScheduleFrequency frequency);
        public abstract StatusBase SetScheduledFrequency(ScheduleFrequency frequency);
        public abstract StatusBase GetTaskLastTimeRun(out DateTime dateTime);
        public abstract StatusBase GetTaskLastResult(out int result);
        /// <summary>
        /// Nullable and null until set, so it can hold "no value", whereas GetTaskLastTimeRun
        /// always yields a non-null DateTime.
        /// </summary>
        public DateTime? LastRun
        {
            get { return lastRun;  }
            set { lastRun = value; }
        }
    }
}

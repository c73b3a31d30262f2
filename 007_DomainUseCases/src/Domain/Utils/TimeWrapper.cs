using System;
using Domain.Interfaces;

namespace Domain.Utils
{
    /// <summary>
    /// The system clock, and time spans given in a unit turned into milliseconds.
    /// </summary>
    public class TimeWrapper : ITimeWrapper
    {
        public DateTime GetDateTimeNow() => DateTime.Now;

        /// <summary>
        /// The number of milliseconds in value units (Seconds, 2 gives 2000).
        /// </summary>
        public double GetTime(TimeUnit unit, double value)
        {
            return unit switch
            {
                TimeUnit.Minutes => TimeSpan.FromMinutes(value).TotalMilliseconds,
                TimeUnit.Seconds => TimeSpan.FromSeconds(value).TotalMilliseconds,
                _ => value
            };
        }
    }
}

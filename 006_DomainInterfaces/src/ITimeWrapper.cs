/*
 * Supplies the current time and converts a value by time unit.
 */
using System;

namespace Domain.Interfaces
{
    public interface ITimeWrapper
    {
        DateTime GetDateTimeNow();
        double GetTime(TimeUnit unit, double value);
    }
}

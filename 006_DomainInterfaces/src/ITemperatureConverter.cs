/*
 * Converts a list of temperature values to the requested unit.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface ITemperatureConverter
    {
        List<double> ConvertValues(List<double> historicalValues, TemperatureUnit desirableUnit);
    }
}

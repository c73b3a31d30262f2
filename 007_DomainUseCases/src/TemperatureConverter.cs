/*
 * Converts a list of temperature readings to the requested unit, returning a new list in the same
 * order.
 */
using Domain.Interfaces;
using Domain.Utils;

namespace Domain.UseCases
{
    public class TemperatureConverter : ITemperatureConverter
    {
        public List<double> ConvertValues(List<double> historicalValues, TemperatureUnit desirableUnit)
        {
            var convertedValues = new List<double>();
            foreach (var value in historicalValues)
            {
                // Zero stays zero whatever the target unit, skipping the conversion helpers.
                if (value == 0)
                {
                    convertedValues.Add(0);
                }
                else if (desirableUnit == TemperatureUnit.Fahrenheit)
                {
                    // Choosing Fahrenheit treats the inputs as Celsius, and choosing Celsius
                    // treats them as Fahrenheit, so the inputs must be in the unit opposite to the
                    // target.
                    convertedValues.Add(value.CelsiusToFahrenheit());
                }
                else if (desirableUnit == TemperatureUnit.Celsius)
                {
                    convertedValues.Add(value.FahrenheitToCelsius());
                }
                else
                {
                    // Any other unit throws on the first non-zero value; an empty list, or one
                    // holding only zeros, returns without error.
                    throw new Exception($"Cannot convert temperature values for specified unit: {desirableUnit}");
                }
            }
            return convertedValues;
        }
    }
}

/*
 * Converts a list of transfer speeds between kilobytes and megabytes per second, returning a new
 * list in input order.
 */
using Domain.Interfaces;
using Domain.Utils;

namespace Domain.UseCases
{
    public class TransferSpeedConverter : ITransferSpeedConverter
    {
        public List<double> ConvertValues(List<double> historicalValues, TransferSpeedUnit desirableUnit)
        {
            var convertedValues = new List<double>();

            foreach (var value in historicalValues)
            {
                // The target unit implies the source unit: MegabytesPerS applies KbToMb to each
                // value, and KilobytesPerS applies MbToKb. Zero gets no special case here. Any
                // other unit throws on the first value, while an empty list returns empty.
                if (desirableUnit == TransferSpeedUnit.MegabytesPerS)
                {
                    convertedValues.Add(value.KbToMb());
                }
                else if (desirableUnit == TransferSpeedUnit.KilobytesPerS)
                {
                    convertedValues.Add(value.MbToKb());
                }
                else
                {
                    throw new Exception($"Cannot convert io speed values for specified unit: {desirableUnit}");
                }
            }
            return convertedValues;
        }
    }
}

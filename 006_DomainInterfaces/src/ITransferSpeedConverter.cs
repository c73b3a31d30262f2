/*
 * Converts a list of transfer speed values to the requested unit.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface ITransferSpeedConverter
    {
        List<double> ConvertValues(List<double> historicalValues, TransferSpeedUnit desirableUnit);
    }
}

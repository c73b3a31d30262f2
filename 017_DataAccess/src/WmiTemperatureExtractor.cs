using System;
using System.Management;

namespace Data.Access
{
    /// <summary>
    /// Takes the temperature out of a WMI storage reliability counter (MSFT_StorageReliabilityCounter).
    /// </summary>
    public class WmiTemperatureExtractor
    {
        /// <summary>
        /// The counter's Temperature is in degrees Celsius.
        /// </summary>
        public double GetTemperatureCelsius(ManagementBaseObject reliabilityCounter)
        {
            return Convert.ToDouble(reliabilityCounter["Temperature"]);
        }
    }
}

using System;
using Domain.DataInterfaces;
using ManagedTDK.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// A drive's composite temperature from its SMART / health log, which reports it in Kelvin.
    /// </summary>
    public class SmartDiskTemperatureProvider : IDiskTemperatureProvider
    {
        private const double KelvinOffset = 273;
        private readonly SmartBase _smart;

        public SmartDiskTemperatureProvider(SmartBase smart)
        {
            ArgumentNullException.ThrowIfNull(smart);
            _smart = smart;
        }

        /// <summary>
        /// Whether the drive's SMART log can be read; reads it once to find out.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                _smart.execute();
                return _smart.Status?.IsSuccess == true;
            }
        }

        /// <summary>
        /// Reads the log again on each call. Throws when the read fails.
        /// </summary>
        public double GetDiskTemperatureCelsius()
        {
            _smart.execute();
            if (_smart.Status?.IsSuccess != true)
            {
                throw new InvalidOperationException($"SMART read failed: {_smart.Status?.Message}");
            }

            return _smart.CompositTemperature - KelvinOffset;
        }
    }
}

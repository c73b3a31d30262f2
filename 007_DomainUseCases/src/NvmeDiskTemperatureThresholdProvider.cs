/*
 * Supplies warning and critical temperature thresholds for an NVMe device. It runs an Identify
 * command against the disk or controller and reads the entry whose Description matches a fixed
 * field name. When that entry is missing, or the Identify call or the conversion throws, the
 * lookup logs an error and yields null, and each public method substitutes its own constant
 * default.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;

namespace Domain.UseCases
{
    public class NvmeDiskTemperatureThresholdProvider : IDiskTemperatureThresholdProvider
    {
        private ILogger _logger;
        private IFeatureExecutor _featureExecutor;

        private const string WarningTempThresholdName = "Warning Composite Temperature Threshold";
        private const string CriticalTempThresholdName = "Critical Composite Temperature Threshold";
        /// <summary>
        /// Fallback values used when Identify cannot supply the threshold; they are returned as
        /// they are, with no conversion.
        /// </summary>
        private const int DefaultWarningNvmeTempThreshold = 348;
        private const int DefaultCriticalNvmeTempThreshold = 353;

        public NvmeDiskTemperatureThresholdProvider(ILogger logger, IFeatureExecutor featureExecutor)
        {
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));
            ArgumentNullException.ThrowIfNull(featureExecutor, nameof(featureExecutor));

            _logger = logger;
            _featureExecutor = featureExecutor;
        }

        public double GetWarningTemperatureThreshold(uint deviceNumber)
            => GetIdentifyValue(deviceNumber, WarningTempThresholdName) ?? DefaultWarningNvmeTempThreshold;

        public double GetCriticalTemperatureThreshold(uint deviceNumber)
           => GetIdentifyValue(deviceNumber, CriticalTempThresholdName) ?? DefaultCriticalNvmeTempThreshold;

        /// <summary>
        /// Null means the value is unavailable. Each call issues a fresh Identify, so reading both
        /// thresholds runs the command twice.
        /// </summary>
        private double? GetIdentifyValue(uint deviceNumber, string identityFieldName)
        {
            try
            {
                var identity = _featureExecutor.ExectuteIdentify(IdentifyType.DiskOrController, deviceNumber);
                // Description must match the field name exactly, using case-sensitive equality; if
                // several items match, the first one wins.
                var thresholdEntity = identity.FirstOrDefault(x => x.Description == identityFieldName);
                if (thresholdEntity is null)
                {
                    _logger.Error($"Cannot read {identityFieldName} from Identify for device {deviceNumber}");
                    return null;
                }

                return Convert.ToDouble(thresholdEntity.Value);
            }
            catch (Exception)
            {
                _logger.Error($"Exception throws at GetIdentifyValue for device {deviceNumber}");
                return null;
            }
        }
    }
}

/*
 * Reports diagnostic self-test support and results for a device through the feature executor,
 * logging exceptions and returning false in their place. GetDstLastResultInfo combines the stored
 * self-test results with the SMART power-on-hours value. It returns the latest result and the
 * hours elapsed since that test ran.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;

namespace Domain.UseCases
{
    public class GetDiagnosticScanResultsUseCase : IGetDiagnosticScanResultsUseCase
    {
        private IFeatureExecutor _featureEecutor;
        private ILogger _logger;

        public GetDiagnosticScanResultsUseCase(ILogger logger, IFeatureExecutor featureEecutor)
        {
            ArgumentNullException.ThrowIfNull(logger, nameof(logger));
            ArgumentNullException.ThrowIfNull(featureEecutor, nameof(featureEecutor));
            _featureEecutor = featureEecutor;
            _logger = logger;
        }

        (IDiagnosticScanResultDto?, BigInteger?) IGetDiagnosticScanResultsUseCase.GetDstLastResultInfo(uint deviceNumber, in List<ISmartEntity> smartList)
        {
           return GetDstLastResultInfo(deviceNumber, in smartList);
        }

        public bool IsDiagnosticScanSupported(IStorageDeviceEntity storageDeviceEntity)
        {
            bool result = false;
            try
            {
                _logger.Info($"Executing IsDiagnosticScanSupported for device: {storageDeviceEntity.DeviceNumber}");
                result = _featureEecutor.IsDstSupported(storageDeviceEntity.DeviceNumber);
                _logger.Info($"Completed IsDiagnosticScanSupported for device: {storageDeviceEntity.DeviceNumber}");
            }
            catch(Exception e)
            {
                _logger.Error(e, $"Exception thrown at GetDeviceSelfTestLastResults for device {storageDeviceEntity.DeviceNumber}");
            }
            return result;
        }
        /// <summary>
        /// resultData is always a fresh list handed to the executor to fill, so callers get an
        /// empty list rather than null on failure.
        /// </summary>
        public bool GetDiagnosticScanLastResults(uint deviceNumber, out List<IDiagnosticScanResultDto> resultData)
        {
            resultData = new List<IDiagnosticScanResultDto>();
            bool result = false;
            try
            {
                _logger.Info($"Executing GetDiagnosticScanLastResults for device: {deviceNumber}");
                result = _featureEecutor.GetDeviceSelfTestLastResults(deviceNumber, resultData);
                _logger.Info($"Completed GetDiagnosticScanLastResults for device: {deviceNumber}");
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Exception thrown at GetDeviceSelfTestLastResults for device {deviceNumber}");
            }
            return result;
        }

        public (IDiagnosticScanResultDto? LastResultInfo, BigInteger? PowerOnHours) GetDstLastResultInfo(uint deviceNumber, in List<ISmartEntity> smartList)
        {
            _logger.Info($"Executing GetDstLastResultInfo for device: {deviceNumber}");
            // The default is a null result with zero hours. It is returned when the results call
            // fails, when no entry has non-negative hours, or when parsing throws.
            var result = ((IDiagnosticScanResultDto?)null, (BigInteger?)0);
            if (GetDiagnosticScanLastResults(deviceNumber, out var data))
            {
                try
                {
                    // First throws if there is no PowerOnHours entry, and Parse throws on
                    // non-numeric raw data. Both cases land in the catch and keep the default.
                    var smartPowerOnHours = BigInteger.Parse(smartList.First(s => s.Name == SmartName.PowerOnHours).RawData);
                    // The first entry with non-negative hours is taken as the latest, so the
                    // result depends on the order the executor returns entries in. Example: SMART
                    // reports 1500 hours and the entry shows 1200, which gives 300 hours since
                    // that test.
                    var lastResult = data.FirstOrDefault(x => x.PowerOnHours >= 0);
                    if (lastResult != null)
                    {
                        result = (lastResult, smartPowerOnHours - lastResult.PowerOnHours);
                    }
                }
                catch (Exception e)
                {
                    _logger.Error(e, $"Exception thrown at GetDstLastResultInfo for device {deviceNumber}");
                }
            }
            _logger.Info($"Completed GetDstLastResultInfo for device: {deviceNumber}, power on hours: {result.Item2}");
            return result;
        }
    }
}

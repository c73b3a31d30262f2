/*
 * Gathers runnable diagnostic scans for every device returned by GetStorageNvmeDevicesDto and
 * appends them to a list that the caller owns. For each device, the injected factory is called
 * twice, once for the short scan type and once for the extended one. The two runners are keyed by
 * scan type in a new dictionary. That dictionary is added, paired with the device number, only
 * when both runners report CanEnable. Any exception stops the loop, is logged, and makes the
 * method return false.
 */
using Domain.DataInterfaces;
using Domain.Interfaces;
using System;
using System.Collections.Generic;

namespace Domain.UseCases
{
    public class DiagnosticScanUseCase : IShowDiagnosticScanUseCase
    {
        public DiagnosticScanUseCase(ILogger logger, IDeviceMapper driveDataProvider, Func<IStorageDeviceDto, DiagnosticScanType, IExclusiveRunnableUseCase> diagnosticScanFeatureRunnerCreator)
        {
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(driveDataProvider);
            ArgumentNullException.ThrowIfNull(diagnosticScanFeatureRunnerCreator);
            _logger = logger;
            _deviceMapper = driveDataProvider;
            _diagnosticScanFeatureRunnerCreator = diagnosticScanFeatureRunnerCreator;
        }

        /// <summary>
        /// The caller's list is only appended to, never cleared. Calling this twice adds a second
        /// entry for each qualifying device. If it fails partway, the entries already added stay in
        /// the list.
        /// </summary>
        public bool PopulateDiagnosticScanUseCases(List<(uint, IDictionary<DiagnosticScanType, IExclusiveRunnableUseCase>)> diagnosticScanFeatureRunners)
        {
            try
            {
                _logger.InfoWithSeparator("Executing PopulateDiagnosticScanUseCases");
                var devices = _deviceMapper.GetStorageNvmeDevicesDto();
                foreach (var device in devices)
                {
                    var runner = new Dictionary<DiagnosticScanType, IExclusiveRunnableUseCase>();

                    var shortScanFeatureRunner = _diagnosticScanFeatureRunnerCreator(device, DiagnosticScanType.Short);
                    runner.Add(DiagnosticScanType.Short, shortScanFeatureRunner);

                    var extendedScanFeatureRunner = _diagnosticScanFeatureRunnerCreator(device, DiagnosticScanType.Extended);
                    runner.Add(DiagnosticScanType.Extended, extendedScanFeatureRunner);

                    // Both scan types must be enableable. For example, if short is enableable and
                    // extended is not, the device is skipped entirely and its dictionary is
                    // discarded.
                    if (shortScanFeatureRunner.CanEnable && extendedScanFeatureRunner.CanEnable)
                    {
                        diagnosticScanFeatureRunners.Add((device.DeviceNumber, runner));
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error("Exception occurred during populating diagnostic scan use cases " + e.Message);
                return false;
            }
            _logger.Info("Completed PopulateDiagnosticScanUseCases");
            return true;
        }

        private ILogger _logger;
        private IDeviceMapper _deviceMapper;
        private Func<IStorageDeviceDto, DiagnosticScanType, IExclusiveRunnableUseCase> _diagnosticScanFeatureRunnerCreator;
    }
}

/*
 * Builds a pair of scan view models for each device that the show-diagnostic-scan use case
 * reports, with Short first and Extended second. Each one comes from the injected factory, which
 * receives the device id, the scan kind and that kind's exclusive use case. The pairs are returned
 * in a new dictionary keyed by device id, so each call creates fresh view models.
 */
using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public class DriveDiagnosticScanViewModelsProvider : IDriveDiagnosticScanViewModelsProvider
    {
        private IShowDiagnosticScanUseCase _showDiagnosticScanUseCase;
        private Func<uint, DiagnosticScanType, IExclusiveRunnableUseCase, IDiagnosticScanViewModel> _diskDiagnosticScanViewModelCreator;

        public DriveDiagnosticScanViewModelsProvider(
            IShowDiagnosticScanUseCase showDiagnosticScanUseCase,
            Func<uint, DiagnosticScanType, IExclusiveRunnableUseCase, IDiagnosticScanViewModel> diagnosticScanViewModelCreator)
        {
            ArgumentNullException.ThrowIfNull(showDiagnosticScanUseCase);
            ArgumentNullException.ThrowIfNull(diagnosticScanViewModelCreator);
            _showDiagnosticScanUseCase = showDiagnosticScanUseCase;
            _diskDiagnosticScanViewModelCreator = diagnosticScanViewModelCreator;
        }

        public IDictionary<uint, (IDiagnosticScanViewModel, IDiagnosticScanViewModel)> GetDriveDiagnosticScanViewModels()
        {
            Dictionary<uint, (IDiagnosticScanViewModel, IDiagnosticScanViewModel)> diagnosticScanViewModelsPerDevice = new ();

            List<(uint, IDictionary<DiagnosticScanType, IExclusiveRunnableUseCase>)> exclusiveFeatureUseCasesPerType = new ();
            // Fills the list in place. If it adds nothing, an empty dictionary is returned.
            _showDiagnosticScanUseCase.PopulateDiagnosticScanUseCases(exclusiveFeatureUseCasesPerType);

            foreach (var (deviceId, featureUseCases) in exclusiveFeatureUseCasesPerType)
            {
                // The indexer throws KeyNotFoundException if a device's dictionary lacks the Short
                // kind or the Extended kind.
                var quickScanViewModel = _diskDiagnosticScanViewModelCreator(deviceId, DiagnosticScanType.Short, featureUseCases[DiagnosticScanType.Short]);
                var extendedScanViewModel = _diskDiagnosticScanViewModelCreator(deviceId, DiagnosticScanType.Extended, featureUseCases[DiagnosticScanType.Extended]);

                // Add throws ArgumentException if the same device id appears twice in the list.
                diagnosticScanViewModelsPerDevice.Add(deviceId, (quickScanViewModel, extendedScanViewModel));
            }

            return diagnosticScanViewModelsPerDevice;
        }
    }
}

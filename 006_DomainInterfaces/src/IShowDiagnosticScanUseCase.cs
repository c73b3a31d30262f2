/*
 * Fills a caller-supplied list with runnable scans keyed by scan type for each device number.
 */
using System.Collections.Generic;

namespace Domain.Interfaces
{
    public interface IShowDiagnosticScanUseCase
    {
        bool PopulateDiagnosticScanUseCases(List<(uint, IDictionary<DiagnosticScanType, IExclusiveRunnableUseCase>)> diagnosticScanFeatureRunners);
    }
}

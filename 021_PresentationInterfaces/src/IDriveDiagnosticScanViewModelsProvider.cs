/*
 * Supplies per-drive diagnostic scan view models as a quick and an extended test pair, keyed by
 * uint.
 */
using System.Collections.Generic;

namespace Presentation.Interfaces
{
    public interface IDriveDiagnosticScanViewModelsProvider
    {
        IDictionary<uint, (IDiagnosticScanViewModel quickTestVM, IDiagnosticScanViewModel extendedTestVM)> GetDriveDiagnosticScanViewModels();
    }
}

/*
 * Diagnostic scan feature: a runnable, exclusive feature reporting its visual status and scan
 * type.
 */
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IDiagnosticScanViewModel : IFeatureRunnerViewModelBase, IExclusiveFeatureViewModel
    {
        DiagnosticScanVisualStatus VisualStatus { get; }
        DiagnosticScanType ScanType { get; }
    }
}

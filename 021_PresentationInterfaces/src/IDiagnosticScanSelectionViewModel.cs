/*
 * Diagnostic scan picker: holds a replaceable scan view model, the last scan result, a pass
 * message and whether a scan is running.
 */
using System.ComponentModel;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IDiagnosticScanSelectionViewModel : INotifyPropertyChanged
    {
        IDiagnosticScanViewModel DiskDiagnosticScanViewModel { get; set; }
        IDiagnosticScanResultDto DiagnosticScanLastResult { get; }
        string PassMsg { get; }
        bool IsRunning { get; }
    }
}

/*
 * States a diagnostic scan view can show, including another feature running.
 */
namespace Presentation.Interfaces
{
    public enum DiagnosticScanVisualStatus
    {
        NotRunning,
        Running,
        Completed,
        Stopped,
        Faulted,
        Failed,
        Unknown,
        OtherFeatureIsRunning
    }
}

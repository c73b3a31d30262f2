using System.Threading.Tasks;

namespace Domain.DataInterfaces
{
    /// <summary>
    /// A long-running drive feature (scan, trim, erase, ...). Execute runs it to the end; the
    /// flags and Progress can be polled meanwhile.
    /// </summary>
    public interface IRunningFeature
    {
        bool CanEnable { get; }
        bool IsRunning { get; }
        bool IsComplete { get; }
        bool IsCanceled { get; }
        bool Pass { get; }
        /// <summary>
        /// Percent, 0 to 100.
        /// </summary>
        int Progress { get; }
        int StatusCategory { get; }
        int StatusCode { get; }
        string GetFeatureName();
        Task Execute();
        void Cancel();
    }
}

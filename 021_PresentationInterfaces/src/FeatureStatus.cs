namespace Presentation.Interfaces
{
    public enum FeatureStatus
    {
        Ready,
        NotStarted,
        Started,
        InProgress,
        Running,
        NotRunning,
        Completed,
        Success,
        Failed,
        Failure,
        Faulted,
        Canceled,
        ManuallyCanceled,
        Stopped,
        NotSupported,
        ProgramError,
        Unknown,
        Restore,
        RestoreFailed,
        CleanInvalid,
        CleanFailed,
        CleanSuccess
    }
}

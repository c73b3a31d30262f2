namespace Presentation.Interfaces
{
    /// <summary>
    /// State of a feature run shown by a feature view model. Several names stand for one state,
    /// because each feature view names the states in its own words: a scan that is Running is the
    /// same as a run InProgress or Started, Completed is Success, Failure is Failed, Stopped (by
    /// the user) is ManuallyCanceled, Faulted is ProgramError, NotStarted and NotRunning are Ready,
    /// and a write-cache flush's CleanSuccess and CleanFailed are Success and Failed.
    /// </summary>
    public enum FeatureStatus
    {
        Ready,
        NotStarted = Ready,
        NotRunning = Ready,
        InProgress,
        Started = InProgress,
        Running = InProgress,
        Success,
        Completed = Success,
        Failed,
        Failure = Failed,
        Canceled,
        ManuallyCanceled,
        Stopped = ManuallyCanceled,
        ProgramError,
        Faulted = ProgramError,
        NotSupported,
        Unknown,
        Restore,
        RestoreFailed,
        CleanInvalid,
        CleanFailed = Failed,
        CleanSuccess = Success
    }
}

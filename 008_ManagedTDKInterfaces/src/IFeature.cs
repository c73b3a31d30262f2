/*
 * Contract every feature implements: read-write status flags, progress, a StatusBase result,
 * execute and cancel, and started and stopped events. The interface exposes events only for start
 * and stop.
 */
namespace ManagedTDK.Interfaces
{
      // Define a delegate for the event
    public delegate void StartedHandler(object sender);
    public delegate void StatusHandler(int category, int code);
    public delegate void StoppedHandler(object sender);
    public delegate void ProgressHandler(int percentage);
    
    /// <summary>
    /// Every property has both get and set, so callers as well as implementers can change a
    /// feature's state.
    /// </summary>
    public interface IFeature
    {
        bool Alert
        {
            get;
            set;
        }
        bool CanEnable
        {
            get;
            set;
        }
        bool Dropped
        {
            get;
            set;
        }
        bool Fail
        {
            get;
            set;
        }
        bool IsCanceled
        {
            get;
            set;
        }
        bool IsComplete
        {
            get;
            set;
        }
        bool IsRunning
        {
            get;
            set;
        }
        bool Pass
        {
            get;
            set;
        }
        int Progress
        {
            get;
            set;
        }
        bool ShowFeature
        {
            get;
            set;
        }
        StatusBase Status
        {
            get;
            set;
        }

        void cancel();
        void execute();
        event StartedHandler StartedEvent;
        event StoppedHandler StoppedEvent;
    }
}

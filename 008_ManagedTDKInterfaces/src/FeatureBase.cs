/*
 * Shared state and event plumbing for every feature. The IFeature flags, progress and status are
 * stored as plain fields with no checks. execute and cancel are left to subclasses, which call
 * OnStarted and OnStopped to tell subscribers when work begins and ends. Nothing here sets the
 * flags itself, so keeping IsRunning, IsComplete and the result flags consistent is up to each
 * subclass.
 */
namespace ManagedTDK.Interfaces
{
    public abstract class FeatureBase : IFeature
    {
        // Properties implementing IFeature interface
        #region Properties
        bool canEnable;
        bool isCanceled;
        bool isComplete;
        bool isRunning;
        int progress;
        StatusBase status;
        /// <summary>
        /// Alert, Pass, Fail, Dropped and ShowFeature start false explicitly; the other flags,
        /// Progress and Status rely on field defaults (false, 0 and null).
        /// </summary>
        bool alert = false;
        bool pass = false;
        bool fail = false;
        bool dropped = false;
        bool showFeature = false;

        // Define the event
        public event StartedHandler StartedEvent;
        public event StoppedHandler StoppedEvent;

        /// <summary>
        /// Empty and virtual so subclasses can override it; FeatureBase itself holds nothing to
        /// release.
        /// </summary>
        public virtual void Dispose()
        {
        }

        public bool CanEnable
        {
            get { return canEnable; }
            set { canEnable = value;  }
        }

        public bool IsCanceled
        {
            get { return isCanceled; }
            set { isCanceled = value; }
        }

        public bool IsComplete
        {
            get { return isComplete; }
            set { isComplete = value; }
        }

        public bool IsRunning
        {
            get { return isRunning; }
            set { isRunning = value; }
        }

        public int Progress
        {
            get { return progress; }
            set { progress = value;  }
        }

        public StatusBase Status
        {
            get { return status; }
            set { status = value; }
        }
        public bool Alert
        {
            get { return alert; }
            set { alert = value; }
        }
        public bool Pass
        {
            get { return pass; }
            set { pass = value; }
        }
        public bool Fail
        {
            get { return fail; }
            set { fail = value; }
        }
        public bool Dropped
        {
            get { return dropped; }
            set { dropped = value; }
        }
        public bool ShowFeature
        {
            get { return showFeature; }
            set { showFeature = value; }
        }
        #endregion
        // Methods implementing IFeature interface
        #region Methods
        public abstract void execute();
        public abstract void cancel();
        /// <summary>
        /// Raises StartedEvent synchronously with this feature as the sender; with no subscribers,
        /// the null check skips the call.
        /// </summary>
        protected void OnStarted()
        {
            if (StartedEvent != null)
            {
                // Raise the event
                StartedEvent(this);
            }
        }
        protected void OnStopped()
        {
            if (StoppedEvent != null)
            {
                // Raise the event
                StoppedEvent(this);
            }
        }
        #endregion
    }
}

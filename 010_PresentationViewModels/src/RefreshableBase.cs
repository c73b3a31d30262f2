using Domain.Interfaces;

namespace Presentation.ViewModels
{
    /// <summary>
    /// Base for view models that reload their data on every rescan. A rescan event runs UpdateAsync;
    /// IsUpdating is true from the event until UpdateAsync has finished, so callers can wait for it.
    /// </summary>
    public abstract class RefreshableBase : NotifyPropertyChanged
    {
        protected IEventNotifier _eventNotifier;
        private bool _isUpdating;

        protected RefreshableBase(IEventNotifier eventNotifier)
        {
            ArgumentNullException.ThrowIfNull(eventNotifier);

            _eventNotifier = eventNotifier;
            _eventNotifier.RescanOccured += OnRescanOccured;
        }

        public bool IsUpdating
        {
            get => _isUpdating;
            private set
            {
                if (value != _isUpdating)
                {
                    _isUpdating = value;
                    OnPropertyChanged(nameof(IsUpdating));
                }
            }
        }

        protected abstract Task UpdateAsync();

        protected abstract void GetData();

        /// <summary>
        /// IsUpdating is set before the first await, so it is already true when the rescan event
        /// returns to whoever raised it.
        /// </summary>
        private async void OnRescanOccured(object sender, EventArgs e)
        {
            IsUpdating = true;
            try
            {
                await UpdateAsync();
            }
            finally
            {
                IsUpdating = false;
            }
        }
    }
}

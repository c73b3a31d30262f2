using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    /// <summary>
    /// Holds the view model currently shown in a page area (the main page's section, or the page of
    /// the RAID wizard); SwitchContext replaces it and tells bindings.
    /// </summary>
    public class ContextSwitcher : NotifyPropertyChanged, IContextSwitcher
    {
        private object _context;

        public object Context
        {
            get => _context;
            private set
            {
                _context = value;
                OnPropertyChanged(nameof(Context));
            }
        }

        public void SwitchContext(object context)
        {
            Context = context;
        }
    }
}

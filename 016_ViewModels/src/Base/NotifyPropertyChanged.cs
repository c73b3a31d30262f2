/*
 * Base for view models that implement INotifyPropertyChanged; subclasses call OnPropertyChanged
 * from setters, and the caller's member name becomes the property name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ViewModels.Base
{
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

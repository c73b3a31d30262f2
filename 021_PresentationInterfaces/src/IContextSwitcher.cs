/*
 * Holds one current context object that SwitchContext replaces, and notifies property changes.
 */
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface IContextSwitcher : INotifyPropertyChanged
    {
        object Context { get; }
        void SwitchContext(object context);
    }
}

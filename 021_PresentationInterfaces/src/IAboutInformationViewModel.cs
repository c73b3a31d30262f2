/*
 * About view model exposing the product name and an updating flag, with property change
 * notifications.
 */
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface IAboutInformationViewModel : INotifyPropertyChanged
    {
        bool IsUpdating { get; }
        string ProductName { get; }
    }
}

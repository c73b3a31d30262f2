/*
 * Smart data screen: an observable list of entries, a settable input text and AllHidden flag, and
 * PerformSave, which takes a path and a list and returns a bool.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface ISmartInformationViewModel : INotifyPropertyChanged
    {
        ObservableCollection<ISmartViewModel> SmartViewModelList { get; }
        bool PerformSave(string path, List<ISmartViewModel> smartData);
        string InputText { get; set; }
        bool AllHidden { get; set; }
    }
}

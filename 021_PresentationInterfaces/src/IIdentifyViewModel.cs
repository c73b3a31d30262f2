/*
 * Declares the identify screen: the item list, a view-set input text and identify type, an
 * AllHidden flag, saving to a path, and a call that shows all items again.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface IIdentifyViewModel : INotifyPropertyChanged
    {
        string InputText { get; set; }
        bool AllHidden { get; set; }
        ObservableCollection<IIdentifyItemViewModel> DiskOrControllerItems { get; }
        string SelectedIdentifyType { get; set; }
        void PerformSave(string path);
        void MakeAllVisible();
    }
}

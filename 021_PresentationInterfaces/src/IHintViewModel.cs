/*
 * Declares a view model for one file or folder entry, with read-only text details, a settable
 * selection flag and an awaitable folder size calculation.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace Presentation.Interfaces
{
    public interface IHintViewModel : INotifyPropertyChanged
    {
        string Size { get; }
        string Path { get; }
        string Name { get; }
        bool IsFolder { get; }
        string Extension { get; }
        bool IsSelected { get; set; }
        Task CalculateFolderSize();
    }
}

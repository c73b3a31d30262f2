/*
 * Holds a settable RAID volume name; it does not include INotifyPropertyChanged.
 */
namespace Presentation.Interfaces
{
    public interface IRaidInfoViewModel
    {
        string VolumeName { get; set; }
    }
}

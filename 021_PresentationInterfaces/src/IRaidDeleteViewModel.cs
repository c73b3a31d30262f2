/*
 * Delete view model naming one RAID volume by a string id.
 */
using System.ComponentModel;

namespace Presentation.Interfaces
{
    public interface IRaidDeleteViewModel : INotifyPropertyChanged
    {
        string RaidId { get; }
    }
}

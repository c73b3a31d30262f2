/*
 * Page for creating a RAID volume: CreateRaidAsync runs the creation, while status, progress,
 * selected type, image path and a settable theme feed the view.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IRaidMigrationViewModel : IPageable, INotifyPropertyChanged
    {
        Task CreateRaidAsync();
        VisualRaidMigrationStatus VisualRaidMigrationStatus { get; }
        string ImagePath { get; }
        int MigrationProgress { get; }
        RaidType SelectedRaidType { get; }
        ThemeSetting Theme { get; set; }
    }
}

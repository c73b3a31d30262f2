/*
 * Declares the top-level view model: the child view models for drives, system, RAID and about
 * information, and the context switcher and event notifier. Temperature unit and theme each come
 * as a list of choices plus a settable selection. The toolkit update state is a settable
 * VisualStatus and a read-only postponed flag with its command, and async calls set that status,
 * rescan and update the toolkit.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface IMainViewModel : INotifyPropertyChanged
    {
        IContextSwitcher ContextSwitcher { get; }
        IAboutInformationViewModel AboutInformationViewModel { get; }
        IDriveContainerViewModel DiskContainerViewModel { get; }
        ISystemContainerViewModel SystemContainerViewModel { get; }
        IRaidContainerViewModel RaidContainerVm { get; }
        List<TemperatureUnit> PossibleTemperatureUnits { get; }
        TemperatureUnit SelectedTemperatureUnit { get; set; }
        List<ThemeSetting> PossibleThemeSettings { get; }
        ThemeSetting SelectedThemeSetting { get; set; }
        IEventNotifier EventNotifier { get; }
        MainViewModelVisualStatus VisualStatus { get; set; }
        bool IsToolkitUpdatePostponed { get; }
        ICommand PostponeToolkitUpdateCommand { get; }
        Task SetVisualStatusAsync();
        Task RescanAsync();
        Task UpdateToolkitAsync();
    }
}

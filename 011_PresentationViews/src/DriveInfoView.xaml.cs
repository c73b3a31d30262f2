using System.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Presentation.Interfaces;
using Presentation.ViewModels;

namespace Presentation.Views;

public sealed partial class DriveInfoView : Page, INotifyPropertyChanged
{
    private DriveViewModel _driveInfoViewModel;

    public DriveInfoView()
    {
        // Named elements such as HmbTb and DriveType stay null until this runs.
        InitializeComponent();
        Loaded += DriveInfoView_Loaded;
    }

    /// <summary>
    /// The drive whose read and write counters feed the transfer-speed chart. The counters are on
    /// the view model's class, not on IDriveViewModel.
    /// </summary>
    public DriveViewModel DriveInfoViewModel
    {
        get => _driveInfoViewModel;
        set
        {
            _driveInfoViewModel = value;
            // Assigned only on Loaded, so the OneWay x:Bind bindings are told to read it again.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    private void DriveInfoView_Loaded(object sender, RoutedEventArgs e)
    {
        // DataContext must implement IDriveFeaturesViewModel or the cast throws.
        DriveInfoViewModel = (DriveViewModel)((IDriveFeaturesViewModel)DataContext).DriveInfoViewModel;
    }
}

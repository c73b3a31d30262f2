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
        DataContextChanged += DriveInfoView_DataContextChanged;
    }

    /// <summary>
    /// The drive the page shows: its partitions, read and write counters, temperature, health and
    /// life remaining. The counters, health and temperature are on the view model's class, not on
    /// IDriveViewModel.
    /// </summary>
    public DriveViewModel DriveInfoViewModel
    {
        get => _driveInfoViewModel;
        set
        {
            _driveInfoViewModel = value;
            // Assigned once the page is given its drive, so the OneWay x:Bind bindings are told to
            // read it again.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// The page takes its drive as it enters the tree, before its controls load: the temperature
    /// control reads its view model, the health control its value and the capacity control its
    /// partitions when they load.
    /// </summary>
    private void DriveInfoView_DataContextChanged(FrameworkElement sender, DataContextChangedEventArgs args)
    {
        if (args.NewValue is IDriveFeaturesViewModel driveFeaturesViewModel)
        {
            DriveInfoViewModel = (DriveViewModel)driveFeaturesViewModel.DriveInfoViewModel;
        }
    }
}

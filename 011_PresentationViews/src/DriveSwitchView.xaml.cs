using Microsoft.UI.Xaml.Controls;
using Presentation.Interfaces;

namespace Presentation.Views;

public sealed partial class DriveSwitchView : Page
{
    public DriveSwitchView()
    {
        // Builds the page from its XAML; keep it before other constructor code.
        InitializeComponent();

        // The collapsed drive and the drive's features show the parts of the drive the page is given.
        DataContextChanged += (sender, args) =>
        {
            var driveSwitchViewModel = args.NewValue as IDriveSwitchViewModel;
            CollapsedView.DataContext = driveSwitchViewModel?.DriveInfoCollapsedViewModel;
            FeaturesView.DataContext = driveSwitchViewModel?.DriveFeaturesViewModel;
        };
    }
}

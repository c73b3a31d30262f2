using Microsoft.UI.Xaml.Controls;

namespace Presentation.Views;

public sealed partial class DriveInfoView : Page
{
    public DriveInfoView()
    {
        // Named elements such as HmbTb and DriveType stay null until this runs.
        InitializeComponent();
    }
}

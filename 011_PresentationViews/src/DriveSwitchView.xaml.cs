using Microsoft.UI.Xaml.Controls;

namespace Presentation.Views;

public sealed partial class DriveSwitchView : Page
{
    public DriveSwitchView()
    {
        // Builds the page from its XAML; keep it before other constructor code.
        InitializeComponent();
    }
}

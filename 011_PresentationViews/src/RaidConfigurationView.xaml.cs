using Microsoft.UI.Xaml.Controls;

namespace Presentation.Views;

public sealed partial class RaidConfigurationView : Page
{
    /// <summary>
    /// The visual states for duplicated or invalid names disable CreateButton.
    /// </summary>
    public RaidConfigurationView()
    {
        InitializeComponent();
    }
}

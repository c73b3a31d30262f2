using Microsoft.UI.Xaml.Controls;
using Presentation.Interfaces;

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

    private void Back() => ((IRaidConfigurationViewModel)DataContext).BackCommand.Execute(null);

    /// <summary>
    /// The wizard's next step creates the volume.
    /// </summary>
    private void Create() => ((IRaidConfigurationViewModel)DataContext).NextCommand.Execute(null);
}

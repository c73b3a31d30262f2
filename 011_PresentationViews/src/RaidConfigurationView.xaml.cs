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

        // The list shows the members chosen in the wizard's earlier step, without their checkboxes.
        DataContextChanged += (sender, args) =>
            MemberList.ItemsSource = (args.NewValue as IRaidConfigurationViewModel)?.Members;
    }

    private void Back() => ((IRaidConfigurationViewModel)DataContext).BackCommand.Execute(null);

    /// <summary>
    /// The wizard's next step creates the volume.
    /// </summary>
    private void Create() => ((IRaidConfigurationViewModel)DataContext).NextCommand.Execute(null);
}

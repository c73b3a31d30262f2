using CommunityToolkit.WinUI.UI.Controls;
using Presentation.Interfaces;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Input;
using Domain.Utils;
using Presentation.ViewModels;

namespace Presentation.Views;

public sealed partial class RaidDeleteView
{
    public RaidDeleteView()
    {
        // Builds the consent checkbox, delete button and error bar declared in XAML.
        InitializeComponent();
    }

    /// <summary>
    /// RaidFeaturesView makes the page's DataContext the delete view model; DeleteRaidCommand is on
    /// its class, not its interface.
    /// </summary>
    private void DeleteRaid() => ((RaidDeleteViewModel)DataContext).DeleteRaidCommand.Execute(null);
}

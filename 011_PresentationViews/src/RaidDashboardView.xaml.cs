/*
 * When the page loads with a raid selected, scrolls the enclosing main scroll viewer toward that
 * raid's entry and then clears the selection. The offset is estimated from the list's rendered
 * height, assuming every raid row is the same height.
 */
using System;
using System.Linq;
using CommunityToolkit.WinUI.UI.Controls;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Navigation;
using Presentation.Interfaces;
using Presentation.Localization.Languages;

namespace Presentation.Views;

public sealed partial class RaidDashboardView
{
    public RaidDashboardView()
    {
        InitializeComponent();
        Loaded += RaidDashboardView_Loaded;
    }

    private void RaidDashboardView_Loaded(object sender, RoutedEventArgs e)
    {
        var raidDashboardVm = (IRaidDashboardViewModel)DataContext;

        if (raidDashboardVm.SelectedRaidId == null) return;

        var raidListHeight = RaidList.ActualHeight;

        var listOfVms = raidDashboardVm.RaidSwitchViewModels.ToList();

        var index = listOfVms.FindIndex(x => x.RaidFeaturesVm.RaidVm.RaidId == raidDashboardVm.SelectedRaidId);

        // Each row gets an equal share of the list height; with 600 pixels and 4 raids, index 2
        // gives 600 / 4 * 2 = 300.
        var listPosition = raidListHeight / listOfVms.Count() * index;

        var mainScrollViewer = (ScrollViewer)XamlHelpers.GetAncestor(this, "MainScrollViewer");

        mainScrollViewer.ChangeView(0d, listPosition, null);

        // Clearing the selection stops later reloads of the page from scrolling again.
        raidDashboardVm.SelectedRaidId = null;
    }
}

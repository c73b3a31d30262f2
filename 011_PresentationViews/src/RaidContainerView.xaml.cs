/*
 * Hosts the RAID screens as a navigation view whose tabs swap pages inside one frame. On load the
 * page takes its view model from DataContext, shows the dashboard and subscribes to the
 * dashboard's create-button event; if RAID is unsupported it shows the unsupported page instead
 * and collapses every tab. Each tab switch or create request navigates the frame first, then sets
 * the frame's DataContext to the matching child view model. After a tab switch, the page being
 * left has its memory cleared and a garbage collection is forced.
 */
using System;

using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Windows.Devices.Input;
using Windows.Foundation;
using Windows.UI.Popups;
using WinRT.Interop;
using Presentation.Interfaces;
using Presentation.ViewModels;

namespace Presentation.Views;

public sealed partial class RaidContainerView : Page
{
    /// <summary>
    /// Name of the tab now shown; starts as the dashboard tab, and lets ItemInvoked ignore clicks
    /// on the tab already open.
    /// </summary>
    private string _previousNavItemName;
    /// <summary>
    /// Null until Loaded runs, so the handlers below rely on Loaded having set it.
    /// </summary>
    private IRaidContainerViewModel? _raidContainerVm;

    public RaidContainerView()
    {
        InitializeComponent();
        Loaded += RaidContainerView_Loaded;
        _previousNavItemName = RaidDashBoardTab.Name;
    }

    private void RaidContainerView_Loaded(object sender, RoutedEventArgs e)
    {
        // The cast throws if DataContext is not an IRaidContainerViewModel.
        _raidContainerVm = (IRaidContainerViewModel)this.DataContext;
        RaidContainerFrame.Navigate(typeof(RaidDashboardView));
        RaidContainerFrame.DataContext = _raidContainerVm.RaidDashboardVm;

        // Lets the dashboard's create button open the creation wizard as if the create tab had
        // been chosen.
        _raidContainerVm.RaidDashboardVm.CreateButtonClicked += raidContainerVm_OpenCreateTabRequested;

        // With RAID unsupported, the unsupported page replaces the dashboard and no tab stays
        // visible to leave it.
        if(!_raidContainerVm.RaidUnsupportedVM.IsRaidSupported)
        {
            RaidContainerFrame.Navigate(typeof(RaidUnsupportedView));
            RaidContainerFrame.DataContext = _raidContainerVm.RaidUnsupportedVM;
            RaidDashBoardTab.Visibility = Visibility.Collapsed;

            // Hide all tabs.
            foreach (var child in RaidContainerNavigationViewCtrl.MenuItems)
            {
                ((NavigationViewItem)child).Visibility = Visibility.Collapsed;
            }
               
        }
        else
        {
            RaidContainerFrame.Navigate(typeof(RaidDashboardView));
            RaidContainerFrame.DataContext = _raidContainerVm.RaidDashboardVm;
        }

        
    }

    
    private void RaidContainerNavigation_ItemInvoked(NavigationView sender, NavigationViewItemInvokedEventArgs args)
    {
        NavigationViewItem invokedItem = (NavigationViewItem)args.InvokedItemContainer;

        // Don't switch if we're already on that tab.
        if (invokedItem.Name == _previousNavItemName)
        {
            return;
        }
        // Captured before Navigate replaces the frame's content, so the page being left can still
        // be cleared below.
        Microsoft.UI.Xaml.DependencyObject previousPageView = (RaidContainerFrame.Content! as DependencyObject)!;




        if (invokedItem == RaidDashBoardTab)
        {
            RaidContainerFrame.Navigate(typeof(RaidDashboardView));
            RaidContainerFrame.DataContext = _raidContainerVm!.RaidDashboardVm;
        }
        else if (invokedItem == CreateRaidTab)
        {
            RaidContainerFrame.Navigate(typeof(RaidWizardContainerView));
            // Clearing creation data before switching context makes the wizard start empty on each
            // visit.
            _raidContainerVm!.RaidTypeSelectionVm.ClearCreationData();
            _raidContainerVm!.RaidTypeSelectionVm.PageContextSwitcher.SwitchContext(_raidContainerVm!.RaidTypeSelectionVm);
            RaidContainerFrame.DataContext = _raidContainerVm.RaidTypeSelectionVm;
        }
        else if (invokedItem == RaidBootTab)
        {
            RaidContainerFrame.Navigate(typeof(RaidBootView));
            RaidContainerFrame.DataContext = _raidContainerVm!.RaidBootingVm;
        }
        _previousNavItemName = invokedItem.Name; // Update what nav item we were just on, for the check above.

        // Clean up the memory of the page we're leaving.
        XamlHelpers.ClearMemory(previousPageView);
        GC.Collect();
    }

    /// <summary>
    /// Handles the dashboard's create request with the same steps as the create-tab branch above,
    /// then selects the create tab so the navigation view shows where the user is.
    /// </summary>
    private void raidContainerVm_OpenCreateTabRequested(object? sender, System.EventArgs e)
    {
        _previousNavItemName = "CreateRaidTab";
        RaidContainerFrame.Navigate(typeof(RaidWizardContainerView));
        _raidContainerVm!.RaidTypeSelectionVm.ClearCreationData();
        _raidContainerVm!.RaidTypeSelectionVm.PageContextSwitcher.SwitchContext(_raidContainerVm!.RaidTypeSelectionVm);
        RaidContainerFrame.DataContext = _raidContainerVm!.RaidTypeSelectionVm;
        CreateRaidTab.IsSelected = true;
    }
}

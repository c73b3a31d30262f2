/*
 * Hosts a navigation menu whose items each map to a page type shown in a content frame. On load it
 * reopens the feature page type recorded in the view model, or shows the drive info page when none
 * is recorded. Each later menu click navigates to the mapped page, writes the new page type back
 * to the view model and passes the old page to a cleanup helper. The view model is read from
 * DataContext in the Loaded handler, and the click handler uses it after that.
 */
using Domain.Utils;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;

using Presentation.Interfaces;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Presentation.Views;
/// <summary>
/// Displays drive information.
/// </summary>
public sealed partial class DriveFeaturesView : Page
{
    /// <summary>
    /// Used both ways: looked up by item on click, and searched by page type on load to reselect
    /// the matching menu item.
    /// </summary>
    private Dictionary<NavigationViewItem, Type> _navigationItemsDict = new();
    private string? _previousNavItemName = null;
    /// <summary>
    /// Clicked items with these names return early without navigating.
    /// </summary>
    private string[] _topItems = new string[3] { "UtilitiesTab", "LanberoTab", "PerformanceTab" };
    private IDriveFeaturesViewModel? _featuresViewModel;

    public DriveFeaturesView()
    {
        this.InitializeComponent();

        _navigationItemsDict = new Dictionary<NavigationViewItem, Type>()
        {
            { DriveInfoTab,     typeof(DriveInfoView)           },
            { FirmwareTab,      typeof(FirmwareView)            },
            { DiagnosticScanTab, typeof(DiagnosticScanView)     },
            { SecureEraseTab,   typeof(SecureEraseView)         },
            { FastLaneTab,      typeof(FastLaneContainerView)   },
            { SmartTab,         typeof(SmartInformationView)    },
            { DriverUpdateTab,  typeof(DriverUpdateView)        },
            { TrimTab,          typeof(TrimView)                },
            { IdentifyTab,      typeof(IdentifyView)            },
            { UserOverProvisioningTab, typeof(UserOverProvisioningView) },
            { ClearWriteCacheTab, typeof(ClearWriteCacheView)       },
        };

        Loaded += DriveFeaturesView_Loaded;
    }

    private void DriveFeaturesView_Loaded(object sender, RoutedEventArgs e)
    {
        _featuresViewModel = (IDriveFeaturesViewModel)DataContext;

        if (_featuresViewModel.SelectedFeature != null)
        {
            //this is a bit hacky, but there isn't a great way to traverse down nav view items to find a child
            DriveFeatureNavigationViewCtrl.SelectedItem =  _navigationItemsDict.First(x => x.Value == _featuresViewModel.SelectedFeature).Key;

            DriveFeaturesContentFrame.Navigate(_featuresViewModel.SelectedFeature);
        }
        else
        {
            DriveFeaturesContentFrame.Navigate(typeof(DriveInfoView));
        }
    }

    private void DriveFeaturesNavigation_ItemInvoked(NavigationView sender, NavigationViewItemInvokedEventArgs args)
    {
        NavigationViewItem navigationViewItem = (NavigationViewItem)args.InvokedItemContainer;

        // clicked on the same item, no processing required
        // part of the injection nav item has a name of ""
        // it is only considered when listed in top Items
        if (navigationViewItem.Name == _previousNavItemName || navigationViewItem.Name == "" || _topItems.Any(y => y == navigationViewItem.Name))
        {
            return;
        }

        // Captured before navigating, because afterwards the frame's Content is the new page.
        var previousPage = (DependencyObject)DriveFeaturesContentFrame.Content;

        DriveFeaturesContentFrame.Navigate(_navigationItemsDict[navigationViewItem]);
        _previousNavItemName = navigationViewItem.Name;

        // Stored so the next load of this view reselects and reopens the same feature.
        _featuresViewModel.SelectedFeature = DriveFeaturesContentFrame.CurrentSourcePageType;

        XamlHelpers.ClearMemory(previousPage);
        GC.Collect();
    }

}

/*
 * Hosts a tabbed page that swaps sub-pages inside an inner frame, pairing each tab with one child
 * view model. On load it casts its DataContext to IRaidFeaturesViewModel and shows the info page
 * first. Each later tab click navigates the frame, sets the matching child view model as the
 * frame's DataContext, clears the old content and forces a garbage collection. The last tab name
 * is kept so a repeated click on the same tab does nothing.
 */
using System;
using CommunityToolkit.WinUI.UI.Controls;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Presentation.Interfaces;
using Presentation.ViewModels;
using Presentation.ViewModels.VolumeInfo;
using DataGrid = CommunityToolkit.WinUI.UI.Controls.DataGrid;
using Windows.Foundation;

namespace Presentation.Views
{
    public sealed partial class RaidFeaturesView : Page
    {
        //Fields

        //Ctrl for navigate
        private string _previousNavItemName;
        //Vm's
        private IRaidFeaturesViewModel _raidVolumeFeaturesVm;

        public RaidFeaturesView()
        {
            this.InitializeComponent();

            // The DataContext is not yet set in the constructor, so reading the view model waits
            // for Loaded.
            this.Loaded += RaidFeaturesView_Loaded;
        }

        private void RaidFeaturesView_Loaded(object sender, RoutedEventArgs e)
        {
            _raidVolumeFeaturesVm = (IRaidFeaturesViewModel)DataContext;

            //Add pages to Frame Navigation here bc DataContext has set after create
            RaidFeaturesFrame.Navigate(typeof(RaidInfoView));
            RaidFeaturesFrame.DataContext = _raidVolumeFeaturesVm.RaidVm;
        }

        //Navigation Handle
        private void RaidFeaturesNavigation_ItemInvoked(NavigationView sender, NavigationViewItemInvokedEventArgs args)
        {
            var selectedItemNav = (NavigationViewItem)args.InvokedItemContainer; //Selected Tab Item
            //Determine that item was clicked (get name tag) and don't navigate or recreate content if click on item
            //multiple times
            if (selectedItemNav.Name == _previousNavItemName)
            {
                // _previousNavItemName is still null after loading, so a first click on the info
                // tab navigates again rather than being skipped here.
                return;
            }

            // The old content is captured before Navigate replaces it, so it can still be cleared
            // afterwards.
            var content = (DependencyObject)RaidFeaturesFrame.Content;

            if (selectedItemNav == RaidInfoTab)
            {
                RaidFeaturesFrame.Navigate(typeof(RaidInfoView));
                RaidFeaturesFrame.DataContext = _raidVolumeFeaturesVm.RaidVm;
            }
            else if (selectedItemNav == RaidDeleteTab)
            {
                RaidFeaturesFrame.Navigate(typeof(RaidDeleteView));
                RaidFeaturesFrame.DataContext = _raidVolumeFeaturesVm.RaidDeleteVm;
            }
            else if (selectedItemNav == RaidRenameTab)
            {
                RaidFeaturesFrame.Navigate(typeof(RaidRenameView));
                RaidFeaturesFrame.DataContext = _raidVolumeFeaturesVm.RaidRenameVm;
            }

            //Set prev Assigned item name
            _previousNavItemName = selectedItemNav.Name;

            XamlHelpers.ClearMemory(content);

            //Call garbage collector
            GC.Collect();
        }
    }
}

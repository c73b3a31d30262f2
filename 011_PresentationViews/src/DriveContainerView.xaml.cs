/*
 * Code-behind for a page that lists drive switches and, once loaded, scrolls the enclosing main
 * scroll viewer to the drive the view model marks as selected. Setting the DataContext binds the
 * list to the view model's collection. The Loaded handler reads that same view model, finds the
 * selected drive's position, scrolls there and then clears the selection.
 */
using Presentation.Interfaces;
using System;
using System.Numerics;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Composition;
using Windows.UI;
using Windows.Foundation;
using Microsoft.UI.Input;
using Microsoft.UI;
using Microsoft.UI.Xaml.Input;
using System.Linq;
using Presentation.ViewModels;
using System.Timers;
using Microsoft.UI.Dispatching;
using Domain.Interfaces;
using Presentation.Localization.Languages;
using Microsoft.UI.Xaml.Controls.Primitives;

namespace Presentation.Views;

public sealed partial class DriveContainerView : Page
{
    public DriveContainerView()
    {
        InitializeComponent();

        // The list shows the drives of the view model the page is given.
        DataContextChanged += (sender, args) =>
            DriveList.ItemsSource = (args.NewValue as IDriveContainerViewModel)?.DriveSwitchViewModelList;

        Loaded += delegate (object sender, RoutedEventArgs e)
        {
            if (DataContext is IDriveContainerViewModel driveContainerViewModel
                && driveContainerViewModel.SelectedDeviceNumber is not null)
            {
                double scrollHeight = DriveList.ActualHeight;
                int index = driveContainerViewModel.DriveSwitchViewModelList.ToList()
                    .FindIndex(x => x.DriveInfoCollapsedViewModel.StorageDeviceViewModel.DeviceNumber
                        == driveContainerViewModel.SelectedDeviceNumber);
                // Each item counts as an equal share of the list height: a 600-pixel list with 6
                // items and index 2 gives an offset of 200.
                double offset = scrollHeight / DriveList.Items.Count() * index;

                ScrollViewer mainScrollViewer = (ScrollViewer)XamlHelpers.GetAncestor(this, "MainScrollViewer");
                mainScrollViewer.ChangeView(0, offset, null);

                // Clearing the selection stops a later Loaded event from scrolling again.
                driveContainerViewModel.SelectedDeviceNumber = null;
            }
        };
    }
}

/*
 * Hosts a navigation view whose tabs each load a view type into ContentFrame and switch the shared
 * context switcher to the matching view model. It also applies the theme setting, runs rescans
 * behind a spinner dialog, and offers a toolkit update dialog. The constructor either shows the
 * critical error panel or wires everything up and opens the drives tab. _previousNavItemName
 * records the tab on screen, so every navigation path must update it. The update dialog is rebuilt
 * by CreateUpdateDialog each time it is opened, on page load or from the update button, and then
 * shown.
 */
using System;
using CommunityToolkit.WinUI.UI.Controls;
using Domain.Interfaces;
using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Presentation.Interfaces;
using Presentation.Localization;
using Presentation.ViewModels;
using Presentation.Views.Infos;
using Windows.Foundation;

namespace Presentation.Views;

public sealed partial class MainPage : Page
{
    /// <summary>
    ///     Main application window object. Used to replicate theme across all XAML elements (popups etc.)
    /// </summary>
    private Window _window;

    /// <summary>
    /// Supplies the localized strings and the download URL used by the update dialogs.
    /// </summary>
    private IResourceFetcher _resourceFetcher;

    private PopupContentDialog _toolkitUpdatePopup;
    /// <summary>
    /// Compared in NavigationView_ItemInvoked so that clicking the tab already shown does nothing.
    /// </summary>
    private string _previousNavItemName;
    public IContextSwitcher ContextSwitcher { get; set; }
    public IMainViewModel MainViewModel { get; private set; }

#region Constructor
    public MainPage(IMainViewModel mainViewModel, Window window)
    {
        InitializeComponent();
        _window = window;
        _resourceFetcher = InstanceProvider<IResourceFetcher>.Instance;

        // With no view model the page shows only the error panel and returns early, leaving
        // ContextSwitcher and MainViewModel unset and subscribing no events.
        if (mainViewModel is null)
        {
            // Critical fail
            CriticalErrorPanel.Visibility = Visibility.Visible;
            NavigationViewCtrl.Visibility = Visibility.Collapsed;
            return;
        }

        ContextSwitcher = mainViewModel.ContextSwitcher;
        MainViewModel = mainViewModel;
        // The drives view model is made current to match the DriveContainerView navigated to
        // below.
        ContextSwitcher.SwitchContext(MainViewModel.DiskContainerViewModel);

        CriticalErrorPanel.Visibility = Visibility.Collapsed;
        NavigationViewCtrl.Visibility = Visibility.Visible;

        MainViewModel.EventNotifier.GoToDriveOccured += OnGoToDriveOccured;

        ContentFrame.Navigate(typeof(DriveContainerView));
        // Recording the drives tab as current makes a first click on Drives a no-op.
        _previousNavItemName = DrivesTab.Name;
        ChangeThemeSetting(MainViewModel.SelectedThemeSetting);
    }
#endregion

#region PublicMethods
    /// <summary>
    /// Lets outer code size the scroll viewer.
    /// </summary>
    public void SetScrollViewerHeight(double height)
    {
        MainScrollViewer.Height = height;
    }
#endregion

#region EventHandlers
    private void NavigationView_ItemInvoked(NavigationView sender, NavigationViewItemInvokedEventArgs args)
    {
        // Assumes the invoked container is a NavigationViewItem; the cast throws otherwise.
        var navItemInvoked = (NavigationViewItem)args.InvokedItemContainer;
        
        // Stops any re-renders in case we selected the same nav menu item
        if (navItemInvoked.Name == _previousNavItemName)
        { 
            return;
        }

        // Captured before navigating so the old view can be cleared once it is replaced.
        var oldElement = ContentFrame.Content as DependencyObject;
        
        // Each branch pairs a view type with its view model, navigating first and then switching
        // context.
        if (navItemInvoked == SystemTab)
        {
            ContentFrame.Navigate(typeof(SystemContainerView));
            ContextSwitcher.SwitchContext(MainViewModel.SystemContainerViewModel);
        }
        else if (navItemInvoked == DrivesTab)
        {
            ContentFrame.Navigate(typeof(DriveContainerView));
            ContextSwitcher.SwitchContext(MainViewModel.DiskContainerViewModel);
        }
        else if (navItemInvoked == RaidTab)
        {
            ContentFrame.Navigate(typeof(RaidContainerView));
            ContextSwitcher.SwitchContext(MainViewModel.RaidContainerVm);
        }
        else if (navItemInvoked == AboutInfoTab)
        {
            ContentFrame.Navigate(typeof(AboutInformationView));
            ContextSwitcher.SwitchContext(MainViewModel.AboutInformationViewModel);
        }

        // Save for the next click
        _previousNavItemName = navItemInvoked.Name;   
        
        // Clears the replaced view and forces a collection so its memory is released right away.
        XamlHelpers.ClearMemory(oldElement);
        GC.Collect();
    }

    /// <summary>
    /// Opens the drives tab for the given device from outside the navigation view. The device
    /// number is set before navigating, and the tab selection and _previousNavItemName are updated
    /// by hand because ItemInvoked is not raised here.
    /// </summary>
    private void OnGoToDriveOccured(object sender, uint selectedDeviceNumber)
    {
        MainViewModel.DiskContainerViewModel.SelectedDeviceNumber = selectedDeviceNumber;
        
        NavigationViewCtrl.SelectedItem = DrivesTab;
        ContentFrame.Navigate(typeof(DriveContainerView));
        ContextSwitcher.SwitchContext(MainViewModel.DiskContainerViewModel);
        
        _previousNavItemName = DrivesTab.Name;
    }
#endregion    

#region PrivateMethods
    /// <summary>
    /// Casts ThemeSetting straight to ElementTheme, so both enums must share numeric values.
    /// Setting it on the window content makes the theme apply to the whole window.
    /// </summary>
    private void ChangeThemeSetting(ThemeSetting newTheme)
    {
        ((FrameworkElement)_window.Content).RequestedTheme = (ElementTheme)newTheme;
    }
#endregion

#region EventHandlers
    private void SelectedThemeChanged(object sender, SelectionChangedEventArgs e)
    {
        // Reads the theme from the view model, which the selection control is expected to have
        // updated already.
        ChangeThemeSetting(MainViewModel.SelectedThemeSetting);
    }
    /// <summary>
    /// Runs a rescan with a spinner dialog in front of it. Exceptions are logged rather than
    /// rethrown because the method is async void, and the spinner is hidden and the button
    /// re-enabled whether or not the rescan failed.
    /// </summary>
    private async void PerformRescanAsync()
    {
        // Button is usually blocked during task anyway but just in case
        RescanButton.IsEnabled = false;

        var spinningRing = new SpinningRingContentDialog();
        spinningRing.XamlRoot = Content.XamlRoot;
        // The dialog task is discarded so the rescan below runs while the spinner is still open.
        _ = spinningRing.ShowAsync();
        try
        {
            await MainViewModel.RescanAsync();
        }
        catch (Exception ex)
        {
            InstanceProvider<ILogger>.Instance.Error($"Exception throw at rescan: {ex}");
        }
        spinningRing.Hide();

        RescanButton.IsEnabled = true;
    }
    /// <summary>
    /// On load, refreshes the update status and opens the update dialog only when an update is
    /// recommended or required and the user has not postponed it.
    /// </summary>
    private async void MainWindowLoaded(object sender, RoutedEventArgs e)
    {
        var logger = InstanceProvider<ILogger>.Instance;
        try
        {
            logger.Info("MainWindowLoaded: Checking for Toolkit update:");
            await MainViewModel.SetVisualStatusAsync();
            
            if ((MainViewModel.VisualStatus == MainViewModelVisualStatus.RecommendedUpdateAvailable
                || MainViewModel.VisualStatus == MainViewModelVisualStatus.ManualUpdateRequired)
                && !MainViewModel.IsToolkitUpdatePostponed)
            {
                CreateUpdateDialog();
                await _toolkitUpdatePopup.ShowAsync();
            }
        }
        catch (Exception ex)
        {
            logger.Error($"Exception throw at Window loaded handler: {ex}");
        }
    }

    /// <summary>
    /// The button ignores postponement and always opens the dialog when an update exists; otherwise
    /// it toggles the teaching tip.
    /// </summary>
    private async void ToolkitUpdateBtn_Click(object sender, RoutedEventArgs e)
    {
        if (MainViewModel.VisualStatus == MainViewModelVisualStatus.RecommendedUpdateAvailable
                || MainViewModel.VisualStatus == MainViewModelVisualStatus.ManualUpdateRequired)
        {
            CreateUpdateDialog();
            await _toolkitUpdatePopup.ShowAsync();
        }
        else
        {
            ToolkitUpdateTeachingTip.IsOpen = !ToolkitUpdateTeachingTip.IsOpen;
        }
    }

    /// <summary>
    /// A required manual update gets the link dialog; any other status gets the standard dialog
    /// with the confirm checkbox.
    /// </summary>
    private void CreateUpdateDialog()
    {
        if (MainViewModel.VisualStatus == MainViewModelVisualStatus.ManualUpdateRequired)
        {
            CreateManualInstallDialog();
        }
        else
        {
            CreateStandardDialog();
        }
    }

    /// <summary>
    /// Builds a dialog that only shows the download link, with a tooltip repeating the URL. Its
    /// primary button just closes the dialog, and its close button runs the postpone command.
    /// </summary>
    private void CreateManualInstallDialog()
    {
        var installManuallyHyperLink = new HyperlinkButton
        {
            NavigateUri = new Uri(_resourceFetcher.Fetch(ResourceKeys.ToolkitUpdateDownloadURL)),
            Content = _resourceFetcher.Fetch(ResourceKeys.ToolkitUpdateInternetLink),
            Style = Application.Current.Resources["BaseLinkButtonStyle"] as Style
        };
        var toolTip = new ToolTip
        {
            Content = _resourceFetcher.Fetch(ResourceKeys.ToolkitUpdateDownloadURL)
        };
        ToolTipService.SetToolTip(installManuallyHyperLink, toolTip);

        _toolkitUpdatePopup = new PopupContentDialog();
        _toolkitUpdatePopup.Name = "ToolkitUpdatePopup";
        // A ContentDialog needs a XamlRoot before ShowAsync can display it.
        _toolkitUpdatePopup.XamlRoot = XamlRoot;
        _toolkitUpdatePopup.Style = Application.Current.Resources["CustomContentDialog"] as Style;
        _toolkitUpdatePopup.Title = _resourceFetcher.Fetch(ResourceKeys.Information);
        _toolkitUpdatePopup.Content = installManuallyHyperLink;
        _toolkitUpdatePopup.PrimaryButtonText = _resourceFetcher.Fetch(ResourceKeys.OpenInternetLink);
        _toolkitUpdatePopup.PrimaryButtonClick += ToolkitUpdatePopup_CloseClick;
        _toolkitUpdatePopup.CloseButtonText = _resourceFetcher.Fetch(ResourceKeys.Close);
        _toolkitUpdatePopup.CloseButtonCommand = MainViewModel.PostponeToolkitUpdateCommand;
        // Copies the page's current theme onto the dialog.
        _toolkitUpdatePopup.RequestedTheme = ((FrameworkElement)this).ActualTheme;   
    }

    /// <summary>
    /// Builds a dialog whose primary button starts the update. That button is enabled only while
    /// the confirm checkbox is ticked, and the close button runs the postpone command.
    /// </summary>
    private void CreateStandardDialog()
    {
        _toolkitUpdatePopup = new PopupContentDialog();
        _toolkitUpdatePopup.Name = "ToolkitUpdatePopup";
        _toolkitUpdatePopup.XamlRoot = XamlRoot;
        _toolkitUpdatePopup.Style = Application.Current.Resources["CustomContentDialog"] as Style;
        _toolkitUpdatePopup.Title = _resourceFetcher.Fetch(ResourceKeys.Information);
        _toolkitUpdatePopup.PrimaryButtonText = _resourceFetcher.Fetch(ResourceKeys.UpdateToolkit);
        _toolkitUpdatePopup.PrimaryButtonClick += ToolkitUpdatePopup_PrimaryButtonClick;
        _toolkitUpdatePopup.CloseButtonText = _resourceFetcher.Fetch(ResourceKeys.Close);
        _toolkitUpdatePopup.CloseButtonCommand = MainViewModel.PostponeToolkitUpdateCommand;

        var checkBox = new CheckBox();
        checkBox.Content = _resourceFetcher.Fetch(ResourceKeys.IUnderstandConsequences);
        checkBox.IsChecked = false;
        // Copies the checked-state brushes from the application resources into the checkbox, so
        // the checkbox uses the app's colors for its checked look.
        checkBox.Resources["CheckBoxCheckBackgroundFillChecked"] = Application.Current.Resources["CheckBoxCheckBackgroundFillChecked"];
        checkBox.Resources["CheckBoxCheckBackgroundStrokeChecked"] = Application.Current.Resources["CheckBoxCheckBackgroundStrokeChecked"];
        checkBox.Resources["CheckBoxCheckBackgroundFillCheckedPointerOver"] = Application.Current.Resources["CheckBoxCheckBackgroundFillCheckedPointerOver"];
        checkBox.Resources["CheckBoxCheckBackgroundStrokeCheckedPointerOver"] = Application.Current.Resources["CheckBoxCheckBackgroundStrokeCheckedPointerOver"];
        _toolkitUpdatePopup.Content = checkBox;
        
        var binding = new Microsoft.UI.Xaml.Data.Binding()
        {
            Source = checkBox,
            Path = new PropertyPath(nameof(checkBox.IsChecked)),
            Mode = Microsoft.UI.Xaml.Data.BindingMode.OneWay
        };
        // IsChecked starts false, so the primary button is disabled until the box is ticked and
        // follows it one way from then on.
        _toolkitUpdatePopup.SetBinding(ContentDialog.IsPrimaryButtonEnabledProperty, binding);
        checkBox.UpdateLayout();
        _toolkitUpdatePopup.RequestedTheme = ((FrameworkElement)this).ActualTheme;
    }

    /// <summary>
    /// Hides the dialog and detaches this handler so the update cannot be started twice from the
    /// same dialog. The update then runs behind a spinner, and any failure is logged.
    /// </summary>
    private async void ToolkitUpdatePopup_PrimaryButtonClick(ContentDialog sender, ContentDialogButtonClickEventArgs args)
    {
        _toolkitUpdatePopup.Hide();
        _toolkitUpdatePopup.PrimaryButtonClick -= ToolkitUpdatePopup_PrimaryButtonClick;
        
        var spinningRing = new SpinningRingContentDialog();
        spinningRing.XamlRoot = Content.XamlRoot;
        _ = spinningRing.ShowAsync();
        try
        {
            await MainViewModel.UpdateToolkitAsync();
        }
        catch (Exception ex)
        {
            InstanceProvider<ILogger>.Instance.Error($"Exception throw at toolkit update: {ex}");
        }
        spinningRing.Hide();
    }

    /// <summary>
    /// Hides the link dialog and detaches this handler from the primary button it was attached to.
    /// </summary>
    private void ToolkitUpdatePopup_CloseClick(ContentDialog sender, ContentDialogButtonClickEventArgs args)
    {
        _toolkitUpdatePopup.Hide();
        _toolkitUpdatePopup.PrimaryButtonClick -= ToolkitUpdatePopup_CloseClick;
    }
#endregion
}

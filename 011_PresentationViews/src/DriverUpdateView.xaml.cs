/*
 * Code-behind for a page that watches the driver-update view model for a restart request and
 * answers it with a reboot popup. On Loaded it takes the IDriveFeaturesViewModel from DataContext
 * and subscribes to its DriverUpdateViewModel's PropertyChanged, and on Unloaded it detaches. Each
 * property change re-checks ShowRestartPopup and opens the popup when no popup is already open.
 */
using System.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Presentation.Interfaces;
using Presentation.ViewModels;

namespace Presentation.Views;

public sealed partial class DriverUpdateView : Page
{
    /// <summary>
    /// Tying the subscription to Loaded and Unloaded makes it follow the page's time in the visual
    /// tree.
    /// </summary>
    public DriverUpdateView()
    {
        this.InitializeComponent();
        this.Loaded += this.DriverUpdateView_Loaded;
        this.Unloaded += this.DriverUpdateView_Unloaded;
    }

    /// <summary>
    /// Remembers the instance subscribed in Loaded, so Unloaded detaches that same object even if
    /// DataContext has changed since.
    /// </summary>
    private IDriveFeaturesViewModel _subscribedViewModel;

    private void DriverUpdateView_Unloaded(object sender, RoutedEventArgs e)
    {
        if (_subscribedViewModel is not null)
        {
            _subscribedViewModel.DriverUpdateViewModel.PropertyChanged -= this.DriverUpdateViewModel_PropertyChanged;
            _subscribedViewModel = null;
        }
    }

    private void DriverUpdateView_Loaded(object sender, RoutedEventArgs e)
    {
        if (this.DataContext is not null)
        {
            var viewModel = (IDriveFeaturesViewModel)this.DataContext;
            // Removing before adding keeps a single handler when the page loads again with the
            // same view model, so one property change cannot open two popups.
            viewModel.DriverUpdateViewModel.PropertyChanged -= this.DriverUpdateViewModel_PropertyChanged;
            viewModel.DriverUpdateViewModel.PropertyChanged += this.DriverUpdateViewModel_PropertyChanged;
            _subscribedViewModel = viewModel;
        }
    }

    /// <summary>
    /// Bound to UpdateButton's Click. UpdateDriverCommand is on the view model's class, not on
    /// IDriverUpdateViewModel.
    /// </summary>
    private void UpdateDriver()
        => ((DriverUpdateViewModel)((IDriveFeaturesViewModel)this.DataContext).DriverUpdateViewModel).UpdateDriverCommand.Execute(null);

    /// <summary>
    /// Bound to RebootNowButton's Click.
    /// </summary>
    private void RebootNow()
        => ((IDriveFeaturesViewModel)this.DataContext).DriverUpdateViewModel.RebootCommand.Execute(null);

    /// <summary>
    /// Set before the await below, so changes raised while the popup is showing do not start
    /// another one.
    /// </summary>
    private bool _popupIsOpen;

    /// <summary>
    /// Runs on every property change, not only ShowRestartPopup, so it reads the flag's current
    /// value rather than the changed property's name.
    /// </summary>
    private async void DriverUpdateViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        var viewModel = (IDriverUpdateViewModel)sender;

        if (viewModel is not null)
        {
            if (viewModel.ShowRestartPopup is true && !_popupIsOpen)
            {
                _popupIsOpen = true;

                // "Reboot now" runs RebootCommand and "Reboot later" runs RebootLaterCommand, both
                // from the sending view model.
                await XamlHelpers.ShowPopup(this.XamlRoot,
                                            ((FrameworkElement)this).ActualTheme,
                                            Presentation.Localization.Languages.Resources.SystemReboot,
                                            Presentation.Localization.Languages.Resources.RebootNow,
                                            viewModel.RebootCommand,
                                            Presentation.Localization.Languages.Resources.RebootLater,
                                            viewModel.RebootLaterCommand,
                                            Presentation.Localization.Languages.Resources.DriverRebootInfo);
            }
        }
    }
}

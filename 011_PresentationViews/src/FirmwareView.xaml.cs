/*
 * Page for a drive's firmware update whose button clicks run commands on the firmware update view
 * model reached through DataContext. While the page is loaded, it listens for that view model's
 * property changes. When the view model raises ShowRestartPopup, it shows a reboot prompt whose
 * buttons run the reboot or reboot-later commands.
 */
namespace Presentation.Views
{
    using Microsoft.UI.Xaml;
    using Microsoft.UI.Xaml.Controls;
    using Presentation.Interfaces;
    using Presentation.Localization.Languages;
    using Presentation.ViewModels;
    using System;

    /// <summary>
    /// FirmwareView Class.
    /// </summary>
    public sealed partial class FirmwareView : Page
    {
        /// <summary>
        /// Set before the popup is awaited, so property changes raised while the prompt is being
        /// shown do not open a second one.
        /// </summary>
        private bool _popupIsOpen = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="FirmwareView"/> class.
        /// </summary>
        public FirmwareView()
        {
            this.InitializeComponent();
            Loaded += FirmwareView_Loaded;
            Unloaded += FirmwareView_Unloaded;
        }

        private void FirmwareView_Unloaded(object sender, RoutedEventArgs e)
        {
            // A pattern test is used here, so a DataContext of any other type is simply ignored on
            // unload.
            if (DataContext is IDriveFeaturesViewModel vm)
            {
                vm.FirmwareUpdateViewModel.PropertyChanged -= FirwmareUpdateRebootPopupShowAsync;
            }
        }

        private void FirmwareView_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is not null)
            {
                // A hard cast is used here, so a non-null DataContext that does not implement
                // IDriveFeaturesViewModel throws.
                IDriveFeaturesViewModel driveFeaturesViewModel = (IDriveFeaturesViewModel)(DataContext);
                // Removing before adding keeps one subscription when Loaded fires more than once
                // for the same page.
                driveFeaturesViewModel.FirmwareUpdateViewModel.PropertyChanged -= FirwmareUpdateRebootPopupShowAsync;
                driveFeaturesViewModel.FirmwareUpdateViewModel.PropertyChanged += FirwmareUpdateRebootPopupShowAsync;
            }
        }

        /// <summary>
        /// Bound to UpdateButton's Click. UpdateFirmwareDiskCommand is on the view model's class, not
        /// on IFirmwareUpdateViewModel.
        /// </summary>
        private void UpdateFirmware()
            => ((FirmwareUpdateViewModel)((IDriveFeaturesViewModel)DataContext).FirmwareUpdateViewModel).UpdateFirmwareDiskCommand.Execute(null);

        /// <summary>
        /// Bound to the reboot reminder's Reboot now button.
        /// </summary>
        private void RebootNow()
            => ((IDriveFeaturesViewModel)DataContext).FirmwareUpdateViewModel.RebootCommand.Execute(null);

        /// <summary>
        /// Runs for every property change of the view model, whatever the property name, and acts
        /// only on the ShowRestartPopup flag.
        /// </summary>
        private async void FirwmareUpdateRebootPopupShowAsync(object sender, EventArgs e)
        {
            try
            {
                IFirmwareUpdateViewModel firmwareUpdateViewModel = (IFirmwareUpdateViewModel)sender;

                if (firmwareUpdateViewModel is not null &&
                    firmwareUpdateViewModel.ShowRestartPopup &&
                    !_popupIsOpen)
                {
                    // The flag is set before the await, so a second notification arriving during
                    // the await sees it already set.
                    _popupIsOpen = true;
                    await XamlHelpers.ShowPopup(this.XamlRoot, this.ActualTheme, Presentation.Localization.Languages.Resources.SystemReboot, Presentation.Localization.Languages.Resources.RebootNow, firmwareUpdateViewModel.RebootCommand,
                                                Presentation.Localization.Languages.Resources.RebootLater, firmwareUpdateViewModel.RebootLaterCommand, Presentation.Localization.Languages.Resources.FirmwareRebootInfo);
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                // The catch keeps exceptions inside this async void handler, where nothing awaits
                // it, and logs them together with the sender.
                InstanceProvider<Domain.Interfaces.ILogger>.Instance.Error(ex, $"Exception thrown while attempting to show reboot popup for Firmware Update, {sender}");
            }
        }
    }
}

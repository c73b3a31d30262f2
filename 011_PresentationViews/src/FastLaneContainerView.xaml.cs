/*
 * Hosts the fast lane toggle and the reboot prompt inside a page whose DataContext is a drive
 * features view model. On Loaded it takes the nested fast lane container view model from that
 * context, listens to its fast lane view model's property changes and hands the page's XamlRoot to
 * a shadow dialog. The toggle forwards enable or disable calls to that view model, and a change
 * notification with ShowRestartPopup set opens a reboot popup. Unloaded hides the dialog and
 * removes the listener.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Animation;
using Microsoft.UI.Xaml.Media.Imaging;
using Presentation.Interfaces;
using Presentation.ViewModels;
using System.ComponentModel;
using LanguageResources = Presentation.Localization.Languages.Resources;

namespace Presentation.Views
{
    public sealed partial class FastLaneContainerView : Page
    {
        private bool _popupIsOpen;
        private readonly IResourceFetcher _resourceFetcher;
        private readonly ShadowContentDialog _shadowCurtain;
        private bool _cfResult;
        public IFastLaneContainerViewModel FastLaneContainerViewModel;

        public FastLaneContainerView()
        {
            InitializeComponent();
            Loaded += FastLaneContainerView_Loaded;
            Unloaded += FastLaneContainerView_Unloaded;
            _resourceFetcher = InstanceProvider<IResourceFetcher>.Instance;
            _shadowCurtain = new ShadowContentDialog();
        }

        private void FastLaneContainerView_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast throws if DataContext is set to anything that is not an
            // IDriveFeaturesViewModel.
            if (DataContext != null && ((IDriveFeaturesViewModel)DataContext).FastLaneContainerViewModel != null)
            {
                FastLaneContainerViewModel = ((IDriveFeaturesViewModel)DataContext).FastLaneContainerViewModel;
                FastLaneContainerViewModel.FastLaneViewModel.PropertyChanged += FastLaneViewModel_PropertyChangedAsync;
                // The shadow dialog can only get the page's XamlRoot here, once Content is loaded.
                _shadowCurtain.XamlRoot = Content.XamlRoot;
            }
        }

        private void FastLaneContainerView_Unloaded(object sender, RoutedEventArgs e)
        {
            _shadowCurtain.Hide();
            // Loaded can fire again after Unloaded, so dropping the handler here stops a second
            // subscription from opening the popup twice.
            if (FastLaneContainerViewModel?.FastLaneViewModel != null) FastLaneContainerViewModel.FastLaneViewModel.PropertyChanged -= FastLaneViewModel_PropertyChangedAsync;
        }

        private async void FastLaneViewModel_PropertyChangedAsync(object? sender, PropertyChangedEventArgs e)
        {
            var viewModel = (IFastLaneViewModel?)sender;
            if (viewModel != null && viewModel.ShowRestartPopup && _popupIsOpen == false)
            {
                // Set before the await so notifications that arrive while the popup is shown don't
                // open another one.
                _popupIsOpen = true;
                // Stays string.Empty for any status other than the two reboot states below.
                string rebootInfo = string.Empty;

                if (viewModel.FastLaneVisualStatus == FastLaneVisualStatus.FastLaneRebootAfterEnabling)
                {
                    rebootInfo = LanguageResources.FastLaneEnablingRebootInfo;
                }
                else if (viewModel.FastLaneVisualStatus == FastLaneVisualStatus.FastLaneRebootAfterDisabling)
                {
                    rebootInfo = LanguageResources.FastLaneDisablingRebootInfo;
                }

                await XamlHelpers.ShowPopup(this.XamlRoot, ActualTheme, LanguageResources.SystemReboot, LanguageResources.RebootNow, viewModel.RebootCommand, LanguageResources.RebootLater, viewModel.RebootLaterCommand, rebootInfo);
            }
        }

        private void goToTable_Click(object sender, RoutedEventArgs e)
        {
            // false switches to the table state without running visual transitions.
            VisualStateManager.GoToState(this, "uahTableState", false);
        }

        private async void EnableDisableFastLaneToggle_Toggled(object sender, RoutedEventArgs e)
        {
            // The toggle can fire before Loaded has found a view model, so it does nothing then.
            if (FastLaneContainerViewModel == null) return;

            if (EnableDisableFastLaneToggle.IsOn)
            {
                await FastLaneContainerViewModel.FastLaneViewModel.Enable();
            }
            else
            {
                await FastLaneContainerViewModel.FastLaneViewModel.Disable();
            }
        }
    }
}

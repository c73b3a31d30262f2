/*
 * Hosts the user over-provisioning controls and runs enable or disable behind a confirmation
 * popup. On load it takes its view model from the data context's drive features view model and
 * binds it through a property that raises a change notification. On confirm, the popup closes and
 * a shadow dialog covers the page while the view model works. The cover is lifted only when the
 * resulting status is the matching passed state; otherwise it stays up until the page unloads.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Presentation.Interfaces;
using System.ComponentModel;

namespace Presentation.Views;

public sealed partial class UserOverProvisioningView : Page, INotifyPropertyChanged
{
    private IUserOverprovisioningViewModel _userOverprovisioningViewModel;
    private ShadowContentDialog _shadowCurtain;

    public UserOverProvisioningView()
    {
        InitializeComponent();
        Loaded += UserOverProvisioningView_Loaded;
        Unloaded += UserOverProvisioningView_Unloaded;
        // Created once and reused by both actions; its XamlRoot is assigned on load, so it cannot
        // be shown before the page has loaded.
        _shadowCurtain = new();
    }

    private void UserOverProvisioningView_Unloaded(object sender, RoutedEventArgs e)
    {
        _shadowCurtain.Hide();
    }

    public IUserOverprovisioningViewModel? UserOverprovisioningViewModel
    {
        get => _userOverprovisioningViewModel; set
        {
            _userOverprovisioningViewModel = value;
            // An empty property name signals that all properties changed, so every binding on the
            // page re-reads the new view model.
            PropertyChanged?.Invoke(this, new(string.Empty));
        }
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    #region Event Handlers

    private void UserOverProvisioningView_Loaded(object sender, RoutedEventArgs e)
    {
        // The cast throws if the data context is not a drive features view model.
        var viewModel = ((IDriveFeaturesViewModel)DataContext).UserOverprovisioningViewModel;
        // The slider's end is set before the view model is bound: the slider would cut a size
        // beyond its end to it, and the binding would write that back as the chosen size.
        SliderCtrl.MaxValue = (int)viewModel.Properties.MaxSizeGB;
        UserOverprovisioningViewModel = viewModel;
        _shadowCurtain.XamlRoot = Content.XamlRoot;
    }
    private async void EnableAsync(ContentDialog sender, ContentDialogButtonClickEventArgs args)
    {
        ((PopupContentDialog)sender).Hide();
        // Not awaited, because the task finishes only when the dialog closes; discarding it lets
        // the view model call run while the cover is shown.
        _ = _shadowCurtain.ShowAsync();
        await UserOverprovisioningViewModel!.EnableAsync();

        if(UserOverprovisioningViewModel.Properties.VisualStatus == UserOverProvisioningVisualStatus.EnabledPassed)
            _shadowCurtain.Hide();
    }
    private async void DisableAsync(ContentDialog sender, ContentDialogButtonClickEventArgs args)
    {
        ((PopupContentDialog)sender).Hide();
        _ = _shadowCurtain.ShowAsync();
        await UserOverprovisioningViewModel!.DisableAsync();

        if (UserOverprovisioningViewModel.Properties.VisualStatus == UserOverProvisioningVisualStatus.DisabledPassed)
            _shadowCurtain.Hide();
    }
    private async void UopEnablePopupShowAsync()
    {
        // EnableAsync is the primary button's handler; Cancel just closes the popup.
        await XamlHelpers.ShowPopup(XamlRoot, ActualTheme, Localization.Languages.Resources.Warning, Localization.Languages.Resources.Enable, EnableAsync, Localization.Languages.Resources.Cancel, closeButtonCommand: null, content: Localization.Languages.Resources.UopEnablePopupMessage);
    }

    private async void UopDisablePopupShowAsync()
    {
        await XamlHelpers.ShowPopup(XamlRoot, ActualTheme, Localization.Languages.Resources.Warning, Localization.Languages.Resources.Disable, DisableAsync, Localization.Languages.Resources.Cancel, closeButtonCommand: null, content: Localization.Languages.Resources.UopDisablePopupMessage);
    }
    #endregion
}

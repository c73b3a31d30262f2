/*
 * Confirms and starts a secure erase, then covers the page with a shadow dialog while it runs. On
 * load, the page takes the erase view model from its DataContext, attaches the dialog to the
 * page's XamlRoot and subscribes to the view model's property changes. The dialog is hidden when
 * the view model reports success or when the page unloads.
 */
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Presentation.Interfaces;
using Presentation.Localization.Languages;
using Presentation.ViewModels;
using System.ComponentModel;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Popups;

namespace Presentation.Views;

public sealed partial class SecureEraseView : Page, INotifyPropertyChanged
{
    ShadowContentDialog _shadowCurtain;

    ISecureEraseViewModel _secureEraseViewModel;
    public SecureEraseView()
    {
        this.InitializeComponent();

        this.Loaded += SecureEraseView_Loaded;
        this.Unloaded += SecureEraseView_Unloaded;

        _shadowCurtain = new();

    }

    private void SecureEraseView_Loaded(object sender, RoutedEventArgs e)
    {
        // Throws if DataContext is null or does not implement IDriveFeaturesViewModel.
        _secureEraseViewModel = ((IDriveFeaturesViewModel)DataContext).DiskSecureEraseViewModel;
        // Set here rather than in the constructor because Content.XamlRoot exists only once the
        // page is in the visual tree.
        _shadowCurtain.XamlRoot = Content.XamlRoot;

        if (_secureEraseViewModel is not null)
        {
            _secureEraseViewModel.PropertyChanged += OnVmPropertyChanged;
        }
    }

    private void OnVmPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Any property notification is checked, not only Status changes.
        if (_secureEraseViewModel.Status == FeatureStatus.Success)
        {
            _shadowCurtain.Hide();
        }
    }

    private void SecureEraseView_Unloaded(object sender, RoutedEventArgs e)
    {
        _shadowCurtain.Hide();
    }

    private async void SecureErasePopupShowAsync()
    {
        ContentDialogResult result = await XamlHelpers.ShowPopup(XamlRoot,
                                                        ActualTheme,
                                                        Presentation.Localization.Languages.Resources.SecureEraseWarn,
                                                        Presentation.Localization.Languages.Resources.SecureEraseRun,
                                                        Presentation.Localization.Languages.Resources.Cancel,
                                                        Presentation.Localization.Languages.Resources.SecureEraseWarning);

        // Only the primary button starts the erase; Cancel or closing the popup does nothing.
        if (result == ContentDialogResult.Primary)
        {
            _secureEraseViewModel.RunCommand.Execute(null);
            // Not awaited, so the dialog stays open until success or unload hides it.
            _shadowCurtain.ShowAsync();
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;
}

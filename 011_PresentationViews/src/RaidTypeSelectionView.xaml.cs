/*
 * Takes the view model from DataContext once the page loads and copies the page's actual theme
 * into its Theme, both then and whenever the theme-changed handler runs.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Presentation.Interfaces;
using System.ComponentModel;

namespace Presentation.Views;

public sealed partial class RaidTypeSelectionView : Page, INotifyPropertyChanged
{
    public RaidTypeSelectionView()
    {
        InitializeComponent();
        Loaded += RaidTypeSelectionView_Loaded;
    }
    private IRaidTypeSelectionViewModel _raidTypeSelectionViewModel;
    public IRaidTypeSelectionViewModel RaidTypeSelectionViewModel
    {
        get => _raidTypeSelectionViewModel;
        set
        {
            _raidTypeSelectionViewModel = value;
            // An empty property name tells bindings that every property may have changed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(""));
        }
    }
    public event PropertyChangedEventHandler? PropertyChanged;

    private void RaidTypeSelectionView_Loaded(object sender, RoutedEventArgs e)
    {
        // A non-null DataContext of another type throws InvalidCastException here.
        RaidTypeSelectionViewModel = (IRaidTypeSelectionViewModel)DataContext;
        UpdateImagePath();
    }
    public void RaidTypeSelectionView_ActualThemeChanged(FrameworkElement sender, object args)
    {
        UpdateImagePath();
    }
    public void UpdateImagePath()
    {
        // Before Loaded, or with a null DataContext, a theme change does nothing.
        if (RaidTypeSelectionViewModel != null)
        {
            // The enum cast maps by underlying number, so ThemeSetting values must line up with
            // ElementTheme's.
            RaidTypeSelectionViewModel.Theme = (Domain.Interfaces.ThemeSetting)ActualTheme;
        }
    }
}

/*
 * Code-behind for a page that keeps its view model's theme matched to the page's actual theme. On
 * load it takes the DataContext as the view model and pushes the current theme. Later theme
 * changes push it again. Going to the created volume runs a command on the concrete view model
 * class.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Presentation.Interfaces;
using Presentation.ViewModels;
using System.ComponentModel;

namespace Presentation.Views
{
    public sealed partial class RaidMigrationView : Page
    {
        private IRaidMigrationViewModel _raidMigrationViewModel;

        /// <summary>
        /// An empty property name in PropertyChanged signals that every property may have changed.
        /// </summary>
        public IRaidMigrationViewModel RaidMigrationViewModel { get => _raidMigrationViewModel; set { _raidMigrationViewModel = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("")); } }
        public event PropertyChangedEventHandler? PropertyChanged;

        public RaidMigrationView()
        {
            this.InitializeComponent();
            this.Loaded += RaidMigrationView_Loaded;
            this.ActualThemeChanged += RaidMigrationView_ActualThemeChanged;
        }
        private async void RaidMigrationView_Loaded(object sender, RoutedEventArgs e)
        {
            RaidMigrationViewModel = (IRaidMigrationViewModel)DataContext;

            UpdateImagePath();
        }
        public void RaidMigrationView_ActualThemeChanged(FrameworkElement sender, object args)
        {
            UpdateImagePath();
        }

        /// <summary>
        /// Bound to ActionButton's Click: goes to the created volume. GoToRaidCommand is on the view
        /// model's class, not its interface.
        /// </summary>
        private void GoToRaid() => ((RaidMigrationViewModel)RaidMigrationViewModel).GoToRaidCommand.Execute(null);

        public void UpdateImagePath()
        {
            // A theme change before Loaded sets the view model does nothing. The cast copies the
            // ElementTheme into ThemeSetting by its underlying numeric value.
            if (RaidMigrationViewModel is not null)
                RaidMigrationViewModel.Theme = (Domain.Interfaces.ThemeSetting)ActualTheme;
        }
    }
}

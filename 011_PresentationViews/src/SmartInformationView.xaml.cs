/*
 * Code-behind for a page that shows SMART drive data. On load it takes the SMART view model from
 * the page's drive-features data context and clears its input text. After that, search box edits
 * go into the view model's input text, and the save button writes the view model's list to a file
 * path chosen in a dialog.
 */
using Presentation.Interfaces;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System;
using System.IO;
using System.Linq;

namespace Presentation.Views
{
    /// <summary>Displays a list of 'SMART' (disc state) data, like temperature, features, etc.</summary>
    public sealed partial class SmartInformationView : Page
    {
        private ISmartInformationViewModel smartVM;

        public SmartInformationView()
        {
            InitializeComponent();
            Loaded += SmartInformationView_Loaded;
        }

        private void SmartInformationView_Loaded(object sender, RoutedEventArgs e)
        {
            // The cast throws if the data context is not a drive-features view model. The handlers
            // below use smartVM, so they depend on this running first.
            smartVM = ((IDriveFeaturesViewModel)DataContext).SmartInformationViewModel;
            if (smartVM is not null)
            {
                smartVM.InputText = string.Empty;
            }
        }

        /// <summary>Saves SMART data to a file.</summary>
        /// <param name="sender">The object to send.</param>
        /// <param name="e">A routed event.</param>
        public void SaveSmartButton(object sender, RoutedEventArgs e)
        {
            string fullPath = FileDialogAdapter.OpenSaveDialog($"{DateTime.Now:yyyyMMddHHmm}_SmartDataInformation", Domain.Interfaces.AppConfigKeys.ExportFilter);
            // An empty path skips all of the saving.
            if (fullPath != string.Empty)
            {
                // Creates the file, or empties an existing one, and releases the handle before
                // PerformSave writes to it.
                File.Create(fullPath).Close();
                smartVM.PerformSave(fullPath, smartVM.SmartViewModelList.ToList());
                FileDialogAdapter.ShowDirectoryInExplorer(fullPath);
            }
        }

        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            smartVM.InputText = SearchBox.Text;
        }
    }
}

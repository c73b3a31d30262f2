/*
 * Code-behind for the identify page that takes its view model from the data context's
 * IdentifyViewModel, forwards search text to it and exports its data to a file the user picks.
 * Property changes on that view model switch the Tabels visual state by comparing the selected
 * type with localized resource strings.
 */
using System;
using System.ComponentModel;
using System.IO;
using Domain.Interfaces;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using Presentation.Interfaces;
using Presentation.Localization.Languages;
using Presentation.ViewModels;

namespace Presentation.Views;

public sealed partial class IdentifyView : Page
{
    /// <summary>
    /// Set only in the Loaded handler, so the search and save handlers assume Loaded has already
    /// run.
    /// </summary>
    private IIdentifyViewModel identifyVM;

    public IdentifyView()
    {
        InitializeComponent();
        DataContextChanged += OnDataContextChanged;
        Loaded += IdentifyView_Loaded;
        
    }
    

   

    private void IdentifyView_Loaded(object sender, RoutedEventArgs e)
    {
        identifyVM = ((IDriveFeaturesViewModel) DataContext).IdentifyViewModel;
        identifyVM?.MakeAllVisible();
    }



    public void SaveIdentityButton(object sender, RoutedEventArgs e)
    {
        // The suggested file name begins with a year-to-minute timestamp, and an empty returned
        // path skips the export.
        var filepath = FileDialogAdapter.OpenSaveDialog($"{DateTime.Now:yyyyMMddHHmm}_IdentifyDataInformation",AppConfigKeys.ExportFilter);
        if (filepath != string.Empty)
        {
            // Creates the file, or truncates an existing one to zero length, and releases the
            // handle before PerformSave writes to it.
            File.Create(filepath).Close();
            identifyVM.PerformSave(filepath); 
            
            FileDialogAdapter.ShowDirectoryInExplorer(filepath);
        }
    }

    private void OnDataContextChanged(FrameworkElement sender, DataContextChangedEventArgs args)
    {
        // Subscribes on each data context change that carries an IdentifyViewModel.
        if (DataContext != null && ((IDriveFeaturesViewModel)DataContext).IdentifyViewModel != null)
            ((IDriveFeaturesViewModel)DataContext).IdentifyViewModel.PropertyChanged +=
                IdentifyViewModel_PropertyChanged;
    }

    private void IdentifyViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        var changedSender = (IIdentifyViewModel) sender;
        var fetcher = InstanceProvider<IResourceFetcher>.Instance;
        // Runs on every property change, and a selection matching neither localized string leaves
        // the visual state unchanged.
        if (changedSender.SelectedIdentifyType == fetcher.Fetch(ResourceKeys.DiskOrController))
        {
            try
            {
                VisualStateManager.GoToState(Tabels, "DiskOrController", false);
            }
            catch
            {
                InstanceProvider<ILogger>.Instance.Warn("Could not switch to DiskOrController ");
            }
        }
        else if (changedSender.SelectedIdentifyType == fetcher.Fetch(ResourceKeys.Namespace))
        {
            try
            {
                VisualStateManager.GoToState(Tabels, "Namespace", false);
            }
            catch
            {
                InstanceProvider<ILogger>.Instance.Warn("Could not switch to Namespace ");
            }
        }
    }
    
    private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        identifyVM.InputText = SearchBox.Text;
    }
    
    private void ListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Clearing the box raises TextChanged, which also resets the view model's InputText.
        SearchBox.Text = "";
    }

    
}

/*
 * A WinUI page that manages a list of hints for a view model: the user picks folders or files,
 * adds them, ticks hints and removes the ticked ones after a confirmation popup. On load it takes
 * the view model from the DataContext's FastLane container, fills the hint list and caches the
 * first partition path as the starting location for both pickers. Adding and removing each end by
 * reloading the hints and switching to a visual state chosen from the returned outcome status. The
 * check-all box and the per-hint checkboxes switch the remove button on and off as the selection
 * changes.
 */
using CommunityToolkit.WinUI.UI.Controls;
using Domain.Interfaces;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Presentation.Interfaces;
using Presentation.Localization.Languages;
using Presentation.ViewModels;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Windows.Storage;

namespace Presentation.Views;

public sealed partial class CustomizeFastLaneTableView : Page, System.ComponentModel.INotifyPropertyChanged
{
    /// <summary>
    /// Assigned only in the Loaded handler, and only when the container view model exists; every
    /// handler dereferences it directly.
    /// </summary>
    private ICustomizeFastLaneViewModel _cflVm;
    /// <summary>
    /// Captured from the checkbox's own Loaded event rather than by name, so UahRemove can reset it
    /// after a removal.
    /// </summary>
    private CheckBox _checkAllCheckBox;
    private IResourceFetcher _resourceFetcher;
    /// <summary>
    /// Stays null if Loaded found no container view model.
    /// </summary>
    private string _partitionPath;

    public CustomizeFastLaneTableView()
    {
        InitializeComponent();

        Loaded += CustomizeFastLaneTableView_Loaded;

        _resourceFetcher = InstanceProvider<IResourceFetcher>.Instance;
    }

    public ICustomizeFastLaneViewModel CustomizeFastLaneVm
    {
        get => _cflVm;
        set
        {
            if (_cflVm != value)
            {
                _cflVm = value;
                // CallerMemberName supplies "CustomizeFastLaneVm", so bindings on the page re-read
                // the new view model.
                OnPropertyChanged();
            }
        }
    }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
    }

    private void CheckBox_CheckedAll(object sender, RoutedEventArgs e)
    {
        foreach (var h in CustomizeFastLaneVm.Hints)
        {
            h.IsSelected = true;
        }

        // Enabled even when the hint list is empty.
        UahRemoveBtn.IsEnabled = true;
    }

    private void CheckBox_UncheckedAll(object sender, RoutedEventArgs e)
    {
        foreach (var h in CustomizeFastLaneVm.Hints)
        {
            h.IsSelected = false;
        }

        UahRemoveBtn.IsEnabled = false;
    }

    private async void UahAddFolderBtn_Click(object sender, RoutedEventArgs e)
    {
        var paths = await FileDialogAdapter.SelectDirectoriesDialog(_partitionPath);

        await AddItems(paths);
    }

    private async void UahAddFileBtn_Click(object sender, RoutedEventArgs e)
    {
        var paths = await FileDialogAdapter.SelectFilesDialog(_partitionPath);

        await AddItems(paths);
    }

    private async Task AddItems(System.Collections.Generic.IEnumerable<string> paths)
    {
        try
        {
            // An empty path list leaves the page and view model untouched.
            if (paths.Any())
            {
                // When validation fails nothing is added, and only the wrong-directory state is
                // shown.
                if (!CustomizeFastLaneVm.ValidatePaths(paths))
                {
                    VisualStateManager.GoToState(this, nameof(HintsAddedOutcomeWrongDirectory), false);
                    return;
                }

                var outcome = await CustomizeFastLaneVm.AddHintsAsync(paths);

                // Reloads so the table shows the result of the add before the outcome state is
                // applied.
                await CustomizeFastLaneVm.PopulateHints();

                SetHintsVisualState(outcome);
            }
        }
        catch (Exception ex)
        {
            // Logged and not rethrown; as this runs from async void handlers, an escaping
            // exception would not reach any caller.
            InstanceProvider<ILogger>.Instance.Error(ex, "Exception thrown on Customize FastLane AddItems");
        }
    }

    private async void UahRemoveBtn_Click(object sender, RoutedEventArgs e)
    {
        // UahRemove is handed to the popup as its button callback, so removal runs only from the
        // dialog.
        await XamlHelpers
            .ShowPopup
            (
                XamlRoot,
                ActualTheme,
                _resourceFetcher.Fetch(ResourceKeys.CustomizeFastLaneAreYouSureRemove),
                _resourceFetcher.Fetch(ResourceKeys.Warning),
                UahRemove,
                _resourceFetcher.Fetch(ResourceKeys.Cancel),
                null,
                _resourceFetcher.Fetch(ResourceKeys.CustomizeFastLaneRemove)
            );
    }

    private async void UahRemove(ContentDialog sender, ContentDialogButtonClickEventArgs args)
    {
        try
        {
            // Disabled before the await so another click cannot start a second removal.
            UahRemoveBtn.IsEnabled = false;

            var outcome = await CustomizeFastLaneVm.RemoveHintsAsync();

            // The ticked hints are gone, so the check-all box is reset to match.
            _checkAllCheckBox.IsChecked = false;

            await CustomizeFastLaneVm.PopulateHints();

            SetHintsVisualState(outcome);
        }
        catch (Exception ex)
        {
            InstanceProvider<ILogger>.Instance.Error(ex, "Exception thrown on Customize FastLane remove");
        }
    }

    private void SetHintsVisualState((bool, IHintsOutcomeViewModel) outcome)
    {
        // Only the Status of the second tuple item matters; the bool is ignored, and any other
        // status keeps the current visual state.
        switch (outcome.Item2.Status)
        {
            case HintsRequestStatus.AllPass:
                VisualStateManager.GoToState(this, nameof(HintsAddedOutcomeAllPass), false);
                break;
            case HintsRequestStatus.AllFail:
                VisualStateManager.GoToState(this, nameof(HintsAddedOutcomeAllFail), false);
                break;
            case HintsRequestStatus.SomeVolumesFail:
                VisualStateManager.GoToState(this, nameof(HintsAddedOutcomeSomeFail), false);
                break;
            default:
                break;
        }
    }

    private void GoBack_Click(object sender, RoutedEventArgs e)
    {
        CustomizeFastLaneOutComeInfoBar.IsOpen = false;

        // Walks two parents up, a StackPanel and then a FastLaneContainerView, and switches that
        // container back to "UahFastlaneState"; either cast throws if the page sits anywhere else.
        _ = VisualStateManager.GoToState((FastLaneContainerView)((StackPanel)Parent).Parent, "UahFastlaneState", false);
    }

    private void HintChekcbox_Checked(object sender, RoutedEventArgs e)
    {
        UahRemoveBtn.IsEnabled = true;
    }

    private void HintChekcbox_Unchecked(object sender, RoutedEventArgs e)
    {
        // Disables only when no hint is still ticked: with 3 ticked, unticking one leaves 2 and
        // the button stays enabled.
        if (CustomizeFastLaneVm.Hints.Count(h => h.IsSelected) == 0)
        {
            UahRemoveBtn.IsEnabled = false;
        }
    }

    private async void CustomizeFastLaneTableView_Loaded(object sender, RoutedEventArgs e)
    {
        // The cast throws unless DataContext is an IDriveFeaturesViewModel.
        var driveFeaturesVm = (IDriveFeaturesViewModel)DataContext;

        if (driveFeaturesVm.FastLaneContainerViewModel is not null)
        {
            CustomizeFastLaneVm = driveFeaturesVm.FastLaneContainerViewModel.CustomizeFastLaneViewModel;

            await CustomizeFastLaneVm.PopulateHints();

            _partitionPath = CustomizeFastLaneVm.GetFirstPartitionPath();
        }
    }

    private void CheckAllCheckBox_Loaded(object sender, RoutedEventArgs e)
    {
        _checkAllCheckBox = (CheckBox)sender;
    }
}

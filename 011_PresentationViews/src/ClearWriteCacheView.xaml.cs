/*
 * Code-behind whose two handlers reach the ClearWriteCacheViewModel through DataContext: one runs
 * its command at once, the other asks the user to confirm cancelling in a popup.
 */
using Domain.Utils;
using Microsoft.UI.Xaml.Controls;
using Presentation.Interfaces;

namespace Presentation.Views;

public sealed partial class ClearWriteCacheView : Page
{
    public ClearWriteCacheView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Bound to the Run button's Click through x:Bind. DataContext must implement
    /// IDriveFeaturesViewModel or the cast throws.
    /// </summary>
    private void ClearWriteCacheRun()
        => ((IDriveFeaturesViewModel)DataContext).ClearWriteCacheViewModel.RunCommand.Execute(null);

    /// <summary>
    /// Being async void, the handler returns to its caller at the first await while the popup is
    /// still open.
    /// </summary>
    private async void ClearWriteCacheCancelPopupShowAsync()
    {
        // CancelCommand is paired with the Yes label and no command with No; the DataContext cast
        // has the same requirement as in ClearWriteCacheRun.
        await XamlHelpers.ShowPopup(
            XamlRoot,
            ActualTheme,
            Presentation.Localization.Languages.Resources.ClearWriteCacheCancelTitle,
            Presentation.Localization.Languages.Resources.Yes,
            ((IDriveFeaturesViewModel)DataContext).ClearWriteCacheViewModel.CancelCommand,
            Presentation.Localization.Languages.Resources.No,
            null,
            Presentation.Localization.Languages.Resources.ClearWriteCacheCancelMessage);
    }
}

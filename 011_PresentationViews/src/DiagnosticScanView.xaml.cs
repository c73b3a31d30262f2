/*
 * Runs and cancels disk diagnostic scans through the drive-features view model held in
 * DataContext. Running executes the current scan's RunCommand, while cancelling first shows a
 * Yes/No popup whose Yes button carries that scan's CancelCommand.
 */
using Presentation.Interfaces;
using Presentation.ViewModels;
using System;
using Strings = Presentation.Localization.Languages.Resources;

namespace Presentation.Views
{
    public sealed partial class DiagnosticScanView
    {
        public DiagnosticScanView()
            => InitializeComponent();

        /// <summary>
        /// Bound to RunScanButton's Click; runs the scan the selector currently holds.
        /// </summary>
        private void DiagnosticScanRun()
            => ((IDriveFeaturesViewModel)DataContext).DiagnosticScanSelector.DiskDiagnosticScanViewModel.RunCommand.Execute(null);

        private async void DiagnosticScanCancelPopupShowAsync()
        {
            // The popup title comes from PassMsg, so the selector must be a
            // DiagnosticScanSelectionViewModel or the cast throws; No passes a null command, so
            // declining runs nothing.
            await XamlHelpers.ShowPopup(
                XamlRoot,
                ActualTheme,
                ((DiagnosticScanSelectionViewModel)((IDriveFeaturesViewModel)DataContext).DiagnosticScanSelector).PassMsg,
                Strings.Yes,
                ((IDriveFeaturesViewModel)DataContext).DiagnosticScanSelector.DiskDiagnosticScanViewModel.CancelCommand,
                Strings.No,
                null,
                Strings.DiagnosticScanCancelMessage
            );
        }
    }
}

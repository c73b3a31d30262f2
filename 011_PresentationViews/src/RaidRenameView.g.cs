namespace Presentation.Views
{
    public sealed partial class RaidRenameView : global::Microsoft.UI.Xaml.Controls.Page
    {
        public RaidRenameView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// RaidFeaturesView makes the page's DataContext the rename view model; RenameRaidCommand is
        /// on its class, not its interface.
        /// </summary>
        private void RenameRaid() => ((global::Presentation.ViewModels.RaidRenameViewModel)this.DataContext).RenameRaidCommand.Execute(null);
    }
}

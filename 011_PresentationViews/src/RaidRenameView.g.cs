namespace Presentation.Views
{
    public sealed partial class RaidRenameView : global::Microsoft.UI.Xaml.Controls.Page
    {
        public RaidRenameView()
        {
            this.InitializeComponent();
        }
    }
}

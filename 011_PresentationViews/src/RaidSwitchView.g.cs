namespace Presentation.Views
{
    public sealed partial class RaidSwitchView : global::Microsoft.UI.Xaml.Controls.Page
    {
        public RaidSwitchView()
        {
            this.InitializeComponent();
        }
    }
}

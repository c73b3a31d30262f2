using Presentation.Interfaces;

namespace Presentation.Views
{
    public sealed partial class RaidSwitchView : global::Microsoft.UI.Xaml.Controls.Page
    {
        public RaidSwitchView()
        {
            this.InitializeComponent();

            // The collapsed array and the array's features show the parts of the array the page is given.
            this.DataContextChanged += (sender, args) =>
            {
                var raidSwitchViewModel = args.NewValue as IRaidSwitchViewModel;
                CollapsedView.DataContext = raidSwitchViewModel?.RaidCollapsedVm;
                FeaturesView.DataContext = raidSwitchViewModel?.RaidFeaturesVm;
            };
        }
    }
}

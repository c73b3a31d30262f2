using Microsoft.UI.Xaml.Controls;

namespace Presentation.Views
{
    public sealed partial class RaidWizardContainerView : Page
    {
        public RaidWizardContainerView()
        {
            // Loads the XAML; the named step icons stay null until this runs.
            InitializeComponent();
        }
    }
}

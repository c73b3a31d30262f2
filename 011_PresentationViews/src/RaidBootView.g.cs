using Microsoft.UI.Xaml.Controls;

namespace Presentation.Views
{
    public sealed partial class RaidBootView : Page
    {
        public RaidBootView()
        {
            InitializeComponent();
        }
    }
}

using Domain.Utils;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;


namespace Presentation.Views
{
    public sealed partial class RaidMemberSelectionView : Page
    {
        public RaidMemberSelectionView()
        {
            // Builds the XAML tree, including the named InfoBar, BackButton and NextButton.
            this.InitializeComponent();
        }
    }
}

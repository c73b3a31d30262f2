/*
 * Code-behind for the collapsed raid page, which only loads the content defined in its XAML.
 */
using Microsoft.UI.Xaml.Controls;

namespace Presentation.Views
{
    public sealed partial class RaidCollapsedView : Page
    {
        public RaidCollapsedView()
        {
            InitializeComponent();
        }
    }
}

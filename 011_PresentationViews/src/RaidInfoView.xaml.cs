/*
 * Code-behind for the RAID information page that the features frame shows first; the constructor
 * only loads its XAML, and the hosting frame supplies its DataContext.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation.Peers;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Presentation.ViewModels;
using Presentation.ViewModels.VolumeInfo;

namespace Presentation.Views
{
    public sealed partial class RaidInfoView : Page
    {
        public RaidInfoView()
        {
            this.InitializeComponent();
        }
    }
}

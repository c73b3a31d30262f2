using Microsoft.UI.Xaml.Controls;
using Presentation.Interfaces;
using Presentation.ViewModels;

namespace Presentation.Views
{
    public sealed partial class RaidBootView : Page
    {
        public RaidBootView()
        {
            InitializeComponent();
        }

        // Bound to the buttons' Click. RaidContainerView makes the page's DataContext the RAID
        // boot view model; the enable and disable commands are on its class, not its interface.
        private void RaidBootEnable() => ((RaidBootingViewModel)DataContext).RaidBootEnableCommand.Execute(null);

        private void RaidBootDisable() => ((RaidBootingViewModel)DataContext).RaidBootDisableCommand.Execute(null);

        private void RebootNow() => ((IRaidBootingViewModel)DataContext).RebootCommand.Execute(null);
    }
}

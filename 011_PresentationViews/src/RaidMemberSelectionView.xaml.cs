/*
 * Code-behind for a page that lists drives from its view model and sends back and next actions to
 * that view model's commands.
 */
using Domain.Utils;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Presentation.Interfaces;


namespace Presentation.Views
{
    public sealed partial class RaidMemberSelectionView : Page
    {
        public RaidMemberSelectionView()
        {
            this.InitializeComponent();

            // The list shows the drives of the view model the page is given.
            this.DataContextChanged += (sender, args) =>
                MemberList.ItemsSource = (args.NewValue as IRaidMembersSelectionViewModel)?.Members;
        }

        /// <summary>
        /// The direct cast throws if DataContext is not an IRaidMembersSelectionViewModel, and each
        /// command runs with a null parameter.
        /// </summary>
        private void Back() => ((IRaidMembersSelectionViewModel)this.DataContext).BackCommand.Execute(null);

        private void Next() => ((IRaidMembersSelectionViewModel)this.DataContext).NextCommand.Execute(null);
    }
}

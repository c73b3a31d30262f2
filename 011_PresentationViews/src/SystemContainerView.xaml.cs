using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;
using Presentation.Interfaces;

namespace Presentation.Views
{
    /// <summary>Represents the container of all <seealso cref="Page"/> instances (excluding the Home) shown when a hard drive is selected</summary>
    public sealed partial class SystemContainerView : Page
    {
        /// <summary>
        /// The XAML places the system information view, which shows the SystemInfoViewModel of the view
        /// model the page is given.
        /// </summary>
        public SystemContainerView()
        {
            InitializeComponent();
            DataContextChanged += (sender, args) =>
                SystemInformation.DataContext = (args.NewValue as ISystemContainerViewModel)?.SystemInfoViewModel;
        }
    }
}

using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Markup;

namespace Presentation.Views
{
    /// <summary>Represents the container of all <seealso cref="Page"/> instances (excluding the Home) shown when a hard drive is selected</summary>
    public sealed partial class SystemContainerView : Page
    {
        /// <summary>
        /// The XAML declares no content, so construction only loads an empty page.
        /// </summary>
        public SystemContainerView()
        {
            InitializeComponent();
        }
    }
}

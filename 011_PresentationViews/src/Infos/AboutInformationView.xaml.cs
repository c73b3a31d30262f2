using Microsoft.UI.Xaml.Controls;

namespace Presentation.Views.Infos
{
    /// <summary>
    /// The page MainPage shows for the About tab; its view model is switched in by MainPage.
    /// </summary>
    public sealed partial class AboutInformationView : Page
    {
        public AboutInformationView()
        {
            InitializeComponent();
        }
    }
}

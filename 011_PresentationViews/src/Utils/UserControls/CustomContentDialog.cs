using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Presentation.Views.Utils.UserControls
{
    /// <summary>
    /// A message dialog in the app's dialog style with a single button that closes it; the caller
    /// sets Title and XamlRoot.
    /// </summary>
    public class CustomContentDialog : ContentDialog
    {
        public CustomContentDialog(string message)
        {
            Style = Application.Current.Resources["CustomContentDialog"] as Style;
            Content = message;
            CloseButtonText = Presentation.Localization.Languages.Resources.Ok;
        }
    }
}

/*
 * A WinUI page whose visible content is declared in XAML markup.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Presentation.Views;

public sealed partial class SystemInformationView : Page
{
    /// <summary>
    /// InitializeComponent loads that markup and builds the page's controls.
    /// </summary>
    public SystemInformationView() => InitializeComponent();
}

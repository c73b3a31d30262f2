/*
 * Code-behind for a page that only builds its XAML-defined content in the constructor and adds no
 * behaviour of its own.
 */
using CommunityToolkit.WinUI.UI.Controls;
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Presentation.Interfaces;
using Presentation.Localization.Languages;
using Windows.Foundation;
using Windows.UI;

namespace Presentation.Views;

public sealed partial class DriveCollapsedView : Page
{
    public DriveCollapsedView()
    {
        InitializeComponent();
    }
}

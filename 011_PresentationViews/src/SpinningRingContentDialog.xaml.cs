/*
 * Hosts a content dialog that, once loaded, pushes its templated background border back along the
 * z axis.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace Presentation.Views;

public sealed partial class SpinningRingContentDialog : ContentDialog
{
    public SpinningRingContentDialog()
    {
        this.InitializeComponent();
    }

    private void ContentDialog_Loaded(object sender, RoutedEventArgs e)
    {
        // Assumes the template holds a Border named BackgroundElement; otherwise the next line
        // throws.
        var backgroundElement = (this.GetTemplateChild("BackgroundElement") as Microsoft.UI.Xaml.Controls.Border)!;

        backgroundElement.Translation = new System.Numerics.Vector3(0f, 0f, -100f);
    }
}

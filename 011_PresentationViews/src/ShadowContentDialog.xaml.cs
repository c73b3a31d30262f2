using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System.Numerics;

namespace Presentation.Views;

/// <summary>
/// Just like a normal <see cref="ContentDialog"/>, but its background element is moved along the z-axis when loaded.
/// </summary>
public sealed partial class ShadowContentDialog : ContentDialog
{
	public ShadowContentDialog()
	{
		InitializeComponent();
	}

	/// <summary>
	/// Runs once the template is applied; the template must hold a Border named BackgroundElement,
	/// else this throws.
	/// </summary>
	private void ContentDialog_Loaded(object sender, RoutedEventArgs e)
	{
		((Border)GetTemplateChild("BackgroundElement")).Translation = new Vector3(0, 0, -100F);
	}
}

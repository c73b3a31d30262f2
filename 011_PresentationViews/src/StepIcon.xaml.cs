/*
 * Exposes a selection flag, inner text and side text as dependency properties, which the control's
 * XAML content binds to because the constructor makes the control that content's DataContext.
 */
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml;
using Windows.Foundation;

namespace Presentation.Views;

public sealed partial class StepIcon : UserControl
{
    public static readonly DependencyProperty IconSideTextProperty = DependencyProperty.Register(
      nameof(IconSideText),
      typeof(string),
      typeof(StepIcon),
      new PropertyMetadata(string.Empty));

    /// <summary>
    /// Registered under the name IsSelected despite the field's name, so bindings and styles refer
    /// to IsSelected.
    /// </summary>
    public static readonly DependencyProperty IsSelectedPropertyProperty = DependencyProperty.Register(
      nameof(IsSelected),
      typeof(bool),
      typeof(StepIcon),
      new PropertyMetadata(false));
    public bool IsSelected
    {
        get => (bool)GetValue(IsSelectedPropertyProperty);
        set => SetValue(IsSelectedPropertyProperty, value);
    }

    /// <summary>
    /// Defaults to null, whereas IconSideText defaults to an empty string.
    /// </summary>
    public static readonly DependencyProperty IconInnerTextProperty = DependencyProperty.Register(
        nameof(IconInnerText),
        typeof(string),
        typeof(StepIcon),
        new PropertyMetadata(null));
    public string IconInnerText
    {
        get => (string)GetValue(IconInnerTextProperty);
        set => SetValue(IconInnerTextProperty, value);
    }
    public string IconSideText
    {
        get => (string)GetValue(IconSideTextProperty);
        set => SetValue(IconSideTextProperty, value);
    }

    public StepIcon()
    {
        // Content exists only after this call, so the DataContext is set afterwards. It is set on
        // the content root, so the control's own DataContext stays inherited from its parent.
        this.InitializeComponent();

        ((FrameworkElement)this.Content).DataContext = this;
    }
}

/*
 * A reusable icon button built as a WinUI user control around an inner button named
 * IconButtonRoot. Dependency properties hold the icon text, an indicator dot's visibility and
 * brushes, the button size and a name, so callers can set or bind them. Click subscriptions and
 * the Command value are passed straight through to the inner button rather than kept on this
 * control.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Automation;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using System.Windows.Input;

namespace Presentation.Views;

public sealed partial class IconButtonControl : UserControl
{
    public IconButtonControl()
    {
        // This must run before Click or Command are used, because both reach into IconButtonRoot,
        // which this call creates from the markup.
        InitializeComponent();
    }

    /// <summary>
    /// Defaults to false, so the dot starts hidden until a caller sets it.
    /// </summary>
    public static readonly DependencyProperty IsDotVisibleProperty =
        DependencyProperty.Register(
            "IsDotVisible", typeof(bool), typeof(IconButtonControl),
            new PropertyMetadata(false)
        );
    public bool IsDotVisible
    {
        get { return (bool)GetValue(IsDotVisibleProperty); }
        set
        {
            // Writes only when the value differs, so assigning the current value leaves the stored
            // value alone.
            if (IsDotVisible != value)
            {
                SetValue(IsDotVisibleProperty, value);
            }
        }
    }

    /// <summary>
    /// Defaults to an empty string rather than null, so reading Icon before it is set returns "".
    /// </summary>
    public static readonly DependencyProperty IconProperty =
        DependencyProperty.Register(
            "Icon", typeof(string), typeof(IconButtonControl),
            new PropertyMetadata(string.Empty)
        );
    public string Icon
    {
        get { return (string)GetValue(IconProperty); }
        set
        {
            if (Icon != value)
            {
                SetValue(IconProperty, value);
            }
        }
    }


    /// <summary>
    /// Defaults to null, so there is no dot brush until one is assigned.
    /// </summary>
    public static readonly DependencyProperty DotColorBrushProperty =
        DependencyProperty.Register(
            "DotColorBrush", typeof(SolidColorBrush), typeof(IconButtonControl),
            new PropertyMetadata(null)
        );
    public SolidColorBrush DotColorBrush
    {
        get { return (SolidColorBrush)GetValue(DotColorBrushProperty); }
        set { SetValue(DotColorBrushProperty, value); }
    }

    public static readonly DependencyProperty DotBorderBrushProperty =
        DependencyProperty.Register(
            "DotBorderBrush", typeof(SolidColorBrush), typeof(IconButtonControl),
            new PropertyMetadata(null)
        );
    public SolidColorBrush DotBorderBrush
    {
        get { return (SolidColorBrush)GetValue(DotBorderBrushProperty); }
        set { SetValue(DotBorderBrushProperty, value); }
    }

    /// <summary>
    /// Width and height both default to 20.0, and neither property validates its values, so
    /// negative or NaN values are stored as given.
    /// </summary>
    public static readonly DependencyProperty ButtonWidthProperty =
        DependencyProperty.Register(
            "ButtonWidth", typeof(double), typeof(IconButtonControl),
            new PropertyMetadata(20.0)
        );
    public double ButtonWidth
    {
        get { return (double)GetValue(ButtonWidthProperty); }
        set { SetValue(ButtonWidthProperty, value); }
    }

    public static readonly DependencyProperty ButtonHeightProperty =
        DependencyProperty.Register(
            "ButtonHeight", typeof(double), typeof(IconButtonControl),
            new PropertyMetadata(20.0)
        );
    public double ButtonHeight
    {
        get { return (double)GetValue(ButtonHeightProperty); }
        set { SetValue(ButtonHeightProperty, value); }
    }

    public new event RoutedEventHandler Click
    {
        // Handlers go onto the inner button, so the sender they receive is IconButtonRoot, not
        // this control.
        add => IconButtonRoot.Click += value;
        remove => IconButtonRoot.Click -= value;
    }

    public static readonly DependencyProperty CommandProperty =
        DependencyProperty.Register(
            "Command", typeof(ICommand), typeof(IconButtonControl),
            new PropertyMetadata(null)
        );
    public new ICommand? Command
    {
        // Reads and writes the inner button's Command directly. Setting it here leaves
        // CommandProperty on this control at its null default.
        get => IconButtonRoot.Command;
        set => IconButtonRoot.Command = value;
    }

    public static readonly DependencyProperty ButtonNameProperty =
        DependencyProperty.Register(
            "ButtonName", typeof(string), typeof(IconButtonControl),
            new PropertyMetadata(string.Empty)
        );
    public string? ButtonName
    {
        // Defaults to an empty string. A stored null is returned as null.
        get { return (string)GetValue(ButtonNameProperty); }
        set { SetValue(ButtonNameProperty, value); }
    }
}

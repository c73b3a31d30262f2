/*
 * Draws a slanted progress bar as a four-point polygon whose right edge moves with Progress.
 * Layout, label and colour settings are dependency properties, so XAML can bind or style them.
 * Only Progress has a change callback; it goes through the static ProgressBarCallBack to the
 * instance's UpdateBar, which rebuilds the fill shape from the current BarWidth, BarHeight and
 * BarIndentation. Changing those three alone does not redraw the fill until Progress changes
 * again.
 */
#nullable enable

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Windows.Foundation;

namespace Presentation.Views;

public sealed partial class ProgressBarControl : UserControl
{
    public static readonly DependencyProperty BarWidthProperty = DependencyProperty.Register(
        nameof(BarWidth), typeof(int), typeof(ProgressBarControl), new PropertyMetadata(400));

    public static readonly DependencyProperty BarHeightProperty = DependencyProperty.Register(
        nameof(BarHeight), typeof(int), typeof(ProgressBarControl), new PropertyMetadata(6));

    public static readonly DependencyProperty BarIndentationProperty = DependencyProperty.Register(
        nameof(BarIndentation), typeof(int), typeof(ProgressBarControl), new PropertyMetadata(5));

    public static readonly DependencyProperty StatusLabelProperty = DependencyProperty.Register(
        nameof(StatusLabel), typeof(string), typeof(ProgressBarControl), new PropertyMetadata("0%"));

    public static readonly DependencyProperty LabelMarginProperty = DependencyProperty.Register(
        nameof(LabelMargin), typeof(string), typeof(ProgressBarControl), new PropertyMetadata("0,0,0,0"));

    /// <summary>
    /// Progress is read as a percentage. Each change runs ProgressBarCallBack, and it is not
    /// clamped, so values above 100 push the fill past BarWidth.
    /// </summary>
    public static readonly DependencyProperty ProgressProperty = DependencyProperty.Register(
        nameof(Progress), typeof(int), typeof(ProgressBarControl), new PropertyMetadata(0, ProgressBarCallBack));

    public static readonly DependencyProperty FillColorProperty = DependencyProperty.Register(
        nameof(FillColor), typeof(SolidColorBrush), typeof(ProgressBarControl), new PropertyMetadata(null));

    public static readonly DependencyProperty EmptyColorProperty = DependencyProperty.Register(
        nameof(EmptyColor), typeof(SolidColorBrush), typeof(ProgressBarControl), new PropertyMetadata(null));

    public static readonly DependencyProperty UseStaticPercentageLabelProperty =
        DependencyProperty.Register(nameof(UseStaticPercentageLabel), typeof(bool), typeof(ProgressBarControl),
            new PropertyMetadata(defaultValue: false));


    public int BarWidth
    {
        get => (int)GetValue(BarWidthProperty);
        set => SetValue(BarWidthProperty, value);
    }

    public int BarHeight
    {
        get => (int)GetValue(BarHeightProperty);
        set => SetValue(BarHeightProperty, value);
    }

    public int BarIndentation
    {
        get => (int)GetValue(BarIndentationProperty);
        set => SetValue(BarIndentationProperty, value);
    }

    public string StatusLabel
    {
        get => (string)GetValue(StatusLabelProperty);
        set => SetValue(StatusLabelProperty, value);
    }

    public string LabelMargin
    {
        get => (string)GetValue(LabelMarginProperty);
        set => SetValue(LabelMarginProperty, value);
    }

    public int Progress
    {
        get => (int)GetValue(ProgressProperty);
        set => SetValue(ProgressProperty, value);
    }

    public SolidColorBrush FillColor
    {
        get => (SolidColorBrush)GetValue(FillColorProperty);
        set => SetValue(FillColorProperty, value);
    }

    public SolidColorBrush EmptyColor
    {
        get => (SolidColorBrush)GetValue(EmptyColorProperty);
        set
        {
            SetValue(EmptyColorProperty, value);
            ProgressPolygon.Fill = FillColor;
        }
    }

    public bool UseStaticPercentageLabel
    {
        get => (bool)GetValue(UseStaticPercentageLabelProperty);
        set => SetValue(UseStaticPercentageLabelProperty, value);
    }
    
    /// <summary>
    /// The full-width track shape, with y = 0 at the top and y = BarHeight at the bottom. The top
    /// edge is shifted right by BarIndentation, which makes the slant. A new collection is built on
    /// each read.
    /// </summary>
    public PointCollection EmptyBarPoints =>
        new PointCollection
        {
            new Point(0, BarHeight), // Bottom left
            new Point(BarIndentation, 0), // Top left
            new Point(BarWidth, 0), // Top right
            new Point(BarWidth - BarIndentation, BarHeight) // Bottom right
        };

    public ProgressBarControl()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Keeps the same slant as EmptyBarPoints but scales the right edge by progress. With BarWidth
    /// 400, BarIndentation 5 and progress 50, the top right is at x = 395 × 0.5 + 5 = 202.5 and the
    /// bottom right at x = 197.5. At 100 the points match EmptyBarPoints. At 0 the top right equals
    /// the top left and the bottom right equals the bottom left, so the shape has no area.
    /// </summary>
    private void UpdateBar(int progress)
    {
        // Divides by 100.0 rather than 100 so that values below 100 do not truncate to 0 through
        // integer division.
        var fraction = progress / 100.0;
        ProgressPolygon.Points = new PointCollection
        {
            new Point(0, BarHeight), // Bottom left
            new Point(BarIndentation, 0), // Top left
            new Point((BarWidth - BarIndentation) * fraction + BarIndentation, 0), // Top right
            new Point((BarWidth - BarIndentation) * fraction, BarHeight) // Bottom right
        };
    }

    /// <summary>
    /// The dependency property system calls this static method, so the sender is cast back to the
    /// control whose Progress changed.
    /// </summary>
    private static void ProgressBarCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var newValue = (int)e.NewValue;
        var bar = (ProgressBarControl)d;
        bar.UpdateBar(newValue);
    }
}

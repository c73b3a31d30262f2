/*
 * Defines a templated control for one chart series. It exposes a disk performance counter plus
 * display properties for the value text, unit, label and line brushes. All of these are dependency
 * properties that default to null, so they can be set from XAML or by binding. Chart controls pull
 * live readings through GetCurrentValueAsync, which awaits the counter, and then convert or
 * validate the result themselves.
 */
using System.Threading.Tasks;
using Domain.Interfaces;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;

namespace Presentation.Views;

public class Series : Control
{
    public Series()
    {
        // Makes the framework look up the default style whose key is the Series type, which
        // supplies the control template.
        DefaultStyleKey = typeof(Series);
    }

    #region DependencyProperties

    /// <summary>
    /// Source of the series' readings; GetCurrentValueAsync requires it to be set.
    /// </summary>
    public static readonly DependencyProperty DiskCounterProperty =
        DependencyProperty.Register("DiskCounter", typeof(IDiskPerformanceCounter), typeof(Series),
            new PropertyMetadata(null));

    /// <summary>
    /// Typed as a string, so it holds preformatted text rather than a number.
    /// </summary>
    public static readonly DependencyProperty ChartValueProperty =
        DependencyProperty.Register("ChartValue", typeof(string), typeof(Series), new PropertyMetadata(null));

    public static readonly DependencyProperty ChartUnitProperty =
        DependencyProperty.Register("ChartUnit", typeof(string), typeof(Series),
            new PropertyMetadata(null));

    public static readonly DependencyProperty ChartLabelProperty =
        DependencyProperty.Register("ChartLabel", typeof(string), typeof(Series), new PropertyMetadata(null));

    public static readonly DependencyProperty ChartLineBrushProperty =
        DependencyProperty.Register("ChartLineBrush", typeof(Brush), typeof(Series),
            new PropertyMetadata(null));

    #region image

    /// <summary>
    /// Typed as SolidColorBrush rather than Brush, so only a solid color is accepted for the
    /// shadow.
    /// </summary>
    public static readonly DependencyProperty ChartLineShadowBrushProperty =
        DependencyProperty.Register("ChartLineShadowBrush", typeof(SolidColorBrush), typeof(Series),
            new PropertyMetadata(null));

    public IDiskPerformanceCounter DiskCounter
    {
        get => (IDiskPerformanceCounter)GetValue(DiskCounterProperty);
        set => SetValue(DiskCounterProperty, value);
    }

    public string ChartValue
    {
        get => (string)GetValue(ChartValueProperty);
        set => SetValue(ChartValueProperty, value);
    }

    public string ChartUnit
    {
        get => (string)GetValue(ChartUnitProperty);
        set => SetValue(ChartUnitProperty, value);
    }

    public string ChartLabel
    {
        get => (string)GetValue(ChartLabelProperty);
        set => SetValue(ChartLabelProperty, value);
    }

    public Brush ChartLineBrush
    {
        get => (Brush)GetValue(ChartLineBrushProperty);
        set => SetValue(ChartLineBrushProperty, value);
    }

    public SolidColorBrush ChartLineShadowBrush
    {
        get => (SolidColorBrush)GetValue(ChartLineShadowBrushProperty);
        set => SetValue(ChartLineShadowBrushProperty, value);
    }

    #endregion

    #endregion

    /// <summary>
    /// Returns the counter's raw reading unchanged. If DiskCounter is null, the call throws
    /// NullReferenceException.
    /// </summary>
    public async Task<double> GetCurrentValueAsync()
    {
        return await DiskCounter.GetValueAsync();
    }
}

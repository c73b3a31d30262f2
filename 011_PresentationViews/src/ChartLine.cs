/*
 * Holds one plotted series: its name, raw Values, the PointCollection drawn from them, line and
 * shadow brushes, and an Ellipse marking the current value.
 */
using System.Collections.Generic;
using Microsoft.UI.Xaml.Media;
using Windows.Foundation;
using Microsoft.UI.Xaml.Shapes;

namespace Presentation.Views;

public class ChartLine
{
    public string Name { get; set; }
    public List<double> Values { get; set; } = new();
    public PointCollection ChartPoints { get; set; } = new PointCollection();
    public Brush LineColor { get; set; }
    public SolidColorBrush LineShadowColor { get; set; }
    public Ellipse CurrentValueDot { get; set; }
}

/*
 * Draws a scrolling line chart with one line per series in SeriesList and a right-aligned "now"
 * edge. On Loaded, DrawChart sizes the grid from ChartWidth/ChartXCount and builds one ChartLine
 * per series, seeded with NaN. It then draws the grid, the axis labels, the unit text and the
 * shadowed polylines, and starts a DispatcherTimer. A subclass supplies GetCurrentValueAsync and
 * the tick handler. AddNewPoints shifts each line's fixed-size value window, and DrawPoints
 * rescales and maps the values to canvas points. A missing counter or failed first read switches
 * the chart into an error state, and Unloaded stops the timer and clears the drawn elements.
 */
using Microsoft.UI.Composition;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Hosting;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using Presentation.Interfaces;
using Presentation.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using Windows.Foundation;

namespace Presentation.Views;
public abstract partial class ChartControl : UserControl, INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Each series is matched to its ChartLine through ChartLabel, so labels must be unique;
    /// GetChartLine and UpdateLabel both take the first match.
    /// </summary>
    public static readonly DependencyProperty SeriesListProperty = DependencyProperty.Register("SeriesList", typeof(IList<FrameworkElement>), typeof(ChartControl), new PropertyMetadata(0));
    public static readonly DependencyProperty ChartWidthProperty = DependencyProperty.Register("ChartWidth", typeof(int), typeof(ChartControl), new PropertyMetadata(0));
    public static readonly DependencyProperty ChartHeightProperty = DependencyProperty.Register("ChartHeight", typeof(int), typeof(ChartControl), new PropertyMetadata(0));
    public static readonly DependencyProperty ChartXCountProperty = DependencyProperty.Register("ChartXCount", typeof(int), typeof(ChartControl), new PropertyMetadata(0));
    /// <summary>
    /// Value units per pixel of height. CalculateScale recomputes it, and DrawPoints divides values
    /// by it to get a y offset from the bottom edge.
    /// </summary>
    public static readonly DependencyProperty ChartScaleFactorProperty = DependencyProperty.Register("ChartScaleFactor", typeof(double), typeof(ChartControl), new PropertyMetadata(0d));
    public static readonly DependencyProperty UpdateIntervalProperty = DependencyProperty.Register("UpdateInterval", typeof(int), typeof(ChartControl), new PropertyMetadata(0));
    public static readonly DependencyProperty ShadowBlurRadiusProperty = DependencyProperty.Register("ShadowBlurRadius", typeof(double), typeof(ChartControl), new PropertyMetadata(0d));
    public static readonly DependencyProperty ShadowOpacityProperty = DependencyProperty.Register("ShadowOpacity", typeof(double), typeof(ChartControl), new PropertyMetadata(0d));
    /// <summary>
    /// Only ChartYUnit has a change callback; DpCallBack copies the control's DataContext onto
    /// every series when it changes.
    /// </summary>
    public static readonly DependencyProperty ChartYUnitProperty = DependencyProperty.Register("ChartYUnit", typeof(string), typeof(ChartControl), new PropertyMetadata(null, DpCallBack));
    public static readonly DependencyProperty ChartXUnitProperty = DependencyProperty.Register("ChartXUnit", typeof(string), typeof(ChartControl), new PropertyMetadata(null));

    public static readonly DependencyProperty NetColorProperty = DependencyProperty.Register("NetColor", typeof(SolidColorBrush), typeof(ChartControl), new PropertyMetadata(null));
    public static readonly DependencyProperty NetColorStartProperty = DependencyProperty.Register("NetColorStart", typeof(SolidColorBrush), typeof(ChartControl), new PropertyMetadata(null));
    public static readonly DependencyProperty TextColorProperty = DependencyProperty.Register("TextColor", typeof(SolidColorBrush), typeof(ChartControl), new PropertyMetadata(null));

    private const int XSpaceMultiplier = 5;
    private const int IndicatorDotSize = 8;

    /// <summary>
    /// One entry per series, built in DrawChart in SeriesList order; each holds the rolling Values,
    /// the rendered ChartPoints and the current-value dot.
    /// </summary>
    protected List<ChartLine> charts = new();

    /// <summary>
    /// Pixels between two consecutive samples, set once in DrawChart by integer division, e.g. 300
    /// / 60 = 5.
    /// </summary>
    private int _chartXSpace;
    /// <summary>
    /// Pixel gap between horizontal grid lines and between Y labels.
    /// </summary>
    private int _chartYSpace = 40;

    private List<TextBlock> _yLabels = new();
    private List<TextBlock> _xLabels = new();

    private TextBlock _yUnit;

    /// <summary>
    /// Set false only after a full successful pass of AddNewPoints; it decides whether a failed
    /// read stops the timer.
    /// </summary>
    private bool _isInitialIteration = true;

    /// <summary>
    /// Grid lines mapped to whether they are the right-edge vertical line, so RefreshChartBrushes
    /// can give that line NetColorStart again.
    /// </summary>
    private Dictionary<Line, bool> _chartNet = new();

    private DispatcherTimer _dispatcherTimer;
    protected bool _isLoggedOnce = false;

    private bool _isChartError;
    /// <summary>
    /// Raised with an empty property name, which by INotifyPropertyChanged convention signals that
    /// all properties may have changed.
    /// </summary>
    public bool IsChartError
    {
        get { return _isChartError; }
        set
        {
            if (value != _isChartError)
            {
                _isChartError = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
            }
        }
    }


    public ChartControl()
    {
        // Gives each instance its own list rather than relying on the registered default value.
        SeriesList = new List<Series>();
        InitializeComponent();
        Loaded += DrawChart;
        Unloaded += ChartControl_Unloaded;
    }

    /// <summary>
    /// Stops and unhooks the timer, then drops all drawn elements and label and grid bookkeeping so
    /// a later Loaded can redraw from scratch.
    /// </summary>
    private void ChartControl_Unloaded(object sender, RoutedEventArgs e)
    {
        _dispatcherTimer.Stop();
        _dispatcherTimer.Tick -= DispatherTickAsync;
        ChartCanvas.Children.Clear();
        _yLabels.Clear();
        _xLabels.Clear();
        _chartNet.Clear();
        GC.Collect();
    }

    public IList<Series> SeriesList
    {
        get { return (IList<Series>)GetValue(SeriesListProperty); }
        set { SetValue(SeriesListProperty, value); }
    }

    public int ChartWidth
    {
        get { return (int)GetValue(ChartWidthProperty); }
        set { SetValue(ChartWidthProperty, value); }
    }

    public int ChartHeight
    {
        get { return (int)GetValue(ChartHeightProperty); }
        set { SetValue(ChartHeightProperty, value); }
    }

    public int ChartXCount
    {
        get { return (int)GetValue(ChartXCountProperty); }
        set { SetValue(ChartXCountProperty, value); }
    }

    public double ChartScaleFactor
    {
        get { return (double)GetValue(ChartScaleFactorProperty); }
        set { SetValue(ChartScaleFactorProperty, value); }
    }

    public int UpdateInterval
    {
        get { return (int)GetValue(UpdateIntervalProperty); }
        set { SetValue(UpdateIntervalProperty, value); }
    }

    public double ShadowBlurRadius
    {
        get { return (double)GetValue(ShadowBlurRadiusProperty); }
        set { SetValue(ShadowBlurRadiusProperty, value); }
    }

    public double ShadowOpacity
    {
        get { return (double)GetValue(ShadowOpacityProperty); }
        set { SetValue(ShadowOpacityProperty, value); }
    }

    public string ChartYUnit
    {
        get { return (string)GetValue(ChartYUnitProperty); }
        set { SetValue(ChartYUnitProperty, value); }
    }

    public string ChartXUnit
    {
        get { return (string)GetValue(ChartXUnitProperty); }
        set { SetValue(ChartXUnitProperty, value); }
    }

    public SolidColorBrush NetColor
    {
        get { return (SolidColorBrush)GetValue(NetColorProperty); }
        set { SetValue(NetColorProperty, value); }
    }

    public SolidColorBrush NetColorStart
    {
        get { return (SolidColorBrush)GetValue(NetColorStartProperty); }
        set { SetValue(NetColorStartProperty, value); }
    }

    public SolidColorBrush TextColor
    {
        get { return (SolidColorBrush)GetValue(TextColorProperty); }
        set { SetValue(TextColorProperty, value); }
    }

    /// <summary>
    /// Interval is read from UpdateInterval in whole seconds. A new timer is created on every call,
    /// so it runs once per DrawChart.
    /// </summary>
    public void DispatcherTimerSetup()
    {
        _dispatcherTimer = new DispatcherTimer();
        _dispatcherTimer.Tick += DispatherTickAsync;
        _dispatcherTimer.Interval = TimeSpan.FromSeconds(UpdateInterval);
        _dispatcherTimer.Start();
    }
    public abstract Task<double> GetCurrentValueAsync(Series series);
    public abstract void DispatherTickAsync(object sender, object e);

    /// <summary>
    /// Appends one new sample per series and drops the oldest, keeping each window at ChartXCount +
    /// 1 values. It returns false and stops early on the first series without a counter or with a
    /// failed read. Double.MinValue from GetCurrentValueAsync marks a failed read. On the first
    /// pass this also puts the chart into the error state; on later passes the previous values are
    /// kept.
    /// </summary>
    protected async Task<bool> AddNewPoints()
    {
        foreach (var series in SeriesList)
        {
            if (series.DiskCounter == null)
            {
                MarkChartAsNotAvailable();
                return false;
            }

            var value = await GetCurrentValueAsync(series);
            if (value == Double.MinValue)
            {
                if (_isInitialIteration)
                {
                    MarkChartAsNotAvailable();
                    _dispatcherTimer.Stop();
                }

                return false;
            }

            var chartLine = GetChartLine(series);
            // Removing before adding keeps the window length constant, so index 0 stays the left
            // edge and the last index the right edge.
            chartLine.Values.RemoveAt(0);
            chartLine.Values.Add(value);
        }

        _isInitialIteration = false;

        return true;
    }

    /// <summary>
    /// Rebuilds every series' ChartPoints from its Values. It recalculates the scale and Y labels
    /// first, so all lines share one scale.
    /// </summary>
    protected void DrawPoints()
    {
        foreach (var series in SeriesList)
        {
            if (series.DiskCounter == null)
            {
                return;
            }

            CalculateScale();
            UpdateYLabels();

            var line = GetChartLine(series);

            line.ChartPoints.Clear();

            var i = 0;
            foreach (var value in line.Values)
            {
                // NaN slots from FillChartWithNan are skipped, so a fresh chart grows from the
                // right edge leftwards as samples arrive.
                if (!Double.IsNaN(value))
                {
                    // Example: with _chartXSpace 5, ChartHeight 200 and scale 1.2, value 120 at
                    // index 60 maps to (300, 200 - 100) = (300, 100).
                    line.ChartPoints.Add(new Point(i * _chartXSpace, ChartHeight - (value / ChartScaleFactor)));
                }

                i++;
            }

            if (line.ChartPoints.Count != 0)
            {
                var lastPoint = line.ChartPoints.Last();
                // Offsets by half the dot size so the 8-pixel dot is centred on the newest point.
                line.CurrentValueDot.Margin = new Thickness(lastPoint.X - IndicatorDotSize / 2, lastPoint.Y - IndicatorDotSize / 2, 0, 0);
            }

            // Shows the newest sample even if it is NaN; the rounding rule is in UpdateLabel.
            UpdateLabel(line.Values.Last(), line.Name);
        }
    }

    /// <summary>
    /// Reapplies the current brushes to grid lines, labels and unit. In the error state it also
    /// greys series lines and dots with TextColor.
    /// </summary>
    private void RefreshChartBrushes()
    {
        foreach (var item in _chartNet)
        {
            item.Key.Stroke = item.Value ? NetColorStart : NetColor;
        }

        _yLabels.ForEach(y => y.Foreground = TextColor);
        _xLabels.ForEach(x => x.Foreground = TextColor);
        if (_yUnit != null)
        {
            _yUnit.Foreground = TextColor;
        }

        if (IsChartError)
        {
            foreach (var series in SeriesList)
            {
                series.ChartLineBrush = TextColor;
            }

            charts.ForEach(chartLine => chartLine.CurrentValueDot.Fill = TextColor);
        }
    }

    /// <summary>
    /// Needs DrawChart to have run first, since it uses _dispatcherTimer and _yUnit. Y labels are
    /// blanked, X labels are dimmed to half opacity, and every series shows the not-available text
    /// in TextColor.
    /// </summary>
    private void MarkChartAsNotAvailable()
    {
        IsChartError = true;
        _dispatcherTimer.Stop();

        _yUnit.Text = string.Empty;
        _yLabels.ForEach(label => label.Text = string.Empty);
        _xLabels.ForEach(label => label.Opacity = 0.5);

        foreach (var series in SeriesList)
        {
            series.ChartValue = InstanceProvider<IResourceFetcher>.Instance.Fetch(ResourceKeys.NotAvailableText);
            series.ChartLineBrush = TextColor;
        }

        charts.ForEach(chartLine => chartLine.CurrentValueDot.Fill = TextColor);
    }

    /// <summary>
    /// Order matters: lines and NaN windows must exist before polylines and dots are created. The
    /// timer starts last, after all elements are on the canvas.
    /// </summary>
    private void DrawChart(object sender, object e)
    {
        _chartXSpace = ChartWidth / ChartXCount;

        charts = new List<ChartLine>();
        foreach (var series in SeriesList)
        {
            charts.Add(new ChartLine { Name = series.ChartLabel, LineColor = series.ChartLineBrush, LineShadowColor = series.ChartLineShadowBrush });
        }

        FillChartWithNan();

        DrawNet(_chartXSpace, _chartYSpace);
        DrawXLabels();
        DrawYLabels();
        DrawYUnit();
        DrawChartPolylines();
        DispatcherTimerSetup();
    }

    private void FillChartWithNan()
    {
        foreach (var chartLine in charts)
        {
            // ChartXCount + 1 slots cover both edges, e.g. ChartXCount 60 gives indices 0..60, so
            // x runs from 0 to 60 * 5 = 300.
            for (int x = 0; x < ChartXCount + 1; x++)
            {
                chartLine.Values.Add(Double.NaN);
            }
        }
    }

    private ChartLine GetChartLine(Series series)
    {
        var currentChart = charts.FirstOrDefault(x => x.Name == series.ChartLabel);
        if (currentChart == null)
        {
            throw new Exception($"Cannot find chart line with the name {series.ChartLabel}.");
        }
        return currentChart;
    }

    /// <summary>
    /// Values below 10 keep two decimals, larger ones are rounded to integers, e.g. 3.14159 becomes
    /// "3.14" and 123.6 becomes "124".
    /// </summary>
    private void UpdateLabel(double value, string chartName)
    {
        var currentLabel = SeriesList.FirstOrDefault(x => x.ChartLabel == chartName);

        currentLabel.ChartValue = value < 10 ? Math.Round(value, 2).ToString() : Math.Round(value).ToString();
        currentLabel.ChartUnit = ChartYUnit;

    }

    /// <summary>
    /// Takes the ceiling of the largest value across all lines, divides by ChartHeight and rounds
    /// up to one decimal. Example: max 237.4 gives 238 / 200 = 1.19, shown as 1.2. Max returns NaN
    /// only when every value is NaN; that fails the &gt; 0 test, so the previous scale is kept.
    /// </summary>
    private void CalculateScale()
    {
        var maxPoint = Math.Ceiling(charts.SelectMany(x => x.Values).Max());

        if (maxPoint > 0)
        {
            ChartScaleFactor = Math.Ceiling(maxPoint / ChartHeight * 10) / 10;
        }
    }

    /// <summary>
    /// Labels sit 40 px apart from the bottom, so with scale 1.2 they read 0, 48, 96 and so on.
    /// </summary>
    private void UpdateYLabels()
    {
        int offset = 0;
        foreach (var label in _yLabels)
        {
            var value = offset * ChartScaleFactor;
            label.Text = value < 10 ? Math.Round(value, 2).ToString() : Math.Round(value).ToString();
            offset += _chartYSpace;
        }
    }

    /// <summary>
    /// Vertical lines come every xSpace * 5 pixels, e.g. every 25 px for a 5 px sample gap. Only a
    /// line landing exactly on ChartWidth, the "now" edge, gets NetColorStart, so it appears only
    /// when ChartWidth is a multiple of that step. Horizontal lines come every ySpace pixels.
    /// </summary>
    private void DrawNet(int xSpace, int ySpace)
    {
        for (var i = 0; i <= ChartWidth; i += xSpace * XSpaceMultiplier)
        {
            var line = new Line()
            {
                StrokeThickness = 1,
                StrokeDashArray = new DoubleCollection { 3 },
                Stroke = (i == ChartWidth) ? NetColorStart : NetColor,
                X1 = i,
                X2 = i,
                Y1 = 0,
                Y2 = ChartHeight
            };

            _chartNet.Add(line, i == ChartWidth);

            ChartCanvas.Children.Add(line);
        }

        for (var i = 0; i <= ChartHeight; i += ySpace)
        {
            var line = new Line()
            {
                StrokeThickness = 1,
                StrokeDashArray = new DoubleCollection { 3 },
                Stroke = NetColor,
                X1 = 0,
                X2 = ChartWidth,
                Y1 = i,
                Y2 = i
            };

            _chartNet.Add(line, false);

            ChartCanvas.Children.Add(line);
        }
    }

    /// <summary>
    /// Labels are placed from the right edge leftwards at the same step as the vertical grid lines.
    /// The text is the step converted back to sample units, e.g. i = 25 with 60 samples over 300 px
    /// gives "-5" plus ChartXUnit; i = 0 uses the localized "now" text.
    /// </summary>
    private void DrawXLabels()
    {
        int offsetX = -12;
        int offsetY = 6;
        for (int i = 0; i <= ChartWidth; i += _chartXSpace * XSpaceMultiplier)
        {
            var label = i == 0 ? InstanceProvider<IResourceFetcher>.Instance.Fetch(ResourceKeys.NowText) : "-" + (i * ChartXCount / ChartWidth).ToString() + ChartXUnit;
            var xTextBox = CreateTextBox(label, ChartWidth - i + offsetX, ChartHeight + offsetY, TextAlignment.Left);
            _xLabels.Add(xTextBox);
            ChartCanvas.Children.Add(xTextBox);
        }
    }

    private void DrawYUnit()
    {
        _yUnit = CreateTextBox(ChartYUnit, 0, -24, TextAlignment.Left);
        ChartCanvas.Children.Add(_yUnit);
    }

    protected void UpdateUnits()
    {
        _yUnit.Text = ChartYUnit;
    }

    /// <summary>
    /// Start as raw pixel offsets, then UpdateYLabels overwrites them with scaled values. The 10 px
    /// upward shift roughly centres each label on its grid line.
    /// </summary>
    private void DrawYLabels()
    {
        int offsetX = -64;
        int offsetY = 10;
        for (int i = 0; i <= ChartHeight; i += _chartYSpace)
        {
            var yTextBox = CreateTextBox(i.ToString(), offsetX, ChartHeight - i - offsetY, TextAlignment.Right);
            _yLabels.Add(yTextBox);
            ChartCanvas.Children.Add(yTextBox);
        }
    }

    /// <summary>
    /// The fixed 50 px width lets right-aligned Y labels placed at -64 end just left of the chart.
    /// </summary>
    private TextBlock CreateTextBox(string label, double leftOffset, double topOffset, TextAlignment aligment)
    {
        return new TextBlock()
        {
            Text = label,
            Foreground = TextColor,
            Margin = new Thickness(leftOffset, topOffset, 0, 0),
            TextAlignment = aligment,
            Width = 50,
        };
    }

    /// <summary>
    /// Each polyline sits in a Border sized to the whole chart, so its shadow visual can span the
    /// chart area. The dot starts at the bottom-right corner until DrawPoints moves it.
    /// </summary>
    private void DrawChartPolylines()
    {
        foreach (var chartLine in charts)
        {
            var border = new Border();
            border.Height = ChartHeight;
            border.Width = ChartWidth;

            var polyline = new Polyline();
            polyline.StrokeThickness = 2;
            polyline.Stroke = chartLine.LineColor;
            polyline.Points = chartLine.ChartPoints;

            border.Child = polyline;

            ChartCanvas.Children.Add(border);

            chartLine.CurrentValueDot = new Ellipse()
            {
                Height = IndicatorDotSize,
                Width = IndicatorDotSize,
                Fill = chartLine.LineColor,
                Margin = new Thickness(ChartWidth - (IndicatorDotSize / 2), ChartHeight - (IndicatorDotSize / 2), 0, 0)
            };

            ChartCanvas.Children.Add(chartLine.CurrentValueDot);

            AddShadowEffect(chartLine.CurrentValueDot, chartLine.CurrentValueDot.ActualWidth, chartLine.CurrentValueDot.ActualHeight, chartLine.CurrentValueDot.GetAlphaMask(), chartLine.LineShadowColor);

            // The polyline's alpha mask makes the shadow follow the line's shape rather than the
            // Border's rectangle.
            AddShadowEffect(border, ChartWidth, ChartHeight, polyline.GetAlphaMask(), chartLine.LineShadowColor);
        }
    }

    /// <summary>
    /// Builds a composition drop shadow in the given colour with the control's blur and opacity. It
    /// is hosted in a sprite visual of the given size and attached as the element's child visual.
    /// </summary>
    private void AddShadowEffect(UIElement uiElement, double width, double height, CompositionBrush mask, SolidColorBrush shadowColor)
    {
        var visual = ElementCompositionPreview.GetElementVisual(uiElement);
        var compositor = visual.Compositor;

        var shadow = compositor.CreateDropShadow();
        shadow.Color = shadowColor.Color;
        shadow.BlurRadius = (float)ShadowBlurRadius;
        shadow.Opacity = (float)ShadowOpacity;
        shadow.Mask = mask;

        var shadowVisual = compositor.CreateSpriteVisual();
        shadowVisual.Shadow = shadow;
        shadowVisual.Size = new Vector2((float)width, (float)height);

        ElementCompositionPreview.SetElementChildVisual(uiElement, shadowVisual);
    }

    /// <summary>
    /// Runs on ChartYUnit changes and skips the copy while the control has no DataContext.
    /// </summary>
    private static void DpCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is ChartControl chartControl && chartControl.DataContext is not null)
        {
            foreach (var item in chartControl.SeriesList)
            {
                item.DataContext = chartControl.DataContext;
            }
        }
    }
}

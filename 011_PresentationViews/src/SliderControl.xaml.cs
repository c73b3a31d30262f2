/*
 * A user control that shows a slider's current value in a label that moves along the bar with the
 * thumb. Slider_ValueChanged passes each new value to ChangeValue, which picks the label text,
 * measures the label and computes a horizontal offset from where the value sits between MinValue
 * and MaxValue. It then moves the label's panel with a composition expression animation on its
 * Translation. Range, bar width and unit come from dependency properties set by the host, and the
 * constructor calls ChangeValue(0) once so the label starts at the left.
 */
using System;

using Domain.Utils;

using Microsoft.UI.Composition;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;

using Presentation.Interfaces;
using Presentation.Localization.Languages;

using Windows.Foundation;

using ResourceFetcher = Presentation.ViewModels.InstanceProvider<Presentation.Interfaces.IResourceFetcher>;

namespace Presentation.Views;

public sealed partial class SliderControl : UserControl
{
    public static readonly DependencyProperty StepFrequencyProperty =
               DependencyProperty.Register(nameof(StepFrequency), typeof(int), typeof(SliderControl), new PropertyMetadata(1));
    public static readonly DependencyProperty SmallChangeProperty =
                   DependencyProperty.Register(nameof(SmallChange), typeof(int), typeof(SliderControl), new PropertyMetadata(1));
    public static readonly DependencyProperty MaxValueProperty =
                   DependencyProperty.Register(nameof(MaxValue), typeof(int), typeof(SliderControl), new PropertyMetadata(1));
    public static readonly DependencyProperty MinValueProperty =
                   DependencyProperty.Register(nameof(MinValue), typeof(int), typeof(SliderControl), new PropertyMetadata(0));
    public static readonly DependencyProperty UnitProperty =
                   DependencyProperty.Register(nameof(Unit), typeof(string), typeof(SliderControl), new PropertyMetadata(""));
    public static readonly DependencyProperty BarWidthProperty =
                   DependencyProperty.Register(nameof(BarWidth), typeof(int), typeof(SliderControl), new PropertyMetadata(400));
    public static readonly DependencyProperty LabelMarginProperty =
                   DependencyProperty.Register(nameof(LabelMargin), typeof(string), typeof(SliderControl), new PropertyMetadata("0,0,0,0"));
    public static readonly DependencyProperty SliderValueProperty =
                   DependencyProperty.Register(nameof(SliderValue), typeof(int), typeof(SliderControl), new PropertyMetadata(100));
    public static readonly DependencyProperty AutomationIdProperty =
       DependencyProperty.Register(nameof(AutomationId), typeof(string), typeof(SliderControl), new PropertyMetadata(string.Empty));


    /// <summary>
    /// Taken once for the UI thread in the constructor and used to build a new animation on every
    /// value change.
    /// </summary>
    private Compositor _compositor;
    /// <summary>
    /// Last offset in pixels computed by ChangeValue, exposed through ValueInfoMargin and
    /// Thickness.
    /// </summary>
    private double _valueInfoMargin;

    public SliderControl()
    {
        this.InitializeComponent();

        _compositor = Microsoft.UI.Xaml.Media.CompositionTarget.GetCompositorForCurrentThread();
        // Property values set by the host are applied after the constructor, so this first run
        // uses the defaults (Min 0, Max 1, BarWidth 400). Value 0 gives the OFF text and offset 0.
        ChangeValue(0);
    }

    public int StepFrequency
    {
        get { return (int)GetValue(StepFrequencyProperty); }
        set { SetValue(StepFrequencyProperty, value); }
    }

    public int SmallChange
    {
        get { return (int)GetValue(SmallChangeProperty); }
        set { SetValue(SmallChangeProperty, value); }
    }

    public int MaxValue
    {
        get { return (int)GetValue(MaxValueProperty); }
        set { SetValue(MaxValueProperty, value); }
    }

    public int MinValue
    {
        get { return (int)GetValue(MinValueProperty); }
        set { SetValue(MinValueProperty, value); }
    }

    public string Unit
    {
        get { return (string)GetValue(UnitProperty); }
        set { SetValue(UnitProperty, value); }
    }

    public int BarWidth
    {
        get { return (int)GetValue(BarWidthProperty); }
        set { SetValue(BarWidthProperty, value); }
    }

    public string LabelMargin
    {
        get => (string)GetValue(LabelMarginProperty);
        set => SetValue(LabelMarginProperty, value);
    }

    public int SliderValue
    {
        get => (int)GetValue(SliderValueProperty);
        set => SetValue(SliderValueProperty, value);
    }

    public string AutomationId
    {
        get => (string)GetValue(AutomationIdProperty);
        set => SetValue(AutomationIdProperty, value);
    }

    /// <summary>
    /// A uniform margin on all four sides, rebuilt from ValueInfoMargin on each read.
    /// </summary>
    public Thickness Thickness
    {
        get { return new Thickness(ValueInfoMargin); }
    }

    public double ValueInfoMargin
    {
        get => _valueInfoMargin;
        set
        {
            _valueInfoMargin = value;
        }
    }

    private void Slider_ValueChanged(object sender, RangeBaseValueChangedEventArgs e)
    {
        ChangeValue(e.NewValue);
    }

    private void ChangeValue(double newValue)
    {
        string newValueText = $"{newValue}";
        var resourceFetcher = ResourceFetcher.Instance;

        // Values treated by EqualsPrecision with 0.01 as zero show the localized OFF text instead
        // of the number.
        if (newValue.EqualsPrecision(0, 0.01))
        {
            newValueText = resourceFetcher.Fetch(ResourceKeys.OFF);
        }

        // Checked after the zero case, so when MaxValue is 0 the UNLIMIT text replaces OFF.
        if (newValue.EqualsPrecision(MaxValue, 0.01))
        {
            newValueText = resourceFetcher.Fetch(ResourceKeys.UNLIMIT);
        }

        SliderValueTB.Text = newValueText;
        // Measuring with unbounded size updates DesiredSize to the new text's natural width;
        // without it the offset below would use the previous text's width.
        SliderValueTB.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

        // With fraction f = (value - Min) / (Max - Min), the offset is round(BarWidth*f -
        // labelWidth*f). The label therefore runs from 0 at Min to BarWidth minus its width at
        // Max. Example: Min 0, Max 100, BarWidth 400, value 50 and label width 40 give 200 - 20 =
        // 180.
        ValueInfoMargin = Math.Round((BarWidth * (newValue - MinValue) / (MaxValue - MinValue)) - (SliderValueTB.DesiredSize.Width * ((newValue - MinValue) / (MaxValue - MinValue))));

        // The expression is a constant vector holding the offset, so the panel moves straight to
        // the new position on each change.
        var expressionAnimation = _compositor.CreateExpressionAnimation();
        expressionAnimation.Expression = $"Vector3({ValueInfoMargin}, 0, 0)";
        expressionAnimation.Target = "Translation";
        expressionAnimation.SetExpressionReferenceParameter("source", SliderValueSP);
        SliderValueSP.StartAnimation(expressionAnimation);
    }
}

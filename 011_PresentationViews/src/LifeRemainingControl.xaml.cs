/*
 * Shows a device's remaining life as a progress bar, plus a dot and a percent label placed along
 * it. Setting LifeRemainingValue runs the static change callback. That callback sets the bar's
 * progress and colour, then positions the dot and the label from the bar's width and indentation.
 * Values outside 1 to 100 count as no data: the bar is emptied, the dot is hidden and the label
 * shows a fetched resource string.
 */
using System.CodeDom.Compiler;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using Presentation.Interfaces;
using Presentation.ViewModels;

namespace Presentation.Views;

public sealed partial class LifeRemainingControl
{
    #region Public Properties

    public uint DeviceId
    {
        get => (uint)GetValue(DeviceIdProperty);
        set => SetValue(DeviceIdProperty, value);
    }

    public int LifeRemainingValue
    {
        get => (int)GetValue(LifeRemainingProperty);
        set => SetValue(LifeRemainingProperty, value);
    }

    #endregion

    public static readonly DependencyProperty DeviceIdProperty =
        DependencyProperty.Register("DeviceId", typeof(uint), typeof(LifeRemainingControl),
            new PropertyMetadata(0u));

    public static readonly DependencyProperty LifeRemainingProperty =
        DependencyProperty.Register("LifeRemainingValue", typeof(int), typeof(LifeRemainingControl),
            new PropertyMetadata(0, LifeRemainingCallBack));

    public LifeRemainingControl()
    {
        InitializeComponent();
    }

    private static void UpdateBar(int lifeRemaining, LifeRemainingControl lrc)
    {
        // Out-of-range input, including 0 and negatives, is drawn as an empty bar rather than
        // clamped to the nearest limit.
        if (lifeRemaining is < 1 or > 100)
            lifeRemaining = 0;

        var greenBrush =
            (SolidColorBrush)Application.Current.Resources["LifeGreat"];

        var redBrush =
            (SolidColorBrush)Application.Current.Resources["LifeBad"];

        lrc.ProgressBar.Progress = lifeRemaining;

        // Low values switch the fill to the "LifeBad" brush: 4 is red, 5 and above stay green.
        if (lifeRemaining < 5)
        {
            lrc.ProgressBar.FillColor = redBrush;
        }
        else
        {
            lrc.ProgressBar.FillColor = greenBrush;
        }
    }

    private static void UpdateDotAndText(int lifeRemaining, LifeRemainingControl lrc)
    {
        if (lifeRemaining is < 1 or > 100)
        {
            var resourceFetcher = InstanceProvider<IResourceFetcher>.Instance;

            lrc.PercentValue.Text = resourceFetcher.Fetch(ResourceKeys.CommsNA);
            lrc.Dot.Visibility = Visibility.Collapsed;
            return;
        }

        // The dot's left edge tracks the fill end, pulled back by half the bar indentation. For
        // example, BarWidth 200, BarIndentation 10 and value 50 give 0.5 * 200 - 5 = 95.
        var normalizedValue = lifeRemaining / 100.0;
        var left = lrc.ProgressBar.BarWidth * normalizedValue - (lrc.ProgressBar.BarIndentation / 2);

        var strLifeRemaining = lifeRemaining.ToString();

        double indentation = 0;

        // Wider numbers shift the label further left of the dot, so "50" sits 10 units left (85 in
        // the example above) and "100" sits 30 units left.
        switch (strLifeRemaining.Length)
        {
            case 1:
                indentation = 0;
                break;
            case 2:
                indentation = 10;
                break;
            case 3:
                indentation = 30;
                break;
        }

        lrc.Dot.Visibility = Visibility.Visible;
        Canvas.SetLeft(lrc.Dot, left);
        Canvas.SetLeft(lrc.PercentValue, left - indentation);

        // The text is set after positioning because the no-data branch above replaces it with a
        // resource string instead.
        lrc.PercentValue.Text = lifeRemaining + "%";
    }

    private static void LifeRemainingCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var lifeRemaining = (int)e.NewValue;
        var lrc = (LifeRemainingControl)d;

        UpdateBar(lifeRemaining, lrc);
        UpdateDotAndText(lifeRemaining, lrc);
    }
}

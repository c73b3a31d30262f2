/*
 * Shows a device health value as a localized state and description and switches the control's
 * visual state to match. HealthValue is a dependency property that defaults to -1, the "not
 * available" case, and the constructor shows the NA text until the control loads. On Loaded, the
 * value is mapped through the constants HealthWarning, HealthCritical and HealthNA into one of
 * four visual states, "Great", "Medium", "Bad" or "NA", each with a localized text pair.
 */
using System;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Presentation.Interfaces;
using Presentation.ViewModels;

namespace Presentation.Views;

public sealed partial class HealthControl : UserControl
{
    public static readonly DependencyProperty DeviceIdProperty =
        DependencyProperty.Register("DeviceId", typeof(string), typeof(HealthControl), new PropertyMetadata(null));

    /// <summary>
    /// Registered under the name "HealthValue", not "Health", so bindings must use that name; the
    /// default is HealthNA.
    /// </summary>
    public static readonly DependencyProperty HealthProperty =
        DependencyProperty.Register("HealthValue", typeof(int), typeof(HealthControl), new PropertyMetadata(HealthNA));

    private const int HealthWarning = 50;
    private const int HealthCritical = 5;
    private const int HealthNA = -1;

    public HealthControl()
    {
        var loader = InstanceProvider<IResourceFetcher>.Instance;

        VisualStateManager.GoToState(this, "NA", false);

        InitializeComponent();

        HealthState.Text = loader.Fetch(ResourceKeys.NA);
        HealthStateInfo.Text = "";
    }

    public string DeviceId
    {
        get => (string)GetValue(DeviceIdProperty);
        set => SetValue(DeviceIdProperty, value);
    }

    public int HealthValue
    {
        get => (int)GetValue(HealthProperty);
        set => SetValue(HealthProperty, value);
    }

    /// <summary>
    /// Maps the value to a state and its info text and moves the control to the matching visual
    /// state. Examples: 51 → Great, 50 → Medium, 6 → Medium, 5 → Bad, 0 → Bad, -1 → NA with an
    /// empty info text. Any value below -1 matches no branch and throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private static (string state, string info) GetHealthStateAndDescription(int healthValue, HealthControl hc)
    {
        var fetcher = InstanceProvider<IResourceFetcher>.Instance;

        if (healthValue > HealthWarning)
        {
            VisualStateManager.GoToState(hc, "Great", false);
            return (fetcher.Fetch(ResourceKeys.Great), fetcher.Fetch(ResourceKeys.GreatInfo));
        }

        if (healthValue <= HealthWarning && healthValue > HealthCritical)
        {
            VisualStateManager.GoToState(hc, "Medium", false);
            return (fetcher.Fetch(ResourceKeys.Medium), fetcher.Fetch(ResourceKeys.MediumInfo));
        }

        if (healthValue <= HealthCritical && healthValue > HealthNA)
        {
            VisualStateManager.GoToState(hc, "Bad", false);
            return (fetcher.Fetch(ResourceKeys.Bad), fetcher.Fetch(ResourceKeys.BadInfo));
        }

        if (healthValue == HealthNA)
        {
            VisualStateManager.GoToState(hc, "NA", false);
            return (fetcher.Fetch(ResourceKeys.NA), "");
        }

        throw new ArgumentOutOfRangeException();
    }

    /// <summary>
    /// Reads HealthValue once, at the moment Loaded fires.
    /// </summary>
    private void HealthControl_Loaded(object sender, RoutedEventArgs e)
    {
        var hc = (HealthControl)sender;
        var (state, info) = GetHealthStateAndDescription(hc.HealthValue, hc);
        hc.HealthState.Text = state;
        hc.HealthStateInfo.Text = info;
    }
}

/*
 * Plots disk temperatures and lets the display unit change while the chart is running. On each
 * dispatcher tick, the stored values of every line are first rewritten into the current unit when
 * it differs from the last applied one. A new reading is then added, already converted, and the
 * chart is redrawn. Each reading is also passed to the optional validation use case to update
 * TemperatureState.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.WinUI.UI.Controls;
using Domain.Interfaces;
using Domain.Utils;
using Microsoft.UI.Xaml;
using Presentation.Interfaces;
using Presentation.ViewModels;
using Windows.Foundation;

namespace Presentation.Views;

/// <summary>
///     TemperatureChart is a custom control based on <see cref="ChartControl" />
///     for drawing temperature statistics
/// </summary>
public class TemperatureChart : ChartControl
{
    /// <summary>
    /// Registered as "CurrentTemperatureUnit" with Celsius as its default.
    /// </summary>
    public static readonly DependencyProperty TemperatureUnitProperty =
        DependencyProperty.Register("CurrentTemperatureUnit", typeof(TemperatureUnit), typeof(TemperatureChart),
            new PropertyMetadata(TemperatureUnit.Celsius));

    public static readonly DependencyProperty ValidateDiskTemperatureUseCaseProperty =
        DependencyProperty.Register("ValidateDiskTemperatureUseCase", typeof(IValidateDiskTemperatureUseCase),
            typeof(TemperatureChart), new PropertyMetadata(null));

    public static readonly DependencyProperty TemperatureStateProperty =
        DependencyProperty.Register("TemperatureState", typeof(TemperatureState),
            typeof(TemperatureChart), new PropertyMetadata(null));

    /// <summary>
    /// Holds the value the getter last read; the setter compares against this field rather than the
    /// live property value.
    /// </summary>
    private TemperatureState _temperatureState;
    /// <summary>
    /// Unit the stored values were last converted to. It starts at the enum's default value, so the
    /// first tick converts when the current unit differs from that.
    /// </summary>
    private TemperatureUnit _previousTemperatureUnit;

    public TemperatureUnit CurrentTemperatureUnit
    {
        get => (TemperatureUnit)GetValue(TemperatureUnitProperty);
        set => SetValue(TemperatureUnitProperty, value);
    }

    public IValidateDiskTemperatureUseCase ValidateDiskTemperatureUseCase
    {
        get => (IValidateDiskTemperatureUseCase)GetValue(ValidateDiskTemperatureUseCaseProperty);
        set => SetValue(ValidateDiskTemperatureUseCaseProperty, value);
    }

    public TemperatureState TemperatureState
    {
        get
        {
            _temperatureState =
                (TemperatureState)GetValue(TemperatureStateProperty);
            return _temperatureState;
        }
        // Skips SetValue when the value equals the last-read state, so repeated identical states
        // cause no extra property writes.
        set // (set watching only own variable because value is lazily initialized)
        {
            if (value != _temperatureState)
            {
                SetValue(TemperatureStateProperty, value);
            }
        }
    }

    /// <summary>
    /// Converting comes before AddNewPoints so that old values and the new reading, which
    /// GetCurrentValueAsync returns in the current unit, share one unit. Because the handler is
    /// async void, nothing awaits it, so every exception is caught here and logged only the first
    /// time through _isLoggedOnce. If no point was added, drawing and the unit update are skipped.
    /// </summary>
    public override async void DispatherTickAsync(object sender, object e)
    {
        try
        {
            ConvertValues(charts);
            var isAdded = await AddNewPoints();
            if (!isAdded) return;
            DrawPoints();
            UpdateUnits();
        }
        catch (Exception ex)
        {
            if (!_isLoggedOnce)
            {
                InstanceProvider<ILogger>.Instance.Error(ex, "Exception thrown at TemperatureChart.DispatherTickAsync()");
                _isLoggedOnce = true;
            }
        }
    }

    /// <summary>
    /// Does nothing until CurrentTemperatureUnit changes. When it does, the method updates the
    /// Y-axis unit label and replaces each line's Values with converted lists.
    /// </summary>
    public void ConvertValues(List<ChartLine> chartLines)
    {
        if (!IsConversionNeeded())
        {
            return;
        }

        ChartYUnit = InstanceProvider<IResourceFetcher>.Instance.GetEnumString(CurrentTemperatureUnit);
        
        for (int i = 0; i < chartLines.Count; i++)
        {
            chartLines[i].Values = InstanceProvider<ITemperatureConverter>.Instance.ConvertValues(chartLines[i].Values, CurrentTemperatureUnit);
        }

        // Set only after every line has converted, so a converter exception leaves the old unit in
        // place and the next tick tries the conversion again.
        _previousTemperatureUnit = CurrentTemperatureUnit;
    }

    /// <summary>
    /// The raw reading is validated before any unit conversion. It is converted only for
    /// Fahrenheit, and double.MinValue is returned unchanged.
    /// </summary>
    public override async Task<double> GetCurrentValueAsync(Series series)
    {
        var temperature = await series.GetCurrentValueAsync();

        if (ValidateDiskTemperatureUseCase != null)
        {
            TemperatureState = ValidateDiskTemperatureUseCase.GetTemperatureState(temperature);
        }

        if (CurrentTemperatureUnit == TemperatureUnit.Fahrenheit && temperature != double.MinValue)
            return temperature.CelsiusToFahrenheit();

        return temperature;
    }

    private bool IsConversionNeeded()
    {
        if (CurrentTemperatureUnit == _previousTemperatureUnit)
        {
            return false;
        }

        return true;
    }
}

/*
 * Plots transfer speeds and switches the Y-axis unit between kilobytes and megabytes per second as
 * values grow or shrink. Readings come from each series in KB/s and are scaled down to MB while
 * that unit is active. After each new point is added, all stored values are checked against two
 * thresholds. The shared unit field is flipped when a threshold is crossed, and every line's
 * values are converted to the new unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.WinUI.UI.Controls;
using Domain.Interfaces;
using Domain.Utils;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using Presentation.Interfaces;
using Presentation.ViewModels;
using Windows.Foundation;

namespace Presentation.Views;

/// <summary>
///     TransferSpeedChart is a custom control based on <see cref="ChartControl" />
///     for drawing transfer speed statistics
/// </summary>
public class TransferSpeedChart : ChartControl
{
    private const int MinMbThreshold = 1;
    private const int MaxKbThreshold = 1000;
    /// <summary>
    /// Starts at the enum's default value and is changed only by IsConversionNeeded.
    /// </summary>
    private TransferSpeedUnit _currentTransferSpeedUnit;

    public void ConvertValues(List<ChartLine> chartLines)
    { 
        // Lazy sequence, enumerated inside IsConversionNeeded before any line's Values is
        // replaced.
        var allSeriesValues = chartLines.SelectMany(x => x.Values);

        if (!IsConversionNeeded(allSeriesValues))
            return;

        // Uses the unit IsConversionNeeded has just switched to.
        ChartYUnit = InstanceProvider<IResourceFetcher>.Instance.GetEnumString(_currentTransferSpeedUnit);

        for (var i = 0; i < chartLines.Count; i++)
        {
            chartLines[i].Values =
                InstanceProvider<ITransferSpeedConverter>.Instance.ConvertValues(chartLines[i].Values, _currentTransferSpeedUnit);
        }
    }

    /// <summary>
    /// Counter readings are in KB/s; in MB mode they are scaled with KbToMb, so new points match
    /// the stored values.
    /// </summary>
    public override async Task<double> GetCurrentValueAsync(Series series)
    {
        var speed = await series.GetCurrentValueAsync();

        if (_currentTransferSpeedUnit == TransferSpeedUnit.MegabytesPerS)
            return speed.KbToMb();

        return speed;
    }

    /// <summary>
    /// Has the side effect of switching the unit it reports. Example: in KB/s, values [200, 1500]
    /// contain one value ≥ 1000, so the unit becomes MB/s. In MB/s, values [0.2, 0.8] are all below
    /// 1, so it returns to KB/s. With no values at all, All is true, so MB/s falls back to KB/s.
    /// </summary>
    private bool IsConversionNeeded(IEnumerable<double> allSeriesValues)
    {
        if (allSeriesValues.All(x => x < MinMbThreshold) &&
            _currentTransferSpeedUnit == TransferSpeedUnit.MegabytesPerS)
        {
            _currentTransferSpeedUnit = TransferSpeedUnit.KilobytesPerS;
            return true;
        }

        if (allSeriesValues.Any(x => x >= MaxKbThreshold) &&
            _currentTransferSpeedUnit == TransferSpeedUnit.KilobytesPerS)
        {
            _currentTransferSpeedUnit = TransferSpeedUnit.MegabytesPerS;
            return true;
        }

        return false;
    }

    public override async void DispatherTickAsync(object sender, object e)
    {
        try
        {
            // Unlike the temperature chart, this adds the new point before converting, so the
            // thresholds also see the latest reading.
            var isAdded = await AddNewPoints();
            if (!isAdded) return;
            ConvertValues(charts);
            DrawPoints();
            UpdateUnits();
        }
        catch (Exception ex)
        {
            // Logs only the first exception, because this async void handler is raised on every
            // tick.
            if (!_isLoggedOnce)
            {
                InstanceProvider<ILogger>.Instance.Error(ex, "Exception thrown at TransferSpeedChart.DispatherTickAsync()");
                _isLoggedOnce = true;
            }
        }
    }
}

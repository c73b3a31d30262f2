/*
 * Polls a temperature view model on a timer and exposes the reading and its state as bindable
 * properties. On Loaded it reads the warning and critical thresholds, then starts a
 * DispatcherTimer every UpdateInterval seconds and runs one tick straight away. Each tick fetches
 * a temperature in Celsius, shows it in the selected unit, and classifies it in Celsius; a failed
 * fetch shows 0 and NotAvailable. Changing the unit reruns a tick, swaps the unit label and
 * redraws the scale, and Unloaded stops the timer. TemperatureCtrlVm must be set before Loaded,
 * since setup dereferences it.
 */
using Domain.Interfaces;
using Domain.Interfaces.Entities.FileSystem;
using Domain.Utils;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Media;
using Presentation.Interfaces;
using Presentation.ViewModels;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Windows.Foundation;


namespace Presentation.Views;

public sealed partial class TemperatureControl : UserControl, INotifyPropertyChanged
{
	#region On Init

	public TemperatureControl()
	{
		InitializeComponent();
		Loaded += SetupControl;
		Unloaded += TemperatureControl_Unloaded;
	}

	private void SetupControl(object sender, object e)
	{
		LoadThresholdValues();
		DispatcherTimerSetup();
	}

	#endregion

	#region Properties

	private DispatcherTimer _dispatcherTimer;
	private double _criticalThresholdTemp;
	private double _warningThresholdTemp;
	private bool _isErrorLogged;

	public event PropertyChangedEventHandler? PropertyChanged;

    public TemperatureUnit CurrentTemperatureUnit
    {
        get => (TemperatureUnit)GetValue(TemperatureUnitProperty);
        set => SetValue(TemperatureUnitProperty, value);
    }

    private int _temperatureValue;
    public int TemperatureValue
	{
		get => _temperatureValue;
		private set
		{
			if (_temperatureValue != value)
			{
				_temperatureValue = value;
				OnPropertyChanged(nameof(TemperatureValue));
			}
		}
	}

	private TemperatureState _temperatureState;

	public TemperatureState TemperatureState
	{
		get => _temperatureState;
        private set 
		{ 
			if (_temperatureState != value)
			{
				_temperatureState = value;
				OnPropertyChanged(nameof(TemperatureState));
			}
		}
	}
	public ITemperatureCtrlViewModel TemperatureCtrlVm
	{
		get => (ITemperatureCtrlViewModel)GetValue(TemperatureCtrlVmProperty);
		set => SetValue(TemperatureCtrlVmProperty, value);
	}

	public int UpdateInterval
	{
		get => (int)GetValue(UpdateIntervalProperty);
		set => SetValue(UpdateIntervalProperty, value);
	}

	public uint DeviceId => TemperatureCtrlVm.DeviceNumber;


	#endregion

	#region DispatcherTimers

	public void DispatcherTimerSetup()
	{
		_dispatcherTimer = new DispatcherTimer();
		_dispatcherTimer.Tick += DispatcherTickAsync;
		_dispatcherTimer.Interval = TimeSpan.FromSeconds(UpdateInterval);
		_dispatcherTimer.Start();
		// Direct call so the first reading appears without waiting one interval; the null sender
		// and args are never read.
		DispatcherTickAsync(null, null);
	}

	/// <summary>
	/// async void so it can serve as a Tick handler; no caller can observe its exceptions, so they
	/// are caught here.
	/// </summary>
	public async void DispatcherTickAsync(object sender, object e)
	{
		try
		{
			//if retry count is reached stop calling the provider to get the temperature
			if (TemperatureCtrlVm.RetryCountReached)
			{
				// Timer ticks end here, but direct calls from the unit callback still arrive and
				// return at this check while the count stays reached.
				_dispatcherTimer.Stop();
				return;
			}

			var(success, value) = await TemperatureCtrlVm.GetTemperatureAsync();
			if (success)
			{
				SetTemperature(value);
				// Classification runs on the displayed value converted back to Celsius, so a
				// truncated reading counts: 40.9 °C in Celsius mode is classified as 40.
				TemperatureState = TemperatureCtrlVm.ValidateDiskTemperatureUseCase.GetTemperatureState(ConvertToCelsius(TemperatureValue));
				return;
			}

			SetTemperature(0);
			TemperatureState = TemperatureState.NotAvailable;
			return;
		}
		catch (Exception ex)
		{
			if (!_isErrorLogged)
			{
				// Only the first exception is logged; the flag is never reset, so later failures
				// stay silent.
				InstanceProvider<ILogger>.Instance.Error(ex, $"Exception thrown at {nameof(TemperatureControl)}.{nameof(DispatcherTickAsync)}()");
				_isErrorLogged = true;
			}
		}
	}

	#endregion

	#region Methods

	protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	private void SetTemperature(double temp)
    {
		// A successful direct tick after the timer was stopped restarts polling here.
		if (!_dispatcherTimer.IsEnabled)
		{
			_dispatcherTimer.Start();
		}
		// The cast truncates toward zero, e.g. 40.9 becomes 40.
		TemperatureValue = (int)ConvertTemperatureToCurrentUnit(temp);
	}

	private double ConvertTemperatureToCurrentUnit(double temperature)
	{
		if (CurrentTemperatureUnit == TemperatureUnit.Celsius)
		{
			return temperature;
		}
		return temperature.CelsiusToFahrenheit();
	}

	private void LoadThresholdValues()
    {
		_warningThresholdTemp = TemperatureCtrlVm.ValidateDiskTemperatureUseCase.GetWarningTemperatureThreshold();
		_criticalThresholdTemp = TemperatureCtrlVm.ValidateDiskTemperatureUseCase.GetCriticalTemperatureThreshold();
		// Equal thresholds, e.g. both 70, become warning 69 and critical 70.
		if (_warningThresholdTemp == _criticalThresholdTemp)
		{
			_warningThresholdTemp -= 1.0; //Make them different so users can see different states
		}
	}

	private double ConvertToCelsius(double value)
	{
		if (CurrentTemperatureUnit == TemperatureUnit.Celsius)
		{
			return value;
		}
		return value.FahrenheitToCelsius();
	}
	#endregion

	#region CallBacks
	/// <summary>
	/// Runs only when the unit actually changes; CurrentTemperatureUnit already holds the new
	/// value, so the tick converts with it.
	/// </summary>
	private static void TemperatureUnitCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		var tempControl = (TemperatureControl)d;
		// The tick is not awaited, so the label and scale below update before the new reading
		// arrives.
		tempControl.DispatcherTickAsync(null, null);
		var temperatureunit = (TemperatureUnit)e.NewValue;
		var resourceFetcher = InstanceProvider<IResourceFetcher>.Instance;
		var resource = temperatureunit == TemperatureUnit.Celsius ?
			resourceFetcher.Fetch(ResourceKeys.TemperatureUnitCelsius) : 
			resourceFetcher.Fetch(ResourceKeys.TemperatureUnitFahrenheit);
		tempControl.TempUnit.Text = resource;
		// Scale is nulled on Unloaded, so a unit change after that skips the redraw.
		tempControl.Scale?.DrawScale(0);
	}
	private void TemperatureControl_Unloaded(object sender, RoutedEventArgs e)
	{
		// Assumes Loaded already ran, since the timer is only created there.
		_dispatcherTimer.Stop();
		_dispatcherTimer.Tick -= DispatcherTickAsync;
		Scale = null;
	}

	#endregion

	#region Dependency Properties

	/// <summary>
	/// The Celsius default does not raise the callback; only a later change does.
	/// </summary>
	public static readonly DependencyProperty TemperatureUnitProperty =
		DependencyProperty.Register(
			nameof(CurrentTemperatureUnit),
			typeof(TemperatureUnit),
			typeof(TemperatureControl),
			new PropertyMetadata(TemperatureUnit.Celsius, TemperatureUnitCallBack));

	public static readonly DependencyProperty TemperatureCtrlVmProperty =
		DependencyProperty.Register(
			nameof(TemperatureCtrlVm),
			typeof(ITemperatureCtrlViewModel),
			typeof(TemperatureControl),
			new PropertyMetadata(null));

	/// <summary>
	/// Read once when the timer is set up; later changes do not alter the running interval.
	/// </summary>
	public static readonly DependencyProperty UpdateIntervalProperty =
		DependencyProperty.Register(
			nameof(UpdateInterval),
			typeof(int),
			typeof(TemperatureControl),
			new PropertyMetadata(0));
	#endregion
}

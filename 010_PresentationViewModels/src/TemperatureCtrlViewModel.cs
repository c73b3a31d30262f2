/*
 * Reads a disk's temperature on demand, retrying with a growing delay after a bad read. The first
 * call reads directly; a value equal to double.MinValue within 0.01 counts as a failed read and
 * starts a stopwatch. Later calls return no value until the retry interval passes, then read once
 * more, doubling the interval on each further failure. A good read resets this state, while a
 * missing or disabled counter, or reaching TemperatureReadMaxRetry failed reads, sets
 * RetryCountReached and ends reading.
 */
using System;
using Domain.Interfaces;
using Domain.Utils;
using System.Diagnostics;
using System.Threading.Tasks;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    public class TemperatureCtrlViewModel : ITemperatureCtrlViewModel
    {
        private ILogger _logger;
        private IDiskTemperatureCounter _tempCounter;
        private ITimeWrapper _timeWrapper;
        private Stopwatch _retryTempStopWatch = new Stopwatch();
        /// <summary>
        /// Taken from the time wrapper for 2000 milliseconds; the first retry wait and every reset
        /// use it.
        /// </summary>
        private readonly double _TempDefaultReadInterval;
        private int _failedTempReadCount;
        private double _tempNextRetryInterval;
        /// <summary>
        /// Read at each failed retry, so a new value applies from the next failure.
        /// </summary>
        public int TemperatureReadMaxRetry { get; set; } = 15;
        public uint DeviceNumber { get; private set; }
        public IValidateDiskTemperatureUseCase ValidateDiskTemperatureUseCase { get; private set; }
        public bool RetryCountReached { get; private set; }

        public TemperatureCtrlViewModel(uint deviceNumber, ILogger logger, IValidateDiskTemperatureUseCase validateDiskTemperatureUseCase,
                                        IDiskTemperatureCounter temperatureCounter, ITimeWrapper timeWrapper)
        {
            ArgumentNullException.ThrowIfNull(logger);
            ArgumentNullException.ThrowIfNull(validateDiskTemperatureUseCase);
            ArgumentNullException.ThrowIfNull(timeWrapper);

            DeviceNumber = deviceNumber;
            _logger = logger;
            ValidateDiskTemperatureUseCase = validateDiskTemperatureUseCase;
            // Only the counter is not null-checked; GetTemperatureAsync turns a null counter into
            // "no temperature".
            _tempCounter = temperatureCounter;
            _timeWrapper = timeWrapper;
            _TempDefaultReadInterval = _timeWrapper.GetTime(TimeUnit.Milliseconds, 2000);
            _tempNextRetryInterval = _TempDefaultReadInterval;
        }

        public async Task<(bool isTempAvailable, double tempValue)> GetTemperatureAsync()
        {
            (bool isTempAvailable, double tempValue) result = new(false, 0);

            // Checked before RetryCountReached, so a missing or disabled counter logs a warning on
            // every call.
            if (_tempCounter == null || !_tempCounter.IsEnabled)
            {
                _logger.Warn($"Temperature Counter for device: {DeviceNumber} is not supported");
                RetryCountReached = true;
                return result;
            }

            if (RetryCountReached)
            {
                return result;
            }

            // A running stopwatch means a retry is pending; until the interval elapses, calls
            // return no value without reading.
            if (_retryTempStopWatch.IsRunning)
            {
                if (_retryTempStopWatch.ElapsedMilliseconds >= _tempNextRetryInterval)
                {
                    double temp = await _tempCounter.GetValueAsync();

                    if (temp.EqualsPrecision(double.MinValue, .01))
                    {
                        _failedTempReadCount++;
                        return ProcessConsecutiveFailAttempt();
                    }

                    return ProcessPassAttempt(temp);
                }

                return result;
            }

            double currTemp = await _tempCounter.GetValueAsync();

            return ProcessFirstAttempt(currTemp);
        }

        /// <summary>
        /// Resets the backoff so a later failure starts again from the default interval; the log
        /// shows the failure count before it is cleared.
        /// </summary>
        private (bool, double) ProcessPassAttempt(double temp)
        {
            _logger.Info($"Got successful temperature read, attempt count: {_failedTempReadCount} time interval: {_tempNextRetryInterval} device: {DeviceNumber}");
            _retryTempStopWatch.Stop();
            _failedTempReadCount = 0;
            _tempNextRetryInterval = _TempDefaultReadInterval;
            return new(true, temp);
        }

        /// <summary>
        /// A good first read changes no state, so the next call reads again right away.
        /// </summary>
        private (bool, double) ProcessFirstAttempt(double temp)
        {
            //double.MinValue represents a bad temp read
            if (temp.EqualsPrecision(double.MinValue, .01))
            {
                _retryTempStopWatch.Start();
                _failedTempReadCount++;
                _tempNextRetryInterval = _TempDefaultReadInterval;
                _logger.Warn($"Failed to get temperature, starting retries limited to {TemperatureReadMaxRetry} device: {DeviceNumber}");
                return new(false, 0);
            }

            return new(true, temp);
        }

        private (bool, double) ProcessConsecutiveFailAttempt()
        {
            // If the default interval is 2000 ms, after the k-th failed read the next wait is
            // 2000·2^(k-1) ms, e.g. 4000 ms after the second; with the default limit of 15 the
            // fifteenth failure ends retrying.
            if (_failedTempReadCount < TemperatureReadMaxRetry)
            {
                _logger.Warn($"Failed attempt at temperature read, attempt count: {_failedTempReadCount} time interval: {_tempNextRetryInterval} device: {DeviceNumber}");
                _tempNextRetryInterval *= 2;
                _retryTempStopWatch.Restart();
                return new(false, 0);
            }
            _logger.Warn($"Reached max temperature reads,  attempt count: {_failedTempReadCount} time interval: {_tempNextRetryInterval} device: {DeviceNumber}");
            // Leaves no retry pending; from now on only RetryCountReached blocks reads, and
            // nothing in this class clears it.
            _retryTempStopWatch.Stop();
            _failedTempReadCount = 0;
            _tempNextRetryInterval = _TempDefaultReadInterval;
            RetryCountReached = true;
            return new(false, 0);
        }
    }
}

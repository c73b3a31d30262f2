using System;
using System.Threading.Tasks;
using Domain.DataInterfaces;
using Domain.Interfaces;
using ManagedTDK.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// The firmware update of one drive, over the toolkit's firmware update feature.
    /// </summary>
    public class FirmwareUpdateProvider : IFirmwareUpdateProvider
    {
        private const int PollInterval = 100;
        private readonly FirmwareUpdateBase _firmwareUpdate;
        private volatile bool _updating;

        public FirmwareUpdateProvider(FirmwareUpdateBase firmwareUpdate)
        {
            ArgumentNullException.ThrowIfNull(firmwareUpdate);
            _firmwareUpdate = firmwareUpdate;
        }

        /// <summary>
        /// Ends when the feature has stopped; the outcome is read through GetUpdateStatus.
        /// </summary>
        public async Task ExecuteUpdateAsync()
        {
            _updating = true;
            try
            {
                await Task.Run(() => _firmwareUpdate.execute());
                while (_firmwareUpdate.IsRunning)
                {
                    await Task.Delay(PollInterval);
                }
            }
            finally
            {
                _updating = false;
            }
        }

        /// <summary>
        /// Updating while the update runs, then UpdatePass or UpdateFail. Before any run: OutOfDate
        /// when a newer firmware is available, UpToDate when the drive has the available one, and
        /// Unknown when the toolkit offers none.
        /// </summary>
        public FirmwareUpdateStatus GetUpdateStatus()
        {
            if (_updating || _firmwareUpdate.IsRunning)
            {
                return FirmwareUpdateStatus.Updating;
            }

            if (_firmwareUpdate.IsComplete)
            {
                return _firmwareUpdate.Pass ? FirmwareUpdateStatus.UpdatePass : FirmwareUpdateStatus.UpdateFail;
            }

            if (_firmwareUpdate.FirmwareAvailable)
            {
                return FirmwareUpdateStatus.OutOfDate;
            }

            return string.IsNullOrEmpty(_firmwareUpdate.TargetFirmware) ? FirmwareUpdateStatus.Unknown : FirmwareUpdateStatus.UpToDate;
        }

        public int GetUpdateProgress() => _firmwareUpdate.Progress;

        public string GetTargetFirmware() => _firmwareUpdate.TargetFirmwareShort;

        public string GetCurrentFirmware() => _firmwareUpdate.Firmware;
    }
}

using Domain.Interfaces;
using Domain.Utils;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    /// <summary>
    /// Sizes and state of one drive's over-provisioning area, read from the drive when built. The
    /// area can grow up to the maximum the drive reports; what lies beyond it is space in use. The
    /// pie chart shows the selected area, the rest of the maximum (free) and the space in use, each
    /// as a fraction of the disk.
    /// </summary>
    public class UserOverprovisioningViewModelProperties : NotifyPropertyChanged, IUserOverprovisioningViewModelProperties
    {
        private const double BytesInGb = 1024d * 1024d * 1024d;

        private readonly IUserOverprovisioningEntity _entity;
        private readonly double _diskSizeGB;
        private readonly double _maxSizeGB;
        private readonly bool _isSupported;
        private UserOverProvisioningVisualStatus? _visualStatus;
        private double _selectedUopAreaGB;

        public UserOverprovisioningViewModelProperties(IShowUserOverprovisioningUseCase showUserOverprovisioningUseCase,
            IPerformUserOverprovisioningUseCase performUserOverprovisioningUseCase,
            uint deviceNumber,
            bool isTrimRunning,
            UserOverProvisioningVisualStatus? savedStatus)
        {
            ArgumentNullException.ThrowIfNull(showUserOverprovisioningUseCase);
            ArgumentNullException.ThrowIfNull(performUserOverprovisioningUseCase);

            // Built off the UI thread (at start-up and on every rescan), so the drive is read here.
            _entity = showUserOverprovisioningUseCase.GetUopEntityAsync(deviceNumber).GetAwaiter().GetResult();
            // No entity comes both for a drive without the feature and for a failed read.
            _isSupported = showUserOverprovisioningUseCase.IsUopSupported(deviceNumber);

            if (_entity is not null && _entity.IsSupported)
            {
                _diskSizeGB = _entity.DiskSize / BytesInGb;
                _maxSizeGB = (_entity.MaxSize ?? 0).BytesToGb();
                // An enabled area shows its current size; otherwise the largest area that needs no
                // partition shrinking is offered.
                _selectedUopAreaGB = _entity.IsEnabled == true ? (_entity.CurrentSize ?? 0).BytesToGb() : (_entity.MaxNoShrinkSize ?? 0).BytesToGb();
            }

            UpdateVisualStatus(isTrimRunning);

            // The outcome of the last enable or disable is shown again after the rescan that
            // follows it rebuilds this view model.
            if (savedStatus is UserOverProvisioningVisualStatus.EnabledPassed or UserOverProvisioningVisualStatus.EnableFailed
                or UserOverProvisioningVisualStatus.DisabledPassed or UserOverProvisioningVisualStatus.DisableFailed)
            {
                VisualStatus = savedStatus;
            }
        }

        public UserOverProvisioningVisualStatus? VisualStatus
        {
            get => _visualStatus;
            set
            {
                if (value != _visualStatus)
                {
                    _visualStatus = value;
                    OnPropertyChanged(nameof(VisualStatus));
                }
            }
        }

        /// <summary>
        /// Set by the slider. The sizes and shares below follow it.
        /// </summary>
        public double SelectedUopAreaGB
        {
            get => _selectedUopAreaGB;
            set
            {
                if (value != _selectedUopAreaGB)
                {
                    _selectedUopAreaGB = value;
                    OnPropertyChanged(string.Empty);
                }
            }
        }

        /// <summary>
        /// The largest area the drive allows, the end of the slider.
        /// </summary>
        public double MaxSizeGB => _maxSizeGB;

        public double FreeSpaceGB => Math.Max(_maxSizeGB - SelectedUopAreaGB, 0);

        public double RestrictedSpaceGB => Math.Max(_diskSizeGB - _maxSizeGB, 0);

        public double PieChartOverprovisionedArea => ShareOfDisk(SelectedUopAreaGB);

        public double PieChartFreeSpace => ShareOfDisk(FreeSpaceGB);

        public double PieChartRestrictedSpace => ShareOfDisk(RestrictedSpaceGB);

        /// <summary>
        /// The state the drive is in when nothing is running on it: an enabled area, an area that
        /// can be enabled, or no room for one.
        /// </summary>
        public void UpdateVisualStatus(bool isOtherFeatureRunning)
        {
            if (_entity is null)
            {
                VisualStatus = _isSupported ? UserOverProvisioningVisualStatus.UopError : UserOverProvisioningVisualStatus.UopNotSupported;
            }
            else if (!_entity.IsSupported)
            {
                VisualStatus = UserOverProvisioningVisualStatus.UopNotSupported;
            }
            else if (isOtherFeatureRunning)
            {
                VisualStatus = _entity.IsEnabled == true ? UserOverProvisioningVisualStatus.EnabledOtherFeatureIsRunning
                                                         : UserOverProvisioningVisualStatus.DisabledOtherFeatureIsRunning;
            }
            else if (_entity.IsEnabled == true)
            {
                VisualStatus = UserOverProvisioningVisualStatus.ReadyEnabled;
            }
            else if (_maxSizeGB <= 0)
            {
                VisualStatus = UserOverProvisioningVisualStatus.UopNoAvailableSpace;
            }
            else
            {
                VisualStatus = UserOverProvisioningVisualStatus.ReadyDisabled;
            }
        }

        private double ShareOfDisk(double sizeGB) => _diskSizeGB > 0 ? sizeGB / _diskSizeGB : 0;
    }
}

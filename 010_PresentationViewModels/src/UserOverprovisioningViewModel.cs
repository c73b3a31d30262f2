using Domain.Interfaces;
using Presentation.Interfaces;

namespace Presentation.ViewModels
{
    /// <summary>
    /// Over-provisioning for one drive: enables an area of the selected size or disables it, then
    /// rescans, so the drive's sizes are read again; the outcome is carried into the rebuilt view
    /// model by the provider.
    /// </summary>
    public class UserOverprovisioningViewModel : ExclusiveFeatureViewModelBase, IUserOverprovisioningViewModel
    {
        private const double BytesInGb = 1024d * 1024d * 1024d;

        private readonly IPerformUserOverprovisioningUseCase _performUseCase;
        private readonly IRescanUseCase _rescanUseCase;

        public UserOverprovisioningViewModel(IUserOverprovisioningVmPropertiesFactory propertiesFactory,
            IPerformUserOverprovisioningUseCase performUseCase,
            IRescanUseCase rescanUseCase,
            IEventNotifier eventNotifier,
            uint deviceNumber,
            UserOverProvisioningVisualStatus? savedStatus)
            : base(eventNotifier, performUseCase)
        {
            ArgumentNullException.ThrowIfNull(propertiesFactory);
            ArgumentNullException.ThrowIfNull(rescanUseCase);

            _performUseCase = performUseCase;
            _rescanUseCase = rescanUseCase;
            DeviceNumber = deviceNumber;
            Properties = propertiesFactory.CreateInstance(deviceNumber, performUseCase.OtherRunningFeatureName == FeatureName.Trim, savedStatus, performUseCase);
        }

        public uint DeviceNumber { get; }

        public IUserOverprovisioningViewModelProperties Properties { get; }

        public async Task EnableAsync()
        {
            Properties.VisualStatus = UserOverProvisioningVisualStatus.UopEnablingInProgress;
            var isEnabled = await _performUseCase.EnableAsync((ulong)(Properties.SelectedUopAreaGB * BytesInGb));
            Properties.VisualStatus = isEnabled ? UserOverProvisioningVisualStatus.EnabledPassed : UserOverProvisioningVisualStatus.EnableFailed;
            await RescanAsync();
        }

        public async Task DisableAsync()
        {
            Properties.VisualStatus = UserOverProvisioningVisualStatus.UopDisablingInProgress;
            var isDisabled = await _performUseCase.DisableAsync();
            Properties.VisualStatus = isDisabled ? UserOverProvisioningVisualStatus.DisabledPassed : UserOverProvisioningVisualStatus.DisableFailed;
            await RescanAsync();
        }

        /// <summary>
        /// While this drive's own enable or disable runs, its progress stays on screen.
        /// </summary>
        public override void OnExclusiveFeatureStatusChanged(object? sender, (FeatureName FeatureName, bool IsRunning, List<uint>? AffectedFeatureInstances) e)
        {
            if (Properties.VisualStatus is UserOverProvisioningVisualStatus.UopEnablingInProgress or UserOverProvisioningVisualStatus.UopDisablingInProgress)
            {
                return;
            }

            if (_performUseCase.IsCurrentFeatureAffected(e))
            {
                Properties.UpdateVisualStatus(OtherRunningFeatureName is not null);
            }
        }

        private async Task RescanAsync()
        {
            await _rescanUseCase.RescanAsync();
            _eventNotifier.RaiseRescanEvent();
        }
    }
}

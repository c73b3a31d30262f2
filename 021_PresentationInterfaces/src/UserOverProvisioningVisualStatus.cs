namespace Presentation.Interfaces
{
    /// <summary>
    /// The states the over-provisioning view has, one for each of its visual states.
    /// </summary>
    public enum UserOverProvisioningVisualStatus
    {
        LoadingDataState,
        UopNotSupported,
        UopError,
        UopNoAvailableSpace,
        DisabledOtherFeatureIsRunning,
        EnabledOtherFeatureIsRunning,
        ReadyEnabled,
        ReadyDisabled,
        UopEnablingInProgress,
        UopDisablingInProgress,
        EnabledPassed,
        EnableFailed,
        DisabledPassed,
        DisableFailed
    }
}

namespace Presentation.Interfaces
{
    public enum UserOverProvisioningVisualStatus
    {
        EnabledPassed,
        DisabledPassed
    }
}

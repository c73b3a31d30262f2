/*
 * Outcome codes: unknown, or an enable or disable failure.
 */
namespace Presentation.Interfaces
{
    public enum OperationResult
    {
        Unknown,
        EnableFailed,
        DisableFailed
    }
}

/*
 * Error codes that IExceptionHandler maps to messages; Unknown is the default zero value.
 */
namespace Domain.Interfaces
{
    public enum InternalErrorCode
    {
        Unknown,
        SecureDirectory_CreatingTempDirFailed,
        SecureDirectory_CreatingSecureDirFailed
    }
}

/*
 * Error code and a settable critical flag for application exceptions.
 */
namespace Domain.Interfaces
{
    public interface IStorageToolboxException
    {
        InternalErrorCode ErrorCode { get; }
        bool IsCritical { get; set; }
    }
}

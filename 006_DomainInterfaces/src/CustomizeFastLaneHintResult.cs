/*
 * Per-hint outcome that the add and remove hint operations of the customize use case report, with
 * Success as the first, zero-valued member.
 */
namespace Domain.Interfaces
{
    public enum CustomizeFastLaneHintResult
    {
        Success,
        MetadataFull,
        InvalidParameter,
        VolumeNotSupported,
        FileNotFound,
        AccessDenied,
        InternalError,
        UnknownError
    }
}

/*
 * Mutable result holding Hmb support, enabled state and size.
 */
namespace Domain.Interfaces
{
    public interface IHmbResultDto
    {
        bool IsHmbSupported { get; set; }
        bool IsEnabled { get; set; }
        ulong HmbSize { get; set; }
    }
}

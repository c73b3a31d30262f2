/*
 * Triggers a device rescan asynchronously and reports success.
 */
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface IRescanUseCase
    {
        Task<bool> RescanAsync();
    }
}

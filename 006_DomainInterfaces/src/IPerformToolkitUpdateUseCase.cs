/*
 * Installs the update described by a toolkit update entity, returning success asynchronously.
 */
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface IPerformToolkitUpdateUseCase
    {
        Task<bool> InstallToolkitUpdateAsync(IToolkitUpdateEntity toolkitUpdateEntity);
    }
}

/*
 * Checks support for each device and asynchronously loads that device's overprovisioning entity.
 */
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface IShowUserOverprovisioningUseCase
    {
        Task<IUserOverprovisioningEntity> GetUopEntityAsync(uint deviceNumber);
        bool IsUopSupported(uint deviceNumber);
    }
}

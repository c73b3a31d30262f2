/*
 * Given the running OS version, asynchronously yields an update entity describing the current and
 * online packages.
 */
using System;
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface ICheckForToolkitUpdateUseCase
    {
        Task<IToolkitUpdateEntity> CheckForUpdateAsync(Version currentOsVersion);
    }
}

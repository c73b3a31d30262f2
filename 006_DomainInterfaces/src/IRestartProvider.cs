/*
 * Restarts the system asynchronously and reports whether the request succeeded.
 */
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface IRestartProvider
    {
        Task<bool> RestartSystemAsync();
    }
}

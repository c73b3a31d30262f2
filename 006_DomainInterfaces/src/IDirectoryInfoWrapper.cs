/*
 * Asynchronously yields a directory size as a nullable long, so the size can be absent.
 */
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface IDirectoryInfoWrapper
    {
        Task<long?> GetDirectorySize();
    }
}

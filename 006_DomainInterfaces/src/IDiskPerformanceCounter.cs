/*
 * Reads one counter value, either synchronously or as a task.
 */
using System.Threading.Tasks;

namespace Domain.Interfaces
{
    public interface IDiskPerformanceCounter
    {
        double GetValue();
        Task<double> GetValueAsync();
    }
}

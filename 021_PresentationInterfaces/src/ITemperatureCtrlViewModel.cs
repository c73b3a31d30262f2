/*
 * Reads one device's temperature: GetTemperatureAsync returns whether a value is available along
 * with the value; RetryCountReached exposes the retry state.
 */
using System.Threading.Tasks;
using Domain.Interfaces;

namespace Presentation.Interfaces
{
    public interface ITemperatureCtrlViewModel
    {
        uint DeviceNumber { get; }
        IValidateDiskTemperatureUseCase ValidateDiskTemperatureUseCase { get; }
        bool RetryCountReached { get; }
        Task<(bool isTempAvailable, double tempValue)> GetTemperatureAsync();
    }
}

/*
 * Gives the warning and critical temperature limits for each device number.
 */
namespace Domain.Interfaces
{
    public interface IDiskTemperatureThresholdProvider
    {
        double GetWarningTemperatureThreshold(uint deviceNumber);
        double GetCriticalTemperatureThreshold(uint deviceNumber);
    }
}

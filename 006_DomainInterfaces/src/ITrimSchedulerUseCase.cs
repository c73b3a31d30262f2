/*
 * Sets the trim schedule frequency for one device number.
 */
namespace Domain.Interfaces
{
    public interface ITrimSchedulerUseCase
    {
        void SetTrimScheduler(uint deviceNumber, ScheduleFrequency frequency);
    }
}

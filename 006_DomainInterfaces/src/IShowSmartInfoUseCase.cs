/*
 * Returns the SMART entries for one device number as a single entity.
 */
namespace Domain.Interfaces
{
    public interface IShowSmartInfoUseCase
    {
        IDriveSmartsEntity PopulateSmartInformation(uint deviceNumber);
    }
}

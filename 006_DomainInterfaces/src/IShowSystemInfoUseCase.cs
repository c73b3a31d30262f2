/*
 * Fills operating system, CPU, motherboard and computer name data through out.
 */
namespace Domain.Interfaces
{
    public interface IShowSystemInfoUseCase
    {
        bool PopulateSytemInformation(out ISystemInformationEntity systemInfoModel);
    }
}

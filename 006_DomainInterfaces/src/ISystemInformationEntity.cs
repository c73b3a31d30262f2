/*
 * Mutable system description: OS name and version, CPU, motherboard maker and model, and computer
 * name.
 */
namespace Domain.Interfaces
{
    public interface ISystemInformationEntity
    {
        string OsName { get; set; }
        string OsVersion { get; set; }
        string CPU { get; set; }
        string MotherBoardManufacturer { get; set; }
        string MotherBoardModel { get; set; }
        string ComputerName { get; set; }
    }
}

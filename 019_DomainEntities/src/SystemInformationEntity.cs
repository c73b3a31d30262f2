using Domain.Interfaces;

namespace Domain.Entities
{
    /// <summary>
    /// Starts empty; the feature executor fills it in.
    /// </summary>
    public class SystemInformationEntity : ISystemInformationEntity
    {
        public string OsName { get; set; }
        public string OsVersion { get; set; }
        public string CPU { get; set; }
        public string MotherBoardManufacturer { get; set; }
        public string MotherBoardModel { get; set; }
        public string ComputerName { get; set; }
    }
}

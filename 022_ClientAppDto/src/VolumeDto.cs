/*
 * One volume: nullable capacity and free space, drive letter and a numeric drive type.
 */
namespace ClientApp.Dto
{
    public class VolumeDto
    {
        public ulong? Capacity { get; set; }

        public ulong? FreeSpace { get; set; }

        public string DriveLetter { get; set; }

        public uint DriveType { get; set; }
    }
}

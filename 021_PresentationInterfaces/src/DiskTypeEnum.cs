/*
 * Kind of disk shown: solid-state or hard disk drive.
 */
namespace Presentation.Interfaces
{
    public enum DiskTypeEnum
    {
        SSD,
        HDD
    }
}

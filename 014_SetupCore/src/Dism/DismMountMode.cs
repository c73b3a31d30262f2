/*
 * Stored in DismMountedImageInfo.MountMode; DismReadWrite is 0, DismReadOnly is 1.
 */
namespace SetupCore.Dism;

public enum DismMountMode
{
    DismReadWrite,
    DismReadOnly
}

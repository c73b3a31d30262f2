/*
 * Stored in DismMountedImageInfo.MountStatus; Ok 0, NeedsRemount 1, Invalid 2.
 */
namespace SetupCore.Dism;

public enum DismMountStatus
{
    Ok,
    NeedsRemount,
    Invalid
}

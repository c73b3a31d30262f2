using System.Runtime.InteropServices;

namespace SetupCore.Dism;

/// <summary>
/// The layout must match the native structure: sequential fields, wide-character string pointers
/// and 4-byte packing. Reordering or retyping fields breaks marshalling.
/// </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 4)]
public struct DismMountedImageInfo
{
    /// <summary>
    /// Valid path to mount
    /// </summary>
    public string MountPath;

    /// <summary>
    /// Full path to .wim file
    /// </summary>
    public string ImageFilePath;

    /// <summary>
    /// Mounted index in .wim file
    /// </summary>
    public uint ImageIndex;

    /// <summary>
    /// @see DismMountMode enum
    /// </summary>
    public DismMountMode MountMode;

    /// <summary>
    /// @see DismMountStatus enum
    /// </summary>
    public DismMountStatus MountStatus;
}

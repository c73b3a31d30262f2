namespace SetupCore.Interfaces.Dism
{
    /// <summary>
    /// The native DISM session behind an IDismSession. Only the DismApi that opened it knows its type.
    /// </summary>
    public interface IDismSessionNative
    {
    }
}

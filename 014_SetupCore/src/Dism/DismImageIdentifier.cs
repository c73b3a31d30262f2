/*
 * Image selector by index or name; implicit values 0 and 1.
 */
namespace SetupCore.Dism;

internal enum DismImageIdentifier
{
    ImageIndex,
    ImageName
}

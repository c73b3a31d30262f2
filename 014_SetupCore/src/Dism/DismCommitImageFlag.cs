/*
 * Unsigned flag with fixed values: Commit is 0, Discard is 1.
 */
namespace SetupCore.Dism;

internal enum DismCommitImageFlag : uint
{
    Commit = 0,
    Discard = 1
}

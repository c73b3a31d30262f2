/*
 * Tells whether an identify item comes from disk or controller data or from a namespace.
 */
namespace Domain.Interfaces
{
    public enum IdentifyType
    {
        DiskOrController,
        Namespace
    }
}

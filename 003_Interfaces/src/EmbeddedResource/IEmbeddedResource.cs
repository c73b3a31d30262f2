/*
 * Identifies an embedded resource by its read-only Name.
 */
namespace Interfaces.EmbeddedResource
{
    public interface IEmbeddedResource
    {
        string Name { get; }
    }
}

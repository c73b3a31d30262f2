using Interfaces.EmbeddedResource;

namespace SetupLanbero.EmbeddedResource
{
    /// <summary>
    /// A manifest resource of the setup's assembly, named as the manifest lists it.
    /// </summary>
    public class EmbeddedResource : IEmbeddedResource
    {
        public EmbeddedResource(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}

using Interfaces.EmbeddedResource;
using Interfaces.Repositories;

namespace SetupLanbero.Repositories
{
    /// <summary>
    /// The driver zip of the setup's bundle. Path is the folder it was extracted to.
    /// </summary>
    public class DriverPackage : IDriverPackage
    {
        public DriverPackage(IEmbeddedResource embeddedResource)
        {
            EmbeddedResource = embeddedResource;
        }

        public IEmbeddedResource EmbeddedResource { get; }
        public string Name { get; set; }
        public string ZipFileName { get; set; }
        public string Path { get; set; }
        public bool IsExtracted { get; set; }
    }
}

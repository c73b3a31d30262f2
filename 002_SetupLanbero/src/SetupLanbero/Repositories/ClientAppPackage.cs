using Interfaces.EmbeddedResource;
using Interfaces.Repositories;

namespace SetupLanbero.Repositories
{
    /// <summary>
    /// The telemetry client app zip of the setup's bundle. ClientAppTempPath is where it was
    /// extracted, ClientAppPath where it is installed.
    /// </summary>
    public class ClientAppPackage : IClientAppPackage
    {
        public ClientAppPackage(IEmbeddedResource embeddedResource)
        {
            EmbeddedResource = embeddedResource;
        }

        public IEmbeddedResource EmbeddedResource { get; }
        public string Name { get; set; }
        public string ZipFileName { get; set; }
        public string ClientAppPath { get; set; }
        public string ClientAppTempPath { get; set; }
        public string Path { get; set; }
    }
}

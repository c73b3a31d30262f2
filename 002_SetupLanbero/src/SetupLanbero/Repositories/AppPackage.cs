using System.Collections.Generic;
using Interfaces.EmbeddedResource;
using Interfaces.Repositories;

namespace SetupLanbero.Repositories
{
    /// <summary>
    /// The tool's app zip of the setup's bundle: the app package, its dependencies and the
    /// redistributables installer, with the identity read from the app package's manifest.
    /// </summary>
    public class AppPackage : IAppPackage
    {
        public AppPackage(IEmbeddedResource embeddedResource)
        {
            EmbeddedResource = embeddedResource;
        }

        public IEmbeddedResource EmbeddedResource { get; }
        public string Name { get; set; }
        public string ZipFileName { get; set; }
        public string Path { get; set; }
        public string AppVersion { get; set; }
        public string PackageFamilyName { get; set; }
        public string PackageName { get; set; }
        public string RedistPath { get; set; }
        public List<string> DependenciesPathsList { get; set; } = new List<string>();
    }
}

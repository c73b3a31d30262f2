/*
 * Describes a client app package: embedded resource, name, zip file name, and three paths, for the
 * client app, its temporary location, and a general path.
 */
using Interfaces.EmbeddedResource;

namespace Interfaces.Repositories
{
    public interface IClientAppPackage
    {
        IEmbeddedResource EmbeddedResource { get; }
        string Name { get; set; }
        string ZipFileName { get; set; }
        string ClientAppPath { get; set; }
        string ClientAppTempPath { get; set; }
        string Path { get; set; }
    }
}

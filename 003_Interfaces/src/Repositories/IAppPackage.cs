/*
 * Describes an app package: its embedded resource, name, zip file name, path, app version, package
 * family and package names, redist path, and a list of dependency paths.
 */
using Interfaces.EmbeddedResource;
using System.Collections.Generic;

namespace Interfaces.Repositories
{
    public interface IAppPackage
    {
        IEmbeddedResource EmbeddedResource { get; }
        string Name { get; set; }
        string ZipFileName { get; set; }
        string Path { get; set; }
        string AppVersion { get; set; }

        string PackageFamilyName { get; set; }

        string PackageName { get; set; }

        string RedistPath { get; set; }
        List<string> DependenciesPathsList { get; set; }
    }
}

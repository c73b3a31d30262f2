/*
 * Reports whether a file exists and reads or sets its attributes.
 */
using System.IO;

namespace SetupCore.Interfaces.SystemApi
{
    public interface IFileInfo
    {
        bool Exists { get; }

        FileAttributes Attributes { get; set; }

    }
}

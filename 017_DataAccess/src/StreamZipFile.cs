using System.IO;
using System.IO.Compression;
using Domain.Interfaces;

namespace Data.Access
{
    /// <summary>
    /// Packs the files of a folder that match a pattern into a zip file.
    /// </summary>
    public class StreamZipFile : IStreamZipFile
    {
        /// <summary>
        /// Only the folder's own files are packed, each under its file name. An existing zip file
        /// is replaced.
        /// </summary>
        public void CreateFromDirectory(string sourceDirectoryName, string zipFilePath, string searchPattern)
        {
            using var zipStream = new FileStream(zipFilePath, FileMode.Create, FileAccess.Write);
            using var archive = new ZipArchive(zipStream, ZipArchiveMode.Create);
            foreach (var file in Directory.GetFiles(sourceDirectoryName, searchPattern))
            {
                // The log file may still be open for writing, so it is read with sharing allowed.
                using var source = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                using var entry = archive.CreateEntry(Path.GetFileName(file)).Open();
                source.CopyTo(entry);
            }
        }
    }
}

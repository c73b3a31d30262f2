/*
 * Builds an IInfDocument from a file path, or from lines already read plus their path. Each form
 * also has an async version.
 */
using System.Threading.Tasks;

namespace SetupCore.Interfaces.Inf
{
    public interface IInfParser
    {
        IInfDocument Parse(string[] text, string filePath);

        IInfDocument Parse(string filePath);

        Task<IInfDocument> ParseAsync(string[] text, string filePath);

        Task<IInfDocument> ParseAsync(string filePath);
    }
}

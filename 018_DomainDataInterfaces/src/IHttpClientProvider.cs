using System.Threading.Tasks;

namespace Domain.DataInterfaces
{
    public interface IHttpClientProvider
    {
        /// <summary>
        /// Downloads the file at url and returns its content as text.
        /// </summary>
        Task<string> GetFileContentAsStringAsync(string url);
    }
}

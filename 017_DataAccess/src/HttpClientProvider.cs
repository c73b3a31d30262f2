using System.Net.Http;
using System.Threading.Tasks;
using Domain.DataInterfaces;

namespace Data.Access
{
    public class HttpClientProvider : IHttpClientProvider
    {
        private static readonly HttpClient _httpClient = new HttpClient();

        /// <summary>
        /// Throws HttpRequestException when the server answers with an error status.
        /// </summary>
        public async Task<string> GetFileContentAsStringAsync(string url)
        {
            return await _httpClient.GetStringAsync(url);
        }
    }
}

using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Mobile.Common.Net
{
    /// <summary>
    /// Base of the app's clients of the back end, which talks JSON over HTTP.
    /// </summary>
    public abstract class BaseClient
    {
        /// <summary>
        /// GETs baseUrl joined with pathWithQuery and reads the JSON answer; an error status throws.
        /// </summary>
        protected async Task<TResult> GetJson<TResult>(string baseUrl, string pathWithQuery)
        {
            using (var client = new HttpClient { Timeout = Timeouts.DefaultHttpTimeout() })
            {
                var response = await client.GetAsync(new Uri(new Uri(baseUrl), pathWithQuery)).ConfigureAwait(false);
                response.EnsureSuccessStatusCode();
                var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return JsonConvert.DeserializeObject<TResult>(json);
            }
        }

        protected HttpContent CreateJsonContent(object value)
        {
            return new StringContent(JsonConvert.SerializeObject(value), Encoding.UTF8, "application/json");
        }
    }
}

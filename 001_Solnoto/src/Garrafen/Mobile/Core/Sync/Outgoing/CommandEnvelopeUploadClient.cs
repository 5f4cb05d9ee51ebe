/*
 * Both calls block on their HTTP task under the default timeout. Any exception becomes a failure
 * value instead of being thrown, so callers only check the returned result.
 */
using System;
using System.Net.Http;
using System.Text;
using Garrafen.Mobile.Envelopes;
using Mobile.Common.Net;
using Newtonsoft.Json;

namespace Garrafen.Mobile.Core.Sync.Outgoing
{
    /// <summary>
    /// Sends queued command envelopes to the back end: GET commandenvelope/ping answers while it
    /// is up, and POST commandenvelope/upload takes one envelope's JSON and answers with its result.
    /// </summary>
    public class CommandEnvelopeUploadClient : ICommandEnvelopeUploadClient
    {
        private const string PingEndpoint = "commandenvelope/ping";
        private const string UploadEndpoint = "commandenvelope/upload";

        /// <summary>
        /// Endpoints resolve against baseUrl by URI rules: a base path ending in api/ keeps the api
        /// segment, while one ending in api without the slash has that segment replaced.
        /// </summary>
        public bool PingServerEndPoint(string baseUrl)
        {
            try
            {
                using (var client = new HttpClient { Timeout = Timeouts.DefaultHttpTimeout() })
                    return client.GetAsync(new Uri(new Uri(baseUrl), PingEndpoint)).Result.IsSuccessStatusCode;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
        }

        public UploadEnvelopeResponse UploadCommandEnvelope(MobileCommandEnvelope localCommandEnvelope, string baseUrl)
        {
            try
            {
                using (var client = new HttpClient { Timeout = Timeouts.DefaultHttpTimeout() })
                {
                    var content = new StringContent(localCommandEnvelope.Contents, Encoding.UTF8, "application/json");
                    var response = client.PostAsync(new Uri(new Uri(baseUrl), UploadEndpoint), content).Result;
                    // The body is parsed whatever the status. A non-JSON body throws, and an empty
                    // one gives null so the next line throws; both cases end in the catch.
                    var answer = JsonConvert.DeserializeObject<UploadEnvelopeResponse>(response.Content.ReadAsStringAsync().Result);
                    // Success is taken from the HTTP status and overwrites any value that came in
                    // the body.
                    answer.WasSuccessful = response.IsSuccessStatusCode;
                    return answer;
                }
            }
            catch (Exception e)
            {
                // A failure carries the exception message in ErrorInfo, with empty strings for
                // Result and ResultInfo.
                return new UploadEnvelopeResponse { WasSuccessful = false, Result = string.Empty, ErrorInfo = e.Message, ResultInfo = string.Empty };
            }
        }
    }
}

/*
 * HTTP request content that writes an object as gzip-compressed JSON straight into the outgoing
 * stream, with the JSON content type and gzip encoding headers set in the constructor.
 */
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Garrafen.Core.Util
{
    public class JsonContent : HttpContent
    {
	    private JsonSerializer serializer { get; }
	    private object value { get; }

        public JsonContent(object value)
        {
            serializer = new JsonSerializer();
            this.value = value;
            Headers.ContentType = new MediaTypeHeaderValue("application/json");
            Headers.ContentEncoding.Add("gzip");
        }

        protected override bool TryComputeLength(out long length)
        {
            // The compressed size is unknown until serialization, so HttpClient sends the body
            // without a Content-Length header.
            length = -1;
            return false;
        }

        protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
        {
            return Task.Factory.StartNew(() =>
            {
                // leaveOpen keeps the transport stream open; disposing the writer first flushes
                // the JSON into the gzip stream, which then writes its trailer.
                using (var gzip = new GZipStream(stream, CompressionMode.Compress, true))
                    using (var sw = new StreamWriter(gzip))
                        serializer.Serialize(sw, value);
            });
        }
    }
}

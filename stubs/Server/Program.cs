// Stand-in for the Garrafen back end: a small HTTP server on 127.0.0.1 that answers what the app
// asks (see shared/map/servers-and-devices.md and the app's clients), from the seed file beside it.
//   dotnet run --project stubs/Server -- <port> [seed file]
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Garrafen.Server
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port) || port < 1 || port > 65535)
            {
                Console.Error.WriteLine("usage: Garrafen.Server <port> [seed file]");
                return 2;
            }
            var seedPath = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "seed.json");
            var app = Start(port, seedPath);
            app.WaitForShutdown();
            return 0;
        }

        /// <summary>
        /// Starts the back end on 127.0.0.1:port with the given seed and returns it running.
        /// </summary>
        public static WebApplication Start(int port, string seedPath)
        {
            var backEnd = new BackEnd(Seed.Load(seedPath));

            var builder = WebApplication.CreateBuilder();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var baseUrl = "http://127.0.0.1:" + port + "/";
            builder.WebHost.UseUrls(baseUrl);
            var app = builder.Build();

            // LoginClient: GET login?Username=U&Password=<hash>&usertype=PurchasingClerk
            app.MapGet("login", (HttpRequest request) =>
                Json(backEnd.Login(request.Query["Username"], request.Query["Password"], request.Query["usertype"])));

            // MasterDataDownloadService: HEAD probe, then GET of the zip
            // (query costCentreId and serverTimeStamp, both ignored).
            app.MapMethods("masterdata/sync/getmobilezippedfile", new[] { "HEAD" }, () => Results.Ok());
            app.MapGet("masterdata/sync/getmobilezippedfile", () => Results.Bytes(backEnd.MasterDataZip(), "application/zip"));

            // CummulativeWeightsSyncService: GET Cummulative/FamersCummulative?costCentreApplicationId=<id>
            app.MapGet("Cummulative/FamersCummulative", (HttpRequest request) =>
                Json(backEnd.FarmersCummulative(request.Query["costCentreApplicationId"])));

            // CommandEnvelopeUploadClient, at the server URL or, in hub-first mode, under "api/".
            foreach (var prefix in new[] { "", "api/" })
            {
                app.MapGet(prefix + "commandenvelope/ping", () => Results.Ok());
                app.MapPost(prefix + "commandenvelope/upload", async (HttpRequest request) =>
                    Json(backEnd.ReceiveEnvelope(await ReadBody(request))));
            }

            // ChangePasswordProcessor and AddFarmerProcessor.
            app.MapPost("distributorservices/userUpdate", async (HttpRequest request) =>
                Json(backEnd.UpdateUser(await ReadBody(request))));
            app.MapPost("distributorservices/farmeradd", async (HttpRequest request) =>
                Json(backEnd.AddFarmer(await ReadBody(request))));

            app.Start();
            Console.WriteLine("Garrafen back end listening on " + baseUrl);
            return app;
        }

        /// <summary>
        /// Answers as the app reads them: Newtonsoft with its default settings.
        /// </summary>
        private static IResult Json(object value)
        {
            return Results.Text(JsonConvert.SerializeObject(value), "application/json", Encoding.UTF8);
        }

        private static async Task<string> ReadBody(HttpRequest request)
        {
            using (var reader = new StreamReader(request.Body, Encoding.UTF8))
            {
                return await reader.ReadToEndAsync();
            }
        }
    }
}

using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Garrafen.Mobile;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json.Linq;
using PhoneStandIn;
using Xunit;

namespace Garrafen.Tests.Jobs
{
    /// <summary>
    /// The phone is one per process, so the tests that run the app share one collection.
    /// </summary>
    [CollectionDefinition("app", DisableParallelization = true)]
    public class AppCollection
    {
    }

    /// <summary>
    /// The app started on the phone stand-in against its own back-end stand-in on a free port, as a
    /// clerk would use it.
    /// </summary>
    public sealed class AppSession : IDisposable
    {
        public static readonly string Root = FindRoot();

        private readonly WebApplication _server;
        private readonly string _seedCopy;

        /// <summary>
        /// The back end serves the seed; settings given here change its values for this session
        /// only (a null value drops the setting), through a copy of the seed.
        /// </summary>
        public AppSession(params (string Key, string Value)[] settings)
        {
            var port = FreePort();
            var seed = Path.Combine(Root, "stubs", "Server", "seed.json");
            if (settings.Length > 0)
                seed = _seedCopy = SeedWith(seed, settings);
            ServerUrl = "http://127.0.0.1:" + port + "/";
            _server = Garrafen.Server.Program.Start(port, seed);
            Phone = StartPhone(null);
        }

        public Handset Phone { get; private set; }

        public string ServerUrl { get; private set; }

        /// <summary>
        /// Puts the phone away and starts the app again on its storage (database and files kept),
        /// or, with keepStorage false, on another phone.
        /// </summary>
        public void Restart(bool keepStorage = true)
        {
            var storage = keepStorage ? Phone.StorageFolder : null;
            Phone.Stop();
            Phone = StartPhone(storage);
        }

        private Handset StartPhone(string storage)
        {
            return Handset.Start(typeof(GarrafenApplication).Assembly, Path.Combine(Root, "001_Solnoto"),
                new HandsetOptions { ServerUrl = ServerUrl, StorageIsHome = true, StorageFolder = storage });
        }

        public void Login(string username = "clerk1", string password = "pass1")
        {
            Phone.Type("username_field", username);
            Phone.Type("password_field", password);
            Phone.Tap("login_button");
        }

        public void Dispose()
        {
            Phone.Stop();
            _server.StopAsync().Wait();
            if (_seedCopy != null)
                File.Delete(_seedCopy);
        }

        private static string SeedWith(string seed, (string Key, string Value)[] settings)
        {
            var json = JObject.Parse(File.ReadAllText(seed));
            foreach (var setting in settings)
            {
                var entry = json["Setting"].First(s => (string)s["Key"] == setting.Key);
                if (setting.Value == null)
                    entry.Remove();
                else
                    entry["Value"] = setting.Value;
            }
            var copy = Path.GetTempFileName();
            File.WriteAllText(copy, json.ToString());
            return copy;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string FindRoot()
        {
            var folder = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(folder.FullName, "Garrafen.sln")))
                folder = folder.Parent;
            return folder.FullName;
        }
    }
}

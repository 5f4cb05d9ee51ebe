// The phone stand-in's console (stand-in only, no Mono.Android counterpart): how a person runs the
// app here. It starts the app on the phone (stubs/Mono.Android, PhoneStandIn.Handset) and takes
// commands, one a line, from a file or from the terminal, printing the screen as text after each.
//   dotnet run --project stubs/Device -- [--app <Garrafen.Mobile.dll>] [--server <url>]
//       [--storage <folder>] [--resources <folder>]... [commands file]
// Without --app it takes the newest 001_Solnoto/bin/Garrafen.Mobile/*/net10.0/Garrafen.Mobile.dll
// of the repository it runs in; the app's folder (Resources/, Assets/) is the nearest folder above
// the assembly that has both. The screens go to standard output; the app's own console output and
// the phone's log go to standard error.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PhoneStandIn;

namespace Garrafen.Device
{
    public static class Program
    {
        private const string Usage =
            "usage: Garrafen.Device [--app <Garrafen.Mobile.dll>] [--server <url>] [--storage <folder>] [--resources <folder>]... [commands file]";

        public static int Main(string[] args)
        {
            string app = null, server = null, storage = null, commandsFile = null;
            var resources = new List<string>();
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i].StartsWith("--", StringComparison.Ordinal) && args[i] != "--help" && i + 1 >= args.Length)
                    return Fail(args[i] + " needs a value" + Environment.NewLine + Usage);
                switch (args[i])
                {
                    case "--app":
                        app = Value(args, ref i);
                        break;
                    case "--server":
                        server = Value(args, ref i);
                        break;
                    case "--storage":
                        storage = Value(args, ref i);
                        break;
                    case "--resources":
                        resources.Add(Path.GetFullPath(Value(args, ref i)));
                        break;
                    case "-h":
                    case "--help":
                        Console.WriteLine(Usage);
                        Console.WriteLine(Commands.Help);
                        return 0;
                    default:
                        if (args[i].StartsWith("--", StringComparison.Ordinal) || commandsFile != null)
                            return Fail("unknown argument " + args[i] + Environment.NewLine + Usage);
                        commandsFile = args[i];
                        break;
                }
            }

            app = app ?? DefaultApp();
            if (app == null || !File.Exists(app))
                return Fail("the app assembly was not found" + (app == null ? " (build 001_Solnoto/Garrafen.Mobile.csproj, or give --app)" : ": " + app));
            var appFolder = AppFolder(app);
            if (appFolder == null)
                return Fail("no folder above " + app + " holds both Resources/ and Assets/");
            if (commandsFile != null && !File.Exists(commandsFile))
                return Fail("no commands file " + commandsFile);

            // The screens keep standard output to themselves.
            var screen = Console.Out;
            Console.SetOut(Console.Error);

            var options = new HandsetOptions { ServerUrl = server, StorageFolder = storage, StorageIsHome = true, ThrowOnCrash = false };
            var common = Path.Combine(appFolder, "src", "Mobile", "Common", "Resources");
            if (Directory.Exists(common))
                options.ExtraResourceFolders.Add(common);
            foreach (var folder in resources)
                options.ExtraResourceFolders.Add(folder);

            Handset phone;
            try
            {
                var assembly = AppLoader.Load(app);
                phone = Handset.Start(assembly, appFolder, options);
            }
            catch (PhoneException e)
            {
                return Fail(e.Message);
            }
            catch (Exception e)
            {
                return Fail("the app could not be started: " + e);
            }
            Console.Error.WriteLine("I/Device: app {0}, resources and assets from {1}, phone storage {2}", app, appFolder, phone.StorageFolder);
            screen.Write(phone.Screen());
            screen.Flush();

            var input = commandsFile != null ? new StreamReader(commandsFile) : Console.In;
            var echo = commandsFile != null || Console.IsInputRedirected;
            while (true)
            {
                if (!echo)
                    Console.Error.Write("> ");
                var line = input.ReadLine();
                if (line == null || line.Trim() == "quit")
                    break;
                if (echo && line.Trim().Length > 0)
                    screen.WriteLine("> " + line.Trim());
                screen.Write(Commands.Run(phone, line));
                screen.Flush();
            }
            // Threads the app left running do not keep the console open.
            Environment.Exit(0);
            return 0;
        }

        private static string Value(string[] args, ref int i)
        {
            return args[++i];
        }

        private static int Fail(string message)
        {
            Console.Error.WriteLine("Garrafen.Device: " + message);
            return 1;
        }

        /// <summary>
        /// The newest Garrafen.Mobile.dll built in the repository above the current folder or above
        /// this program.
        /// </summary>
        private static string DefaultApp()
        {
            foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (var folder = new DirectoryInfo(start); folder != null; folder = folder.Parent)
                {
                    var bin = Path.Combine(folder.FullName, "001_Solnoto", "bin", "Garrafen.Mobile");
                    if (!Directory.Exists(bin))
                        continue;
                    var built = Directory.GetFiles(bin, "Garrafen.Mobile.dll", SearchOption.AllDirectories)
                        .OrderByDescending(File.GetLastWriteTimeUtc).FirstOrDefault();
                    if (built != null)
                        return built;
                }
            }
            return null;
        }

        private static string AppFolder(string app)
        {
            for (var folder = new DirectoryInfo(Path.GetDirectoryName(Path.GetFullPath(app))); folder != null; folder = folder.Parent)
            {
                if (Directory.Exists(Path.Combine(folder.FullName, "Resources")) && Directory.Exists(Path.Combine(folder.FullName, "Assets")))
                    return folder.FullName;
            }
            return null;
        }
    }
}

// The phone stand-in's console (stand-in only, no Mono.Android counterpart): loads the app's
// assembly by path, with what it needs at run time. A library's build output holds the app and its
// project references but not its NuGet packages, so the assemblies and native libraries it asks
// for are looked up in its folder first, then through its .deps.json in the NuGet packages folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Loader;
using System.Text.Json;

namespace Garrafen.Device
{
    public static class AppLoader
    {
        private static readonly Dictionary<string, string> Managed = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private static readonly List<string> Native = new List<string>();
        private static string _folder;

        public static Assembly Load(string appDll)
        {
            appDll = Path.GetFullPath(appDll);
            _folder = Path.GetDirectoryName(appDll);
            ReadDeps(Path.ChangeExtension(appDll, ".deps.json"));
            AssemblyLoadContext.Default.Resolving += (context, name) =>
            {
                var local = Path.Combine(_folder, name.Name + ".dll");
                string path;
                if (File.Exists(local))
                    return context.LoadFromAssemblyPath(local);
                return Managed.TryGetValue(name.Name, out path) && File.Exists(path) ? context.LoadFromAssemblyPath(path) : null;
            };
            AssemblyLoadContext.Default.ResolvingUnmanagedDll += (assembly, name) =>
            {
                var path = Native.FirstOrDefault(p => NativeNames(name).Contains(Path.GetFileName(p)));
                return path == null ? IntPtr.Zero : NativeLibrary.Load(path);
            };
            return Assembly.LoadFrom(appDll);
        }

        private static IEnumerable<string> NativeNames(string name)
        {
            yield return name;
            yield return "lib" + name + ".so";
            yield return name + ".so";
            yield return "lib" + name + ".dylib";
            yield return name + ".dll";
        }

        /// <summary>
        /// The package assets the deps file lists: runtime assemblies by name, native libraries for
        /// this machine's runtime identifier.
        /// </summary>
        private static void ReadDeps(string depsFile)
        {
            if (!File.Exists(depsFile))
                return;
            var packages = Environment.GetEnvironmentVariable("NUGET_PACKAGES");
            if (string.IsNullOrEmpty(packages))
                packages = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".nuget", "packages");
            var rids = new[] { RuntimeInformation.RuntimeIdentifier, OsName() + "-" + RuntimeInformation.ProcessArchitecture.ToString().ToLowerInvariant(), OsName() == "osx" ? "unix" : OsName() == "linux" ? "unix" : "win" };
            using (var document = JsonDocument.Parse(File.ReadAllText(depsFile)))
            {
                var root = document.RootElement;
                var libraries = root.GetProperty("libraries");
                foreach (var target in root.GetProperty("targets").EnumerateObject())
                {
                    foreach (var library in target.Value.EnumerateObject())
                    {
                        JsonElement info;
                        if (!libraries.TryGetProperty(library.Name, out info))
                            continue;
                        JsonElement type, path;
                        if (!info.TryGetProperty("type", out type) || type.GetString() != "package" || !info.TryGetProperty("path", out path))
                            continue;
                        var folder = Path.Combine(packages, path.GetString());
                        JsonElement assets;
                        if (library.Value.TryGetProperty("runtime", out assets))
                        {
                            foreach (var asset in assets.EnumerateObject())
                                Managed[Path.GetFileNameWithoutExtension(asset.Name)] = Path.Combine(folder, asset.Name);
                        }
                        if (library.Value.TryGetProperty("native", out assets))
                        {
                            foreach (var asset in assets.EnumerateObject())
                                Native.Add(Path.Combine(folder, asset.Name));
                        }
                        if (library.Value.TryGetProperty("runtimeTargets", out assets))
                        {
                            foreach (var rid in rids)
                            {
                                foreach (var asset in assets.EnumerateObject())
                                {
                                    JsonElement assetRid, assetType;
                                    if (asset.Value.TryGetProperty("rid", out assetRid) && assetRid.GetString() == rid
                                        && asset.Value.TryGetProperty("assetType", out assetType) && assetType.GetString() == "native")
                                        Native.Add(Path.Combine(folder, asset.Name));
                                }
                            }
                        }
                    }
                }
            }
        }

        private static string OsName()
        {
            if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                return "win";
            return RuntimeInformation.IsOSPlatform(OSPlatform.OSX) ? "osx" : "linux";
        }
    }
}

// The phone stand-in (stand-in only, no Mono.Android counterpart): the app's resources as the phone
// finds them. Ids and their names come from the app's Resource class (nested Id, Layout, String,
// Menu, Drawable, Color... with one int field per resource) and from the Resource classes of the
// libraries it uses (filled in by the app's UpdateIdValues), platform ids from Android.Resource;
// values come from the files under the app's Resources folders (values/strings.xml, colors.xml,
// layout/*.xml, menu/*.xml, drawable/*.xml).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.Graphics;

namespace PhoneStandIn
{
    public sealed class AppResources
    {
        /// <summary>
        /// The XML namespace of android: attributes.
        /// </summary>
        public static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        // Resource kind (as written in "@kind/name") and the nested class that holds its ids.
        private static readonly Dictionary<string, string> KindClasses = new Dictionary<string, string>
        {
            { "id", "Id" }, { "layout", "Layout" }, { "string", "String" }, { "menu", "Menu" },
            { "drawable", "Drawable" }, { "color", "Color" }, { "mipmap", "Mipmap" }, { "style", "Style" },
            { "anim", "Animation" }, { "dimen", "Dimension" }, { "bool", "Boolean" }, { "integer", "Integer" },
            { "attr", "Attribute" }, { "xml", "Xml" }
        };

        private readonly Dictionary<string, Dictionary<string, int>> _ids = new Dictionary<string, Dictionary<string, int>>();
        private readonly Dictionary<string, Dictionary<int, string>> _names = new Dictionary<string, Dictionary<int, string>>();
        private readonly Dictionary<string, string> _strings = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _colors = new Dictionary<string, string>();
        private readonly List<string> _folders;
        private int _nextMadeUpId = 0x7f0f0000;

        /// <summary>
        /// resourceType: the app's Resource class (may be null); folders: the app's Resources
        /// folders, the app's own first (a later folder fills in only what the earlier lack).
        /// </summary>
        public AppResources(Type resourceType, IEnumerable<string> folders)
        {
            ResourceType = resourceType;
            _folders = folders.Where(Directory.Exists).ToList();
            foreach (var kind in KindClasses.Keys)
            {
                _ids[kind] = new Dictionary<string, int>();
                _names[kind] = new Dictionary<int, string>();
            }
            if (resourceType != null)
                AddResourceClass(resourceType);
            foreach (var library in LibraryResourceClasses(resourceType))
                AddResourceClass(library);
            foreach (var folder in _folders)
                ReadValues(folder);
        }

        public Type ResourceType { get; private set; }

        public IList<string> Folders
        {
            get { return _folders; }
        }

        /// <summary>
        /// The app's Resource class: the type named Resource, with nested classes, in the app
        /// assembly; the one in the assembly's own namespace (or the shortest namespace) wins.
        /// </summary>
        public static Type FindResourceClass(Assembly app)
        {
            var name = app.GetName().Name;
            return Handset.TypesOf(app)
                .Where(IsResourceClass)
                .OrderBy(t => t.Namespace == name ? 0 : 1)
                .ThenBy(t => (t.Namespace ?? "").Length)
                .FirstOrDefault();
        }

        // --- ids and names ---------------------------------------------------------------------

        /// <summary>
        /// The id of "@kind/name" (kind as in the XML: id, layout, string...); a name given as
        /// "android:name" is a platform id. Null when there is none.
        /// </summary>
        public int? Find(string kind, string name)
        {
            if (name.StartsWith("android:", StringComparison.Ordinal))
                return PlatformId(kind, name.Substring("android:".Length));
            Dictionary<string, int> ids;
            int id;
            if (_ids.TryGetValue(kind, out ids) && ids.TryGetValue(name, out id))
                return id;
            return null;
        }

        /// <summary>
        /// The name of an id of that kind ("android:name" for a platform one), or null.
        /// </summary>
        public string NameOf(string kind, int id)
        {
            Dictionary<int, string> names;
            string name;
            if (_names.TryGetValue(kind, out names) && names.TryGetValue(id, out name))
                return name;
            var platformClass = typeof(Android.Resource).GetNestedType(KindClassName(kind));
            if (platformClass != null)
            {
                foreach (var field in platformClass.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.FieldType == typeof(int) && (int)field.GetValue(null) == id)
                        return "android:" + ToXmlName(field.Name);
                }
            }
            return null;
        }

        /// <summary>
        /// An id for "@+id/name" that the Resource class lacks, made up once per name, so that the
        /// view still has an id and the screen still shows its name.
        /// </summary>
        public int MakeUpId(string name)
        {
            var id = _nextMadeUpId++;
            _ids["id"][name] = id;
            _names["id"][id] = name;
            return id;
        }

        /// <summary>
        /// Resolves a reference such as "@string/x", "@+id/x", "@android:id/list": its kind and
        /// id; null when the text is not a reference or names nothing.
        /// </summary>
        public int? Resolve(string reference, out string kind)
        {
            kind = null;
            if (string.IsNullOrEmpty(reference) || reference[0] != '@')
                return null;
            var text = reference.Substring(1).Replace("+", "");
            var platform = text.StartsWith("android:", StringComparison.Ordinal);
            if (platform)
                text = text.Substring("android:".Length);
            var slash = text.IndexOf('/');
            if (slash < 0)
                return null;
            kind = text.Substring(0, slash);
            var name = text.Substring(slash + 1);
            return Find(kind, platform ? "android:" + name : name);
        }

        private int? PlatformId(string kind, string name)
        {
            var platformClass = typeof(Android.Resource).GetNestedType(KindClassName(kind));
            if (platformClass == null)
                return null;
            var wanted = name.Replace("_", "");
            var field = platformClass.GetFields(BindingFlags.Public | BindingFlags.Static)
                .FirstOrDefault(f => f.FieldType == typeof(int) && string.Equals(f.Name, wanted, StringComparison.OrdinalIgnoreCase));
            return field == null ? (int?)null : (int)field.GetValue(null);
        }

        private static string KindClassName(string kind)
        {
            string className;
            return KindClasses.TryGetValue(kind, out className) ? className : kind;
        }

        private static string ToXmlName(string fieldName)
        {
            var text = new StringBuilder();
            for (var i = 0; i < fieldName.Length; i++)
            {
                if (char.IsUpper(fieldName[i]) && i > 0 && char.IsLower(fieldName[i - 1]))
                    text.Append('_');
                text.Append(char.ToLowerInvariant(fieldName[i]));
            }
            return text.ToString();
        }

        private void AddResourceClass(Type resourceClass)
        {
            foreach (var entry in KindClasses)
            {
                var nested = resourceClass.GetNestedType(entry.Value, BindingFlags.Public | BindingFlags.NonPublic);
                if (nested == null)
                    continue;
                var ids = _ids[entry.Key];
                var names = _names[entry.Key];
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    if (field.FieldType != typeof(int))
                        continue;
                    var id = (int)field.GetValue(null);
                    if (!ids.ContainsKey(field.Name))
                        ids[field.Name] = id;
                    if (!names.ContainsKey(id))
                        names[id] = field.Name;
                }
            }
        }

        /// <summary>
        /// The other Resource classes loaded so far (after UpdateIdValues, those of every library the
        /// app names): top-level types named Resource with nested id classes, other than the app's
        /// and the platform's, outside the .NET runtime's own assemblies.
        /// </summary>
        private static IEnumerable<Type> LibraryResourceClasses(Type appResource)
        {
            var runtime = System.IO.Path.GetDirectoryName(typeof(object).Assembly.Location);
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic || assembly == typeof(Android.Resource).Assembly
                    || System.IO.Path.GetDirectoryName(assembly.Location) == runtime)
                    continue;
                foreach (var type in Handset.TypesOf(assembly))
                {
                    if (type != appResource && IsResourceClass(type))
                        yield return type;
                }
            }
        }

        private static bool IsResourceClass(Type type)
        {
            return type.Name == "Resource" && !type.IsNested && type.GetNestedTypes().Any(n => KindClasses.ContainsValue(n.Name));
        }

        // --- values ----------------------------------------------------------------------------

        /// <summary>
        /// The text of a string resource, as Android reads it from values/strings.xml ({0} and the
        /// like kept); a string with no text is its name; an unknown id is the id in decimal.
        /// </summary>
        public string GetString(int id)
        {
            var name = NameOf("string", id);
            if (name == null)
                return id.ToString(CultureInfo.InvariantCulture);
            string text;
            return _strings.TryGetValue(name, out text) ? text : name;
        }

        /// <summary>
        /// "@string/x" gives the string's text; any other text is itself.
        /// </summary>
        public string Text(string value)
        {
            if (value == null)
                return null;
            string kind;
            var id = Resolve(value, out kind);
            if (id != null && kind == "string")
                return GetString(id.Value);
            return value.StartsWith("@string/", StringComparison.Ordinal) ? value.Substring(8) : value;
        }

        /// <summary>
        /// The value of a colour resource (values/colors.xml); black when unknown.
        /// </summary>
        public Color GetColor(int id)
        {
            var name = NameOf("color", id);
            string value;
            if (name == null || !_colors.TryGetValue(name, out value))
                return Color.Black;
            return ParseColor(value) ?? Color.Black;
        }

        /// <summary>
        /// "#RGB", "#ARGB", "#RRGGBB", "#AARRGGBB" or "@color/x"; null when it is none of these.
        /// </summary>
        public Color? ParseColor(string value)
        {
            if (string.IsNullOrEmpty(value))
                return null;
            if (value.StartsWith("@color/", StringComparison.Ordinal))
            {
                string other;
                return _colors.TryGetValue(value.Substring(7), out other) && other != value ? ParseColor(other) : null;
            }
            if (value[0] != '#')
                return null;
            var hex = value.Substring(1);
            if (hex.Length == 3 || hex.Length == 4)
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            if (hex.Length == 6)
                hex = "FF" + hex;
            uint argb;
            if (hex.Length != 8 || !uint.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
                return null;
            return new Color(unchecked((int)argb));
        }

        /// <summary>
        /// The file of a resource of that kind (layout, menu, drawable, xml), looked for in the
        /// folders "kind" then "kind-*" of each Resources folder; null when there is none.
        /// </summary>
        public string FileOf(string kind, int id)
        {
            var name = NameOf(kind, id);
            return name == null ? null : FileNamed(kind, name);
        }

        public string FileNamed(string kind, string name)
        {
            foreach (var folder in _folders)
            {
                var exact = System.IO.Path.Combine(folder, kind, name + ".xml");
                if (File.Exists(exact))
                    return exact;
                foreach (var qualified in Directory.GetDirectories(folder, kind + "-*").OrderBy(d => d, StringComparer.Ordinal))
                {
                    var path = System.IO.Path.Combine(qualified, name + ".xml");
                    if (File.Exists(path))
                        return path;
                }
            }
            return null;
        }

        private void ReadValues(string folder)
        {
            var values = System.IO.Path.Combine(folder, "values");
            if (!Directory.Exists(values))
                return;
            foreach (var file in Directory.GetFiles(values, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
            {
                XDocument document;
                try
                {
                    document = XDocument.Load(file);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("W/Phone: {0} cannot be read: {1}", file, e.Message);
                    continue;
                }
                foreach (var element in document.Root.Elements())
                {
                    var name = (string)element.Attribute("name");
                    if (name == null)
                        continue;
                    if (element.Name.LocalName == "string" && !_strings.ContainsKey(name))
                        _strings[name] = AndroidString(element);
                    else if (element.Name.LocalName == "color" && !_colors.ContainsKey(name))
                        _colors[name] = element.Value.Trim();
                }
            }
        }

        /// <summary>
        /// A string's text as aapt reads it: inner markup dropped, white space at the ends dropped
        /// and runs of it made one space outside double quotes, the quotes themselves removed, and
        /// \n, \t, \', \", \\, \@ and \? unescaped.
        /// </summary>
        private static string AndroidString(XElement element)
        {
            var raw = element.Value.Trim();
            var text = new StringBuilder();
            var quoted = false;
            var lastWasSpace = false;
            for (var i = 0; i < raw.Length; i++)
            {
                var c = raw[i];
                if (c == '\\' && i + 1 < raw.Length)
                {
                    var next = raw[++i];
                    text.Append(next == 'n' ? '\n' : next == 't' ? '\t' : next);
                    lastWasSpace = false;
                }
                else if (c == '"')
                {
                    quoted = !quoted;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (!lastWasSpace)
                        text.Append(' ');
                    lastWasSpace = true;
                }
                else
                {
                    text.Append(c);
                    lastWasSpace = false;
                }
            }
            return text.ToString();
        }
    }
}

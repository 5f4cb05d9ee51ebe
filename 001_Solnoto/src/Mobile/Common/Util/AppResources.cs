using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Mobile.Common.Util
{
    /// <summary>
    /// Finds a screen's layout and menu by convention: the resource named snake_case(class name)
    /// in the app's Resource class (LoginActivity -> login_activity), falling back to the names
    /// of the class's bases. The app's Resource class is found in the application's assembly.
    /// </summary>
    internal static class AppResources
    {
        private static readonly object Gate = new object();
        private static readonly Dictionary<string, int> Found = new Dictionary<string, int>();

        /// <summary>
        /// The id of the layout for the type, or 0 when none of its names has one.
        /// </summary>
        public static int LayoutFor(Type type)
        {
            return Find("Layout", type);
        }

        /// <summary>
        /// The id of the options menu for the type, or 0 when none of its names has one.
        /// </summary>
        public static int MenuFor(Type type)
        {
            return Find("Menu", type);
        }

        /// <summary>
        /// The text of a string resource, or fallback when the app's resources do not have it: a
        /// phone answers an unknown id with the id, a string it has no text for with the
        /// string's name (for the framework's own strings), or throws.
        /// </summary>
        public static string Text(Android.Content.Context context, int resId, string fallback)
        {
            string text;
            try
            {
                text = context.Resources.GetString(resId);
            }
            catch (Exception)
            {
                return fallback;
            }
            var unknown = string.IsNullOrEmpty(text)
                          || text == resId.ToString(System.Globalization.CultureInfo.InvariantCulture)
                          || IsFrameworkStringName(text, resId);
            return unknown ? fallback : text;
        }

        private static bool IsFrameworkStringName(string text, int resId)
        {
            var field = typeof(Mobile.Common.Resource.String).GetField(text, BindingFlags.Public | BindingFlags.Static);
            return field != null && field.FieldType == typeof(int) && (int)field.GetValue(null) == resId;
        }

        public static string SnakeCase(string name)
        {
            var tick = name.IndexOf('`');
            if (tick >= 0)
                name = name.Substring(0, tick);
            var builder = new StringBuilder();
            for (var i = 0; i < name.Length; i++)
            {
                var c = name[i];
                if (char.IsUpper(c) && i > 0)
                {
                    var previous = name[i - 1];
                    var startsWord = char.IsLower(previous) || char.IsDigit(previous)
                                     || (char.IsUpper(previous) && i + 1 < name.Length && char.IsLower(name[i + 1]));
                    if (startsWord)
                        builder.Append('_');
                }
                builder.Append(char.ToLowerInvariant(c));
            }
            return builder.ToString();
        }

        private static int Find(string kind, Type type)
        {
            var key = kind + ":" + type.AssemblyQualifiedName;
            lock (Gate)
            {
                int id;
                if (Found.TryGetValue(key, out id))
                    return id;
                id = Search(kind, type);
                Found[key] = id;
                return id;
            }
        }

        private static int Search(string kind, Type type)
        {
            var table = ResourceTable(kind, type);
            if (table == null)
                return 0;
            var platform = typeof(Java.Lang.Object).Assembly;
            for (var current = type; current != null && current.Assembly != platform; current = current.BaseType)
            {
                var field = table.GetField(SnakeCase(current.Name), BindingFlags.Public | BindingFlags.Static);
                if (field != null && field.FieldType == typeof(int))
                    return (int)field.GetValue(null);
            }
            return 0;
        }

        /// <summary>
        /// The nested class (Layout, Menu) of the app's Resource class: the one in the running
        /// application's assembly, else the one in the screen's own assembly.
        /// </summary>
        private static Type ResourceTable(string kind, Type type)
        {
            var application = Android.App.Application.Context;
            var assemblies = new List<Assembly>();
            if (application != null)
                assemblies.Add(application.GetType().Assembly);
            if (!assemblies.Contains(type.Assembly))
                assemblies.Add(type.Assembly);
            var preferredNamespace = application != null ? application.GetType().Namespace : type.Namespace;
            foreach (var assembly in assemblies)
            {
                var tables = LoadableTypes(assembly)
                    .Where(t => t.Name == "Resource" && t.DeclaringType == null)
                    .OrderBy(t => t.Namespace == preferredNamespace ? 0 : 1)
                    .Select(t => t.GetNestedType(kind, BindingFlags.Public))
                    .Where(t => t != null);
                var table = tables.FirstOrDefault();
                if (table != null)
                    return table;
            }
            return null;
        }

        internal static IEnumerable<Type> LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}

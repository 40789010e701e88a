// Stand-in for Android.Content.Res (Mono.Android): Resources answers strings and identifiers from the app's own
// values XML (embedded as res/values/<file> in ActivityThread.AppAssembly) through the app's Resource class; colors and
// dimensions are fixed defaults; drawables are plain (an animation-list XML gives an AnimationDrawable); AssetManager
// gives the embedded asset or an empty stream; DisplayMetrics/Configuration describe a common phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Android.App;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Instance = new Resources();

        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();

        /// <summary>
        /// Only names from the nested Id class are found here, where Android gives the entry name
        /// of any resource, such as a string or drawable.
        /// </summary>
        public string GetResourceEntryName(int resid)
            => ResourceTable.NameOf("Id", resid) ?? throw new NotFoundException("Unable to find resource ID #0x" + resid.ToString("x"));

        public string GetString(int id)
        {
            var name = ResourceTable.NameOf("String", id);
            if (name != null && ResourceTable.Strings.TryGetValue(name, out var value)) return value;
            throw new NotFoundException($"String resource ID #0x{id:x}" + (name != null ? $" ({name})" : string.Empty));
        }

        /// <summary>
        /// Gives the plain string, where Android's GetText keeps styling markup such as bold tags
        /// as spans; element.Value has already dropped that markup.
        /// </summary>
        public string GetText(int id) => GetString(id);

        /// <summary>
        /// defPackage and any package: prefix are ignored, so every name resolves against the app's
        /// own Resource class, where Android looks an android: name up among the framework's
        /// resources.
        /// </summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (string.IsNullOrEmpty(name)) return 0;
            var colon = name.IndexOf(':');
            if (colon >= 0) name = name.Substring(colon + 1);
            var slash = name.IndexOf('/');
            if (slash >= 0) { defType = name.Substring(0, slash); name = name.Substring(slash + 1); }
            return ResourceTable.IdOf(defType, name);
        }

        public Color GetColor(int id, Theme theme) => Color.Black;
        public ColorStateList GetColorStateList(int id) => new ColorStateList(Color.Black);
        /// <summary>An AnimationDrawable where the app's res/drawable/&lt;name&gt;.xml is an animation-list, else a plain drawable.</summary>
        public Drawable GetDrawable(int id)
        {
            // A bitmap or any drawable other than an animation-list gives a transparent
            // ColorDrawable, and so does an unknown id, where Android decodes the resource and
            // throws Resources.NotFoundException for an id it does not know.
            var name = ResourceTable.NameOf("Drawable", id);
            using var stream = name != null ? ResourceTable.OpenEmbedded("res/drawable/" + name + ".xml") : null;
            return stream != null && XDocument.Load(stream).Root?.Name.LocalName == "animation-list"
                ? new AnimationDrawable()
                : new ColorDrawable(Color.Transparent);
        }
        public Drawable GetDrawable(int id, Theme theme) => GetDrawable(id);
        public float GetDimension(int id) => 0f;
        public int GetDimensionPixelSize(int id) => 0;

        public class Theme : Java.Lang.Object
        {
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }
    }

    public class Configuration : Java.Lang.Object
    {
        public int SmallestScreenWidthDp { get; set; } = 411;
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(Color color) { DefaultColor = color.ToArgb(); }
        public int DefaultColor { get; }
    }

    public sealed class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Instance = new AssetManager();

        /// <summary>The asset embedded in the app assembly as assets/&lt;name&gt; if there is one, else an empty stream.</summary>
        public Stream Open(string fileName)
            => ResourceTable.OpenEmbedded("assets/" + fileName) ?? new MemoryStream();

    }

    // The app's resources, read by reflection from its Resource class and its embedded res/ files.
    internal static class ResourceTable
    {
        static readonly object Lock = new object();
        static Assembly _assembly;
        static Dictionary<string, Dictionary<int, string>> _names;
        static Dictionary<string, Dictionary<string, int>> _ids;
        static Dictionary<string, string> _strings;

        static void EnsureLoaded()
        {
            lock (Lock)
            {
                var assembly = ActivityThread.AppAssembly;
                if (_names != null && assembly == _assembly) return;
                _assembly = assembly;
                _names = new Dictionary<string, Dictionary<int, string>>(StringComparer.OrdinalIgnoreCase);
                _ids = new Dictionary<string, Dictionary<string, int>>(StringComparer.OrdinalIgnoreCase);
                _strings = new Dictionary<string, string>();
                if (assembly == null) return;

                var root = assembly.GetName().Name;
                Type[] types;
                try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                var resource = types.FirstOrDefault(t => t.Name == "Resource" && t.Namespace == root)
                               ?? types.Where(t => t.Name == "Resource" && !t.IsNested).OrderBy(t => t.Namespace?.Length ?? 0).FirstOrDefault();
                if (resource != null)
                {
                    foreach (var nested in resource.GetNestedTypes())
                    {
                        var byId = new Dictionary<int, string>();
                        var byName = new Dictionary<string, int>();
                        foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                        {
                            var id = (int)field.GetValue(null);
                            byName[field.Name] = id;
                            byId.TryAdd(id, field.Name);
                        }
                        _names[nested.Name] = byId;
                        _ids[nested.Name] = byName;
                    }
                }

                foreach (var name in assembly.GetManifestResourceNames().Where(n => n.StartsWith("res/values", StringComparison.OrdinalIgnoreCase) && n.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)))
                {
                    using var stream = assembly.GetManifestResourceStream(name);
                    var document = XDocument.Load(stream);
                    foreach (var element in document.Root?.Elements("string") ?? Enumerable.Empty<XElement>())
                    {
                        var key = (string)element.Attribute("name");
                        if (key != null) _strings[key] = Unescape(element.Value);
                    }
                }
            }
        }

        static string ClassFor(string defType) => defType switch
        {
            null => null,
            "dimen" => "Dimension",
            "attr" => "Attribute",
            _ => char.ToUpperInvariant(defType[0]) + defType.Substring(1),
        };

        internal static Dictionary<string, string> Strings { get { EnsureLoaded(); return _strings; } }

        internal static string NameOf(string resourceClass, int id)
        {
            EnsureLoaded();
            return _names.TryGetValue(resourceClass, out var byId) && byId.TryGetValue(id, out var name) ? name : null;
        }

        internal static int IdOf(string defType, string name)
        {
            EnsureLoaded();
            var resourceClass = ClassFor(defType);
            return resourceClass != null && _ids.TryGetValue(resourceClass, out var byName) && byName.TryGetValue(name, out var id) ? id : 0;
        }

        internal static Stream OpenEmbedded(string logicalName)
        {
            var assembly = ActivityThread.AppAssembly;
            if (assembly == null) return null;
            var match = assembly.GetManifestResourceNames().FirstOrDefault(n => string.Equals(n, logicalName, StringComparison.OrdinalIgnoreCase));
            return match != null ? assembly.GetManifestResourceStream(match) : null;
        }

        // aapt's treatment of a string value: surrounding double quotes keep the text as it is, \' \" \n \t \\ \@ \? escapes.
        internal static string Unescape(string value)
        {
            value = value.Trim();
            if (value.Length >= 2 && value[0] == '"' && value[value.Length - 1] == '"') value = value.Substring(1, value.Length - 2);
            var builder = new StringBuilder(value.Length);
            for (var i = 0; i < value.Length; i++)
            {
                var c = value[i];
                if (c == '\\' && i + 1 < value.Length)
                {
                    var next = value[++i];
                    builder.Append(next switch { 'n' => '\n', 't' => '\t', _ => next });
                }
                else builder.Append(c);
            }
            return builder.ToString();
        }

    }
}

// Stand-in for the Android platform: the shared state of the stand-in device (UI queue hook,
// current activity, map, GPS/network switches) and the app's resources (Resource class,
// layouts, Strings.xml, assets) read from the build output. The phone (stubs/phone) drives it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml.Linq;
using Android.App;
using Android.Gms.Maps;
using Android.Locations;

[assembly: InternalsVisibleTo("phone")]

namespace Standin
{
    internal static class Device
    {
        public static Action<Action> Post = a => a();   // the phone sets this to its UI queue
        public static Activity Activity;
        public static GoogleMap Map;                     // set once OnMapReady has been given it
        public static bool GpsOn = true, NetworkOn = true;
        public static readonly LocationManager Locations = new LocationManager();

        public static void Print(string line) { lock (Console.Out) Console.WriteLine(line); }

        // ---- resources: the type named Resource in the launcher activity's assembly
        public static string BaseDir => AppDomain.CurrentDomain.BaseDirectory;

        static IEnumerable<FieldInfo> Fields(string kind) =>
            Activity.GetType().Assembly.GetTypes()
                .Where(t => t.Name == "Resource" && !t.IsNested)
                .Select(t => t.GetNestedType(kind))
                .Where(t => t != null)
                .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static))
                .Where(f => f.FieldType == typeof(int));

        public static int? ResourceId(string kind, string name) =>
            Fields(kind).Where(f => f.Name == name).Select(f => (int?)f.GetValue(null)).FirstOrDefault();

        public static string ResourceName(string kind, int id) =>
            Fields(kind).Where(f => (int)f.GetValue(null) == id).Select(f => f.Name).FirstOrDefault();

        // A file under the output folder; the name's case is forgiven, as in the Windows build.
        public static string FilePath(string dir, string name)
        {
            string path = Path.Combine(BaseDir, dir, name);
            if (File.Exists(path) || !Directory.Exists(Path.GetDirectoryName(path))) return path;
            return Directory.GetFiles(Path.GetDirectoryName(path))
                .FirstOrDefault(f => string.Equals(Path.GetFileName(f), Path.GetFileName(path), StringComparison.OrdinalIgnoreCase)) ?? path;
        }

        static Dictionary<string, string> strings;
        public static string StringByName(string name)
        {
            if (strings == null)
            {
                strings = new Dictionary<string, string>();
                string dir = Path.Combine(BaseDir, "Resources", "values");
                foreach (string file in Directory.Exists(dir) ? Directory.GetFiles(dir, "*.xml") : new string[0])
                    foreach (XElement s in XDocument.Load(file).Root.Elements("string"))
                        strings[(string)s.Attribute("name")] = Unescape(s.Value);
            }
            if (strings.TryGetValue(name, out string text)) return text;
            throw new Exception("Resources$NotFoundException: String resource '" + name + "'");
        }

        // aapt's escapes in resource texts: \n, \' and \"
        public static string Unescape(string text) => text.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"");

        public static string GetString(int id) =>
            StringByName(ResourceName("String", id) ?? throw new Exception("Resources$NotFoundException: String resource ID #0x" + id.ToString("x")));
    }
}

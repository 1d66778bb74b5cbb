// Stand-in for the phone: starts the app as Android would (the [Activity(MainLauncher = true)]
// activity: OnCreate, OnResume, the map's OnMapReady), runs every callback on one UI thread with
// a SynchronizationContext (the main looper), and takes the user's actions as commands on standard
// input, one a line, printing the screen when asked. Usage: phone.exe [--gps off]
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Android.App;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;
using Android.Locations;
using Android.Views;
using Android.Widget;
using Standin;

static class Program
{
    static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
    static Thread uiThread;
    static Activity activity;

    // A phone's refusal of a command (not an app crash): printed as "error: ...".
    class Refused : Exception { public Refused(string message) : base(message) { } }

    class UiContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == uiThread) { d(state); return; }
            using (var done = new ManualResetEventSlim())
            {
                queue.Add(() => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }
        }
        public override SynchronizationContext CreateCopy() => this;
    }

    static int Main(string[] args)
    {
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput(), new UTF8Encoding(false)) { AutoFlush = true });
        Console.SetIn(new StreamReader(Console.OpenStandardInput(), new UTF8Encoding(false)));
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--gps" && args[i + 1] == "off") Device.GpsOn = false;

        uiThread = Thread.CurrentThread;
        Device.Post = a => queue.Add(a);
        AppDomain.CurrentDomain.UnhandledException += (s, e) => Crash(e.ExceptionObject);
        SynchronizationContext.SetSynchronizationContext(new UiContext());

        queue.Add(Start);
        foreach (Action action in queue.GetConsumingEnumerable())
        {
            try { action(); }
            catch (Exception e) { Crash(e); }
        }
        return 0;
    }

    static void Crash(object exception)
    {
        Device.Print("FATAL EXCEPTION: " + exception);
        Environment.Exit(1);
    }

    static void Start()
    {
        Type type = null;
        // Android takes the launcher activity from the manifest; here the first type found with
        // MainLauncher = true is used, searching the output folder's files in whatever order
        // Directory.GetFiles returns them.
        foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory).Where(f => f.EndsWith(".dll") || f.EndsWith(".exe")))
        {
            try
            {
                type = type ?? Assembly.LoadFrom(file).GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t)
                    && t.GetCustomAttributes<ActivityAttribute>().Any(a => a.MainLauncher));
            }
            catch (Exception) { }   // not an assembly, or one that can't be loaded
        }
        if (type == null) { Device.Print("error: no activity with MainLauncher = true"); Environment.Exit(1); }

        activity = (Activity)Activator.CreateInstance(type);
        Device.Activity = activity;
        activity.Create();
        activity.Resume();
        Device.Print("started " + type.Name);
        // The map's OnMapReady is queued by now; commands are read after it.
        Device.Post(() => new Thread(ReadCommands) { IsBackground = true }.Start());
    }

    // The reader thread: posts each command to the UI thread; `wait` sleeps here, not there.
    static void ReadCommands()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "") continue;
            if (line == "quit") break;
            if (line.StartsWith("wait ") && double.TryParse(line.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds))
            {
                Thread.Sleep(TimeSpan.FromSeconds(seconds));
                continue;
            }
            string command = line;
            queue.Add(() => Run(command));
        }
        queue.Add(() =>
        {
            activity.Pause();
            Device.Print("bye");
            Environment.Exit(0);
        });
    }

    static void Run(string line)
    {
        string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string Rest(int n) => string.Join(" ", line.Split(new[] { ' ' }, n + 1).Skip(n));   // words from n on
        void Need(int count) { if (w.Length < count) throw new Refused("too few arguments: " + line); }
        try
        {
            switch (w[0])
            {
                case "screen": PrintScreen(); break;
                case "click": Need(2); Click(Rest(1), false); break;
                case "longclick": Need(2); Click(Rest(1), true); break;
                case "text":
                    Need(2);
                    View tv = Shown(FindById(w[1]));
                    if (!(tv is TextView)) throw new Refused(w[1] + " is not a text view");
                    ((TextView)tv).Text = Rest(2);
                    break;
                case "check":
                    Need(2);
                    if (!(Shown(FindById(w[1])) is CompoundButton cb)) throw new Refused(w[1] + " is not a check box or radio button");
                    cb.Checked = true;
                    break;
                case "item":
                case "longitem":
                    Need(3);
                    if (!(Shown(FindById(w[1])) is ListView lv)) throw new Refused(w[1] + " is not a list view");
                    int n = (int)Number(w[2]);
                    if (lv.Adapter == null || n < 0 || n >= lv.Adapter.Count) throw new Refused("no item " + n + " in " + w[1]);
                    if (w[0] == "item") lv.PerformItemClick(n); else lv.PerformItemLongClick(n);
                    break;
                case "tap": Need(3); Map().Tap(Point(w[1], w[2])); break;
                case "longtap": Need(3); Map().LongTap(Point(w[1], w[2])); break;
                case "marker": Need(2); Map().ClickMarker(FindMarker(w[1])); break;
                case "info": Need(2); Map().ClickInfoWindow(FindMarker(w[1])); break;
                case "drag":
                    Need(4);
                    Marker m = FindMarker(w[1]);
                    if (!m.Draggable) throw new Refused("marker " + w[1] + " is not draggable");
                    Map().Drag(m, Point(w[2], w[3]));
                    break;
                case "gps":
                    Need(2);
                    Location fix = null;
                    if (w[1] != "none")
                    {
                        Need(3);
                        LatLng p = Point(w[1], w[2]);
                        fix = new Location(LocationManager.GpsProvider) { Latitude = p.Latitude, Longitude = p.Longitude };
                    }
                    // Every registered listener gets the fix, whatever provider it asked for and
                    // even while GPS is off, and gps none passes null, which Android never hands
                    // to OnLocationChanged.
                    foreach (ILocationListener l in Device.Locations.Listeners.ToList()) l.OnLocationChanged(fix);
                    break;
                case "network":
                    Need(2);
                    if (w[1] != "on" && w[1] != "off") throw new Refused("network on|off");
                    // No connectivity broadcast is sent here, unlike Android; only the flag read
                    // by ConnectivityManager and NetworkInfo changes.
                    Device.NetworkOn = w[1] == "on";
                    break;
                case "back":
                    if (activity.Dialogs.Count == 0) throw new Refused("no dialog to go back from");
                    // Back only drops the top dialog from the list, without the cancel and dismiss
                    // callbacks Android runs, and with no dialog it is refused where Android would
                    // finish the activity.
                    activity.Dialogs.RemoveAt(activity.Dialogs.Count - 1);
                    break;
                case "wait": throw new Refused("bad number: " + Rest(1));
                default: throw new Refused("unknown command: " + w[0]);
            }
        }
        catch (Refused e) { Device.Print("error: " + e.Message); }
    }

    // ---- finding things on the screen: the top dialog first, then the ones below, then the activity

    static IEnumerable<Dialog> TopDown() => Enumerable.Reverse(activity.Dialogs).ToList();

    static IEnumerable<View> All(View v) =>
        v == null ? Enumerable.Empty<View>() : new[] { v }.Concat((v as ViewGroup)?.Views.SelectMany(All) ?? Enumerable.Empty<View>());

    static IEnumerable<View> Roots() => TopDown().Select(d => d.Content).Concat(new[] { activity.ContentView });

    static View FindById(string id) =>
        Roots().Select(r => All(r).FirstOrDefault(v => v.IdName == id)).FirstOrDefault(v => v != null)
        ?? throw new Refused("no view " + id);

    static ViewStates State(View v)
    {
        ViewStates state = ViewStates.Visible;
        for (; v != null; v = v.Parent)
            if (v.Visibility == ViewStates.Gone || (v.Visibility == ViewStates.Invisible && state == ViewStates.Visible)) state = v.Visibility;
        return state;
    }

    static View Shown(View v) =>
        State(v) == ViewStates.Visible ? v : throw new Refused((v.IdName ?? v.Kind) + " is " + State(v).ToString().ToLower());

    static void Click(string x, bool longClick)
    {
        View view = Roots().Select(r => All(r).FirstOrDefault(v => v.IdName == x)).FirstOrDefault(v => v != null);
        if (view == null)
            foreach (Dialog d in TopDown())
            {
                int i = (d as AlertDialog)?.Buttons.FindIndex(b => b.Key == x) ?? -1;
                if (i >= 0 && !longClick) { ((AlertDialog)d).ClickButton(i); return; }
            }
        view = view ?? Roots().Select(r => All(r).OfType<Button>().FirstOrDefault(b => b.Text == x)).FirstOrDefault(v => v != null)
            ?? throw new Refused("no view or button " + x);
        Shown(view);
        if (longClick) { view.PerformLongClick(); return; }
        if (view is CheckBox box) box.Checked = !box.Checked;
        if (view is RadioButton radio) radio.Checked = true;
        view.PerformClick();
    }

    static GoogleMap Map() => Device.Map ?? throw new Refused("the map is not ready");

    static Marker FindMarker(string id) =>
        Map().Markers.FirstOrDefault(m => m.Id == id && !m.Removed) ?? throw new Refused("no marker " + id);

    static double Number(string s) =>
        double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : throw new Refused("bad number: " + s);

    static LatLng Point(string lat, string lng) => new LatLng(Number(lat), Number(lng));

    // ---- the screen

    static string Num(double d, string format) => d.ToString(format, CultureInfo.InvariantCulture);
    static string Pos(LatLng p) => Num(p.Latitude, "0.000000") + "," + Num(p.Longitude, "0.000000");
    static string Quote(string s) =>
        "\"" + (s ?? "").Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace("\"", "\\\"") + "\"";

    static void PrintScreen()
    {
        var o = new List<string> { "--- screen", "activity " + activity.GetType().Name };
        PrintViews(activity.ContentView, o);
        GoogleMap map = Device.Map;
        if (map != null)
        {
            string[] types = { "none", "normal", "satellite", "terrain", "hybrid" };
            o.Add("map type=" + (map.MapType >= 0 && map.MapType < types.Length ? types[map.MapType] : map.MapType.ToString())
                + " camera=" + Pos(map.Target) + " zoom=" + Num(map.Zoom, "0.0"));
            foreach (Marker m in map.Markers.Where(m => !m.Removed))
                o.Add("  marker " + m.Id + " " + Quote(m.Title) + " " + Pos(m.Position) + " hue=" + Num(m.Hue, "0.##")
                    + (m.Draggable ? " draggable" : "") + (map.InfoWindow == m ? " info" : ""));
            foreach (Polyline l in map.Polylines)
                o.Add("  polyline " + string.Join(" -> ", l.Points.Select(Pos)) + " color=#" + (l.Color & 0xffffff).ToString("x6"));
        }
        foreach (Dialog d in activity.Dialogs)
        {
            o.Add("dialog " + Quote(d.Window.Title));
            PrintViews(d.Content, o);
            if (d is AlertDialog a)
            {
                if (a.Message != null) o.Add("  message " + Quote(a.Message));
                o.AddRange(a.Buttons.Select(b => "  button " + Quote(b.Key)));
            }
        }
        o.Add("--- end");
        Device.Print(string.Join("\n", o));
    }

    static void PrintViews(View root, List<string> o)
    {
        foreach (View v in All(root).Where(v => v.IdName != null))
        {
            var s = new StringBuilder("  #" + v.IdName + " " + v.Kind);
            if (v is TextView t)
            {
                s.Append(" " + Quote(t.Text));
                if (t.TextColor != null) s.Append(" fg=" + t.TextColor.Value.Hex);
            }
            if (v.Background != null) s.Append(" bg=" + v.Background.Value.Hex);
            if (v is CompoundButton c && c.Checked) s.Append(" checked");
            if (State(v) != ViewStates.Visible) s.Append(" " + State(v).ToString().ToLower());
            o.Add(s.ToString());
            if (v is ListView lv && lv.Adapter != null)
                for (int i = 0; i < lv.Adapter.Count; i++)
                {
                    // Every row is built through GetView with no view to reuse, where a real
                    // ListView builds only the rows on screen and passes recycled views.
                    View row = lv.Adapter.GetView(i, null, lv);
                    var texts = All(row).OfType<TextView>().Select(x => x.Text).Where(x => !string.IsNullOrEmpty(x));
                    o.Add("    [" + i + "] " + string.Join(" | ", texts).Replace("\r", "\\r").Replace("\n", "\\n"));
                }
        }
    }
}

// Stand-in for Google Maps (Android.Gms.Maps, Android.Gms.Maps.Model): a map that only keeps
// state (markers "m0", "m1", ..., polylines, map type, camera) for the phone to print, and raises
// the map and marker events the phone's commands ask for. Only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Maps.Model;
using Standin;

namespace Android.Gms.Maps
{
    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public class MapFragment : Android.App.Fragment
    {
        readonly GoogleMap map = new GoogleMap();
        public void GetMapAsync(IOnMapReadyCallback callback) =>
            Device.Post(() => { Device.Map = map; callback.OnMapReady(map); });
    }

    public class GoogleMap : Java.Lang.Object
    {
        public const int MapTypeNone = 0, MapTypeNormal = 1, MapTypeSatellite = 2, MapTypeTerrain = 3, MapTypeHybrid = 4;
        public int MapType { get; set; } = MapTypeNormal;

        internal LatLng Target = new LatLng(0, 0);
        internal float Zoom = 2;
        internal readonly List<Marker> Markers = new List<Marker>();     // removed ones stay, flagged
        internal readonly List<Polyline> Polylines = new List<Polyline>();
        internal Marker InfoWindow;

        public event EventHandler<MapClickEventArgs> MapClick;
        public event EventHandler<MapLongClickEventArgs> MapLongClick;
        public event EventHandler<MarkerClickEventArgs> MarkerClick;
        public event EventHandler<InfoWindowClickEventArgs> InfoWindowClick;
        public event EventHandler<MarkerDragStartEventArgs> MarkerDragStart;
        public event EventHandler<MarkerDragEventArgs> MarkerDrag;
        public event EventHandler<MarkerDragEndEventArgs> MarkerDragEnd;

        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker(this, "m" + Markers.Count, options);
            Markers.Add(marker);
            return marker;
        }

        public Polyline AddPolyline(PolylineOptions options)
        {
            var line = new Polyline(this, options);
            Polylines.Add(line);
            return line;
        }

        /// <summary>
        /// MoveCamera and AnimateCamera both apply the update at once in this stub; the real map
        /// animates the camera, so its position differs until the animation ends.
        /// </summary>
        public void MoveCamera(CameraUpdate update) => update.Apply(this);
        public void AnimateCamera(CameraUpdate update) => update.Apply(this);

        // Raised by the phone's commands.
        internal void Tap(LatLng point) => MapClick?.Invoke(this, new MapClickEventArgs(point));
        internal void LongTap(LatLng point) => MapLongClick?.Invoke(this, new MapLongClickEventArgs(point));
        internal void ClickMarker(Marker m) => MarkerClick?.Invoke(this, new MarkerClickEventArgs(m));
        internal void ClickInfoWindow(Marker m) => InfoWindowClick?.Invoke(this, new InfoWindowClickEventArgs(m));
        /// <summary>
        /// The real map raises MarkerDrag many times as the finger moves; this stub sets the final
        /// position first and raises it once, between start and end.
        /// </summary>
        internal void Drag(Marker m, LatLng to)
        {
            MarkerDragStart?.Invoke(this, new MarkerDragStartEventArgs(m));
            m.Position = to;
            MarkerDrag?.Invoke(this, new MarkerDragEventArgs(m));
            MarkerDragEnd?.Invoke(this, new MarkerDragEndEventArgs(m));
        }

        public class MapClickEventArgs : EventArgs { public LatLng Point { get; } internal MapClickEventArgs(LatLng p) { Point = p; } }
        public class MapLongClickEventArgs : EventArgs { public LatLng Point { get; } internal MapLongClickEventArgs(LatLng p) { Point = p; } }
        public class MarkerClickEventArgs : EventArgs { public Marker Marker { get; } internal MarkerClickEventArgs(Marker m) { Marker = m; } }
        public class InfoWindowClickEventArgs : EventArgs { public Marker Marker { get; } internal InfoWindowClickEventArgs(Marker m) { Marker = m; } }
        public class MarkerDragStartEventArgs : EventArgs { public Marker Marker { get; } internal MarkerDragStartEventArgs(Marker m) { Marker = m; } }
        public class MarkerDragEventArgs : EventArgs { public Marker Marker { get; } internal MarkerDragEventArgs(Marker m) { Marker = m; } }
        public class MarkerDragEndEventArgs : EventArgs { public Marker Marker { get; } internal MarkerDragEndEventArgs(Marker m) { Marker = m; } }
    }

    public class CameraUpdate
    {
        internal readonly Action<GoogleMap> Apply;
        internal CameraUpdate(Action<GoogleMap> apply) { Apply = apply; }
    }

    // Camera arithmetic on a Web Mercator world of 256 * 2^zoom pixels, seen on a notional
    // 1080x1920 pixel screen.
    public static class CameraUpdateFactory
    {
        const double ScreenWidth = 1080, ScreenHeight = 1920;

        static double X(double lng) => (lng + 180) / 360;
        static double Y(double lat) => (1 - Math.Log(Math.Tan(Math.PI / 4 + lat * Math.PI / 360)) / Math.PI) / 2;
        static double Lng(double x) => x * 360 - 180;
        static double Lat(double y) => Math.Atan(Math.Sinh(Math.PI * (1 - 2 * y))) * 180 / Math.PI;

        public static CameraUpdate NewLatLng(LatLng latLng) => new CameraUpdate(m => m.Target = latLng);
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate(m => { m.Target = latLng; m.Zoom = zoom; });

        /// <summary>
        /// The real factory fits the bounds to the map view's measured size; this stub always fits
        /// a fixed 1080x1920 screen and centres on plain averages of the corner coordinates, so
        /// zoom and target can differ.
        /// </summary>
        public static CameraUpdate NewLatLngBounds(LatLngBounds bounds, int padding) => new CameraUpdate(m =>
        {
            LatLng sw = bounds.Southwest, ne = bounds.Northeast;
            m.Target = new LatLng((sw.Latitude + ne.Latitude) / 2, (sw.Longitude + ne.Longitude) / 2);
            double zx = Math.Log((ScreenWidth - 2 * padding) / (256 * (X(ne.Longitude) - X(sw.Longitude))), 2);
            double zy = Math.Log((ScreenHeight - 2 * padding) / (256 * (Y(sw.Latitude) - Y(ne.Latitude))), 2);
            m.Zoom = (float)Math.Max(2, Math.Min(21, Math.Min(zx, zy)));
        });

        public static CameraUpdate ScrollBy(float xPixel, float yPixel) => new CameraUpdate(m =>
        {
            double world = 256 * Math.Pow(2, m.Zoom);
            m.Target = new LatLng(Lat(Y(m.Target.Latitude) + yPixel / world), Lng(X(m.Target.Longitude) + xPixel / world));
        });
    }
}

namespace Android.Gms.Maps.Model
{
    using Android.Gms.Maps;

    public class LatLng : Java.Lang.Object
    {
        public double Latitude { get; }
        public double Longitude { get; }
        /// <summary>
        /// Values are kept as given; the real LatLng clamps latitude to -90..90 and wraps longitude
        /// into -180..180.
        /// </summary>
        public LatLng(double latitude, double longitude) { Latitude = latitude; Longitude = longitude; }
    }

    public class LatLngBounds
    {
        internal LatLng Southwest, Northeast;

        public class Builder
        {
            readonly List<LatLng> points = new List<LatLng>();
            public Builder Include(LatLng point) { points.Add(point); return this; }
            /// <summary>
            /// Plain minima and maxima: the real builder picks the shorter span across the 180th
            /// meridian, and with no points it throws IllegalStateException where Min here throws
            /// InvalidOperationException.
            /// </summary>
            public LatLngBounds Build() => new LatLngBounds
            {
                Southwest = new LatLng(points.Min(p => p.Latitude), points.Min(p => p.Longitude)),
                Northeast = new LatLng(points.Max(p => p.Latitude), points.Max(p => p.Longitude))
            };
        }
    }

    public class BitmapDescriptor
    {
        internal float Hue;
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor DefaultMarker(float hue) => new BitmapDescriptor { Hue = hue };
    }

    public class MarkerOptions
    {
        internal LatLng Position;
        internal string Title;
        internal bool IsDraggable;
        internal BitmapDescriptor Icon;
        public MarkerOptions SetPosition(LatLng position) { Position = position; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions Draggable(bool draggable) { IsDraggable = draggable; return this; }
        public MarkerOptions SetIcon(BitmapDescriptor icon) { Icon = icon; return this; }
    }

    public class Marker : Java.Lang.Object
    {
        readonly GoogleMap map;
        internal readonly float Hue;   // the default red marker is hue 0
        internal bool Removed;

        public string Id { get; }
        public string Title { get; set; }
        public LatLng Position { get; set; }
        public bool Draggable { get; set; }

        internal Marker(GoogleMap map, string id, MarkerOptions o)
        {
            this.map = map;
            Id = id;
            Title = o.Title;
            Position = o.Position;
            Draggable = o.IsDraggable;
            Hue = o.Icon?.Hue ?? 0;
        }

        public void ShowInfoWindow() => map.InfoWindow = this;

        public void Remove()
        {
            Removed = true;
            if (map.InfoWindow == this) map.InfoWindow = null;
        }
    }

    public class PolylineOptions
    {
        internal readonly List<LatLng> Points = new List<LatLng>();
        internal int Color = unchecked((int)0xff000000);
        public PolylineOptions InvokeColor(int color) { Color = color; return this; }
        /// <summary>
        /// The width is dropped; the real options keep it for drawing.
        /// </summary>
        public PolylineOptions InvokeWidth(float width) => this;
        public PolylineOptions Add(LatLng point) { Points.Add(point); return this; }
    }

    public class Polyline : Java.Lang.Object
    {
        readonly GoogleMap map;
        internal readonly List<LatLng> Points;
        internal readonly int Color;

        internal Polyline(GoogleMap map, PolylineOptions o) { this.map = map; Points = o.Points.ToList(); Color = o.Color; }

        public void Remove() => map.Polylines.Remove(this);
    }
}

// Stand-in for the Android platform: location, connectivity, media, assets, and the Java and
// library namespaces the app names (Android.Locations, Android.Net, Android.Media,
// Android.Content.Res, Java.*, Org.Json, DataNuage(.Aws), Xamarin.Controls). Location fixes and
// the network switch come from the phone's commands.
using System;
using System.Collections.Generic;
using System.IO;
using Standin;

namespace Android.Locations
{
    public enum Accuracy { Fine = 1, Coarse = 2 }
    public enum Availability { OutOfService, TemporarilyUnavailable, Available }

    public class Criteria
    {
        public Accuracy Accuracy { get; set; }
    }

    public class Location
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        /// <summary>
        /// The provider name is ignored here; the real Location keeps it and returns it from
        /// Provider.
        /// </summary>
        public Location(string provider) { }
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
        void OnProviderDisabled(string provider);
        void OnProviderEnabled(string provider);
        void OnStatusChanged(string provider, Availability status, Android.OS.Bundle extras);
    }

    // Providers "gps" (fine, off when the phone starts with --gps off) and "network" (coarse).
    public class LocationManager
    {
        public const string GpsProvider = "gps";
        internal readonly List<ILocationListener> Listeners = new List<ILocationListener>();
        internal LocationManager() { }

        public IList<string> GetProviders(Criteria criteria, bool enabledOnly)
        {
            var providers = new List<string>();
            if (Device.GpsOn || !enabledOnly) providers.Add(GpsProvider);
            if (criteria.Accuracy != Accuracy.Fine) providers.Add("network");
            return providers;
        }

        public bool IsProviderEnabled(string provider) => provider != GpsProvider || Device.GpsOn;

        /// <summary>
        /// Provider, minTime and minDistance are ignored: each registered listener gets every fix
        /// the phone's gps command sends, at once.
        /// </summary>
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            if (!Listeners.Contains(listener)) Listeners.Add(listener);
        }

        public void RemoveUpdates(ILocationListener listener) => Listeners.Remove(listener);
    }
}

namespace Android.Net
{
    public class ConnectivityManager
    {
        public NetworkInfo ActiveNetworkInfo => Device.NetworkOn ? new NetworkInfo() : null;
    }

    public class NetworkInfo
    {
        public bool IsConnected => Device.NetworkOn;
    }
}

namespace Android.Media
{
    // Prepares at once, "plays" by printing the asset's name, and completes on the UI thread.
    public class MediaPlayer : Java.Lang.Object
    {
        string asset;
        public event EventHandler Prepared, Completion;
        public void SetDataSource(Java.IO.FileDescriptor fd, long offset, long length) => asset = fd.Name;
        public void Prepare() => Prepared?.Invoke(this, EventArgs.Empty);
        public void Release() { }

        public void Start()
        {
            // Completion is posted right after printing, with no playing time, unlike the real
            // player.
            Device.Print("plays " + asset);
            Device.Post(() => Completion?.Invoke(this, EventArgs.Empty));
        }
    }
}

namespace Android.Content.Res
{
    public class AssetManager
    {
        public Stream Open(string fileName) => File.OpenRead(Device.FilePath("Assets", fileName));

        public AssetFileDescriptor OpenFd(string fileName) => new AssetFileDescriptor
        {
            FileDescriptor = new Java.IO.FileDescriptor { Name = fileName },
            Length = new FileInfo(Device.FilePath("Assets", fileName)).Length   // throws if missing
        };
    }

    public class AssetFileDescriptor
    {
        public Java.IO.FileDescriptor FileDescriptor { get; internal set; }
        public long StartOffset => 0;
        public long Length { get; internal set; }
        public void Close() { }
    }
}

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose() { }
    }

    public class ClassCastException : Exception
    {
        public ClassCastException() { }
        public ClassCastException(string message) : base(message) { }
    }
}

namespace Java.IO
{
    public class FileDescriptor
    {
        internal string Name;
    }
}

namespace DataNuage.Aws
{
    public class Resource
    {
        public class String
        {
            public static int ApplicationName, Hello;
        }
    }
}

namespace Xamarin.Controls
{
    public class Resource
    {
        public class String
        {
            public static int library_name;
        }
    }
}

// Namespaces the app only names in `using` lines.
namespace Android.Util { internal class Placeholder { } }
namespace Android.Webkit { internal class Placeholder { } }
namespace Android.Animation { internal class Placeholder { } }
namespace Org.Json { internal class Placeholder { } }
namespace DataNuage { internal class Placeholder { } }

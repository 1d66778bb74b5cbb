using System;
using System.Collections.Generic;
using System.Linq;
using Android.Gms.Maps;
using Android.Gms.Maps.Model;

namespace MapRace.Tests
{
    /// <summary>
    /// Puts races into cloud storage (Azurite on 127.0.0.1:10000) the way their creator does:
    /// DBRaceFile.CreateNewRace from markers, then the upload.
    /// </summary>
    public static class Cloud
    {
        static readonly object Lock = new object();
        static readonly GoogleMap Map = new GoogleMap();

        static Cloud()
        {
            Environment.SetEnvironmentVariable("MAPRACE_STORAGE_CONNECTION_STRING", "UseDevelopmentStorage=true");
        }

        public static MyMarker Marker(double lat, double lng, eMarkerType type, string title = "")
        {
            var marker = Map.AddMarker(new MarkerOptions().SetPosition(new LatLng(lat, lng)));
            return new MyMarker { M = marker, Type = type, Title = title };
        }

        public static Supervisor Race(string tag, double minutes = 60)
        {
            return new Supervisor
            {
                RaceName = tag + " " + Guid.NewGuid().ToString("N").Substring(0, 8),
                PlayerPW = "pw1",
                TimeLimit = (float)minutes,
                TimeUnits = "min",
                RandomSeq = false,
            };
        }

        /// <summary>
        /// Creates the race file and uploads it; when started is given it is stamped as the race's
        /// start, as the race starter's Start Race does.
        /// </summary>
        public static void Upload(Supervisor creator, IEnumerable<MyMarker> markers, DateTime? started = null)
        {
            // DBRaceFile keeps its file in this process's home folder, so one race at a time
            lock (Lock)
            {
                Type type = typeof(Supervisor).Assembly.GetType("MapRace.DBRaceFile");
                object db = Activator.CreateInstance(type, true);
                type.GetMethod("CreateNewRace").Invoke(db, new object[] { creator, markers.ToList(), new float[] { 17, 13 } });
                if (started != null)
                {
                    var race = (DBRace)type.GetMethod("GetRace").Invoke(db, null);
                    race.StartTime = started.Value;
                    type.GetMethod("UpdateRace").Invoke(db, new object[] { race });
                }
                string path = (string)type.GetMethod("PathToDatabase").Invoke(db, null);
                Azure.UploadFile(Global.GetRaceName(creator.RaceName, creator.PlayerPW), path).Wait();
                type.GetMethod("DeleteDataBase").Invoke(db, null);
            }
        }
    }
}

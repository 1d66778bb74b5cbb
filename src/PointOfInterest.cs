/*
 * Plain record of a named place whose address, latitude and longitude are kept as strings, plus a
 * marker count; the constructor sets all five.
 */
using Android.Gms.Maps.Model;

namespace MapRace
{
    public class PointOfInterest
    {
        public int NumOfMarkers;

        public string Name = "";
        public string Address = "";
        public string Lat = "";
        public string Lng = "";

        public PointOfInterest(string name, string address, string lat, string lng, int numofmarkers)
        {
            Name = name;
            Address = address;
            Lat = lat;
            Lng = lng;
            NumOfMarkers = numofmarkers;
        }
    }
}

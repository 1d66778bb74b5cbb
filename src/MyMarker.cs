/*
 * Pairs a map Marker with its position, title, current type and saved type, both NONE until set.
 */
using Android.Gms.Maps.Model;
using System;

namespace MapRace
{
    public class MyMarker
    {
        public Marker M;
        public eMarkerType Type = eMarkerType.NONE;
        public eMarkerType SavedType = eMarkerType.NONE;
        public LatLng Pos;
        public string Title = "";
    }
}

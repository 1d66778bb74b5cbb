/*
 * Holds one stored location: an id, a name, an address, latitude and longitude kept as strings,
 * and a two-element float array for zoom level.
 */
namespace MapRace
{
    public class DBLocation
    {
        //private variables
        private long id;
        private string name;
        private string address;
        private string lat;
        private string lng;

        public long Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Address
        {
            get { return address; }
            set { address = value; }
        }
        public string Lat
        {
            get { return lat; }
            set { lat = value; }
        }
        public string Lng
        {
            get { return lng; }
            set { lng = value; }
        }

        /// <summary>
        /// Each instance starts with its own zero-filled two-element array. The setter replaces the
        /// reference, so the array passed in is shared with the caller, not copied.
        /// </summary>
        public float[] ZoomLevel
        {
            get { return zoomlevel; }
            set { zoomlevel = value; }
        }
        private float[] zoomlevel = new float[2];
    }
}

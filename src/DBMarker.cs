/*
 * Plain data holder for a stored marker, tied to a location through LocID. It carries a marker
 * number, a color as an int, a comment and string coordinates.
 */
namespace MapRace
{
    /// <summary>
    /// Stored marker record.
    /// </summary>
    public class DBMarker
    {
        //private variables
        private long id;
        private long locid;
        private int markerid;
        private int color;
        private string comment;
        private string lat;
        private string lng;

        public long Id
        {
            get { return id; }
            set { id = value; }
        }
        public int MarkerID
        {
            get { return markerid; }
            set { markerid = value; }
        }
        public long LocID
        {
            get { return locid; }
            set { locid = value; }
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
        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }
        public int Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// Sets only the coordinates to empty strings. Id, LocID, MarkerID, Color and Comment keep
        /// their values, so the record still identifies the same marker, just without a position.
        /// </summary>
        public void Clear()
        {
            lat = "";
            lng = "";
        }
    }
}

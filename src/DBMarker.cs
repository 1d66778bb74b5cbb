namespace MapRace
{
    /// <summary>
    /// Stored marker record. MarkerID is backed by pinid and LocID by raceid, so the property names
    /// differ from the field names.
    /// </summary>
    public class DBMarker
    {
        //private variables
        private long id;
        private long raceid;
        private int pinid;
        private int color;
        private string commment;
        private string lat;
        private string lng;

        public long Id
        {
            get { return id; }
            set { id = value; }
        }
        public int MarkerID
        {
            get { return pinid; }
            set { pinid = value; }
        }
        public long LocID
        {
            get { return raceid; }
            set { raceid = value; }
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
            get { return commment; }
            set { commment = value; }
        }
        public int Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// Clears only the coordinates; the id, comment and color stay as they are.
        /// </summary>
        public void Clear()
        {
            lat = "";
            lng = "";
        }
    }
}

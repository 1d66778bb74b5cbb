using System;

namespace MapRace
{
    /// <summary>
    /// Records that a team found a marker and when. LocID is backed by raceid and TeamNo by teamid,
    /// so the property names differ from the field names.
    /// </summary>
    public class DBMarkersFound
    {
        //private variables
        private long id;
        private long raceid;
        private long markerid;
        private long teamid;
        private DateTime time;

        public long Id
        {
            get { return id; }
            set { id = value; }
        }
        public long LocID
        {
            get { return raceid; }
            set { raceid = value; }
        }
        public long MarkerID
        {
            get { return markerid; }
            set { markerid = value; }
        }
        public long TeamNo
        {
            get { return teamid; }
            set { teamid = value; }
        }
        public DateTime TimeFound
        {
            get { return time; }
            set { time = value; }
        }

    }
}

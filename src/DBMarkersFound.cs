/*
 * Plain data record linking a location, a marker and a team number to the time that marker was
 * found; every id here is a long.
 */
using System;

namespace MapRace
{
    /// <summary>
    /// Records that a team found a marker and when.
    /// </summary>
    public class DBMarkersFound
    {
        //private variables
        private long id;
        private long locid;
        private long markerid;
        private long teamno;
        private DateTime time;

        public long Id
        {
            get { return id; }
            set { id = value; }
        }
        public long LocID
        {
            get { return locid; }
            set { locid = value; }
        }
        public long MarkerID
        {
            get { return markerid; }
            set { markerid = value; }
        }
        public long TeamNo
        {
            get { return teamno; }
            set { teamno = value; }
        }
        /// <summary>
        /// Until it is set, this holds default(DateTime), which is DateTime.MinValue, so an unset
        /// time can be detected by comparing with that value.
        /// </summary>
        public DateTime TimeFound
        {
            get { return time; }
            set { time = value; }
        }

    }
}

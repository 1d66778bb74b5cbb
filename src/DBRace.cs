/*
 * Holds a race's settings: a name, two passwords, team and marker counts, a time limit with its
 * unit string, start, end and creation times, and a few flags. UnitsToInt and GetTimeLimit read
 * the same unit string; one turns it into an index and the other turns TimeLimit into a TimeSpan.
 * The spellings each accepts must therefore stay the same in both.
 */
using System;

namespace MapRace
{
    public class DBRace
    {
        //private variables
        private long id;
        private string name;
        private string playerpw;
        private string supervisorpw;
        private string units;
        private int distunits;
        private int numofteams;
        private int numofmarkers;
        private double timelimit;
        private DateTime starttime;
        private DateTime endtime;
        private DateTime datecreated;
        private bool cansave;
        private int currentmarker;
 
        public long Id
        {
            get { return id; }
            set { id = value; }
        }
        public int CurrentMarker
        {
            get { return currentmarker; }
            set { currentmarker = value; }
        }
        /// <summary>
        /// Starts at 10 from its field initializer rather than at zero.
        /// </summary>
        public int Resolution
        {
            get { return resolution;}
            set { resolution = value;}
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string PlayerPW
        {
            get { return playerpw; }
            set { playerpw = value; }
        }
        public string SupervisorPW
        {
            get { return supervisorpw; }
            set { supervisorpw = value; }
        }
        public string Units
        {
            get { return units; }
            set { units = value; }
        }

        /// <summary>
        /// An int kept apart from the Units string; nothing here ties the two together.
        /// </summary>
        public int DistanceUnits
        {
            get { return distunits; }
            set { distunits = value; }
        }
        public int NumOfTeams
        {
            get { return numofteams; }
            set { numofteams = value; }
        }
        public int NumOfMarkers
        {
            get { return numofmarkers; }
            set { numofmarkers = value; }
        }
        /// <summary>
        /// A count in whatever unit Units names, and it may be fractional, such as 1.5 with "hrs".
        /// </summary>
        public double TimeLimit
        {
            get { return timelimit; }
            set { timelimit = value; }
        }
        public DateTime DateCreated
        {
            get { return datecreated; }
            set { datecreated = value; }
        }
        public DateTime StartTime
        {
            get { return starttime; }
            set { starttime = value; }
        }
        public DateTime EndTime
        {
            get { return endtime; }
            set { endtime = value; }
        }

        /// <summary>
        /// Maps "min", "hrs", "days" and "weeks" to 0 through 3. Any other value, including null or
        /// a different casing such as "Min", gives -1.
        /// </summary>
        public int UnitsToInt()
        {
            int ret = -1;
            switch (units)
            {
                case "min":
                    ret = 0;
                    break;
                case "hrs":
                    ret = 1;
                    break;
                case "days":
                    ret = 2;
                    break;
                case "weeks":
                    ret = 3;
                    break; 
            }
            return ret;
        }
        /// <summary>
        /// For example, TimeLimit 1.5 with "hrs" gives 1:30:00, and 2 with "weeks" gives 14 days.
        /// An unknown unit leaves TimeSpan.Zero. A value too large for a TimeSpan makes the From
        /// methods throw.
        /// </summary>
        public TimeSpan GetTimeLimit()
        {
            TimeSpan ret = new TimeSpan();
            switch (Units)
            {
                case "min":
                    ret = TimeSpan.FromMinutes(TimeLimit);
                    break;
                case "hrs":
                    ret = TimeSpan.FromHours(TimeLimit);
                    break;
                case "days":
                    ret = TimeSpan.FromDays(TimeLimit);
                    break;
                case "weeks":
                    ret = TimeSpan.FromDays(7.0 * TimeLimit);
                    break;
            }
            return ret;
        }

        public float[] ZoomLevel
        {
            get { return zoomlevel; }
            set { zoomlevel = value; }
        }
        private float[] zoomlevel = new float[2];
        private int resolution = 10;

        public bool CanSave
        {
            get { return cansave; }
            set { cansave = value; }
        }

        /// <summary>
        /// Defaults to true, unlike CanSave, which starts false.
        /// </summary>
        private bool rndseq = true;
        public bool RndSeq
        {
            get { return rndseq; }
            set { rndseq = value; }
        }
    }
}

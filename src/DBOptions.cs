/*
 * Plain data holder for stored settings: map type, play mode, units and hole as ints, plus a
 * two-element zoom array.
 */
namespace MapRace
{
	public class DBOptions
	{
        private long id;
        private int maptype;
        private int playmode;
        private int units;
        private int hole;

        public long Id
        {
            get { return id; }
            set { id = value; }
        }
        public int MapType
        {
            get { return maptype; }
            set { maptype = value; }
        }
        public int PlayMode
        {
            get { return playmode; }
            set { playmode = value; }
        }
        public int Units
        {
            get { return units; }
            set { units = value; }
        }
        public int Hole
        {
            get { return hole; }
            set { hole = value; }
        }

        /// <summary>
        /// Each instance gets a fresh zero-filled two-element array. Assigning replaces it with the
        /// caller's array instead of copying the values.
        /// </summary>
        public float[] ZoomLevel
        {
            get { return zoomlevel; }
            set { zoomlevel = value; }
        }
        private float[] zoomlevel = new float[2];

        /// <summary>
        /// All numeric settings, Id included, start at zero until they are assigned.
        /// </summary>
        public DBOptions()
		{

        }

	}
}

/*
 * Plain data holder for a player entry in a race, with RaceId and TeamNo as longs, an int PlayerNo
 * and a name.
 */
namespace MapRace
{
    public class DBPlayers
    {
        //private variables
        private long id;
        private long raceid;
        private long teamno;
        private int playerno;
        private string name;

        /// <summary>
        /// Id, RaceId, TeamNo and PlayerNo default to zero and Name to null until they are
        /// assigned.
        /// </summary>
        public long Id
        {
            get { return id; }
            set { id = value; }
        }
        public long RaceId
        {
            get { return raceid; }
            set { raceid = value; }
        }
        public long TeamNo
        {
            get { return teamno; }
            set { teamno = value; }
        }
        public int PlayerNo
        {
            get { return playerno; }
            set { playerno = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

    }
}

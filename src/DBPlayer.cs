/*
 * Plain data holder for one player record: a name, player and team numbers, and a reporter flag,
 * with a long Id.
 */
namespace MapRace
{
    public class DBPlayer
    {
        private long id;
        private string myname;
        private int myplayerno;
        private int myteamno;
        private bool isreporter;

        public long Id
        {
            get { return id; }
            set { id = value; }
        }
        public string MyName
        {
            get { return myname; }
            set { myname = value; }
        }
        public int MyPlayerNo
        {
            get { return myplayerno; }
            set { myplayerno = value; }
        }
        public int MyTeamNo
        {
            get { return myteamno; }
            set { myteamno = value; }
        }

        /// <summary>
        /// Defaults to false, so a new player is not a reporter until this is set.
        /// </summary>
        public bool IsReporter
        {
            get { return isreporter; }
            set { isreporter = value; }
        }

    }
}

/*
 * Plain data holder for a supervisor entry: a long Id, a password string and a creator flag.
 */
namespace MapRace
{
    public class DBSupervisor
    {
        private long id;
        private string password;
        private bool iscreator;

        public long Id
        {
            get { return id; }
            set { id = value; }
        }
        
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        /// <summary>
        /// Defaults to false until it is set.
        /// </summary>
        public bool IsCreator
        {
            get { return iscreator; }
            set { iscreator = value; }
        }
    }
}

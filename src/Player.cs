/*
 * Plain record of one player's race login, name, reporter flag, and team and player numbers.
 */
namespace MapRace
{
    public class Player
    {
        public string RaceName = "";
        public string Password = "";
        public string MyName = "";
        public string MyLastName = "";
        public bool IsReporter = false;
        public int MyPlayerNo = 0;
        public int MyTeamNo = 0;
    }
}

/*
 * Holds one team of a race as plain get/set properties over private fields. The text fields start
 * empty, EndTime starts at DateTime.MinValue and Players starts as an empty list, so a new
 * instance returns no null until a setter is given one.
 */
using System;
using System.Collections.Generic;

namespace MapRace
{
    /// <summary>
    /// One team of a race, as the Teams and MyTeam tables store it, with its players.
    /// </summary>
    public class DBTeam
    {
        //private variables
        private long id;
        private long raceid;
        private int teamno;
        private int found;
        private int reporterno;
        /// <summary>
        /// Coordinates are kept as text, so any numeric use needs parsing, as dlgFromList does with
        /// double.Parse for course coordinates.
        /// </summary>
        private string lat = "";
        private string lng = "";
        private string name = "";
        private DateTime endtime = DateTime.MinValue;
        /// <summary>
        /// The setter replaces the list object itself; code still holding the old list edits a list
        /// this team no longer returns.
        /// </summary>
        private List<DBPlayers> players = new List<DBPlayers>();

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
        public int TeamNo
        {
            get { return teamno; }
            set { teamno = value; }
        }
        public int Found
        {
            get { return found; }
            set { found = value; }
        }
        public int ReporterNo
        {
            get { return reporterno; }
            set { reporterno = value; }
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
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public DateTime EndTime
        {
            get { return endtime; }
            set { endtime = value; }
        }
        public List<DBPlayers> Players
        {
            get { return players; }
            set { players = value; }
        }
    }
}

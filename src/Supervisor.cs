/*
 * Settings for a race being created or supervised. Defaults are 10 teams, a time limit of 60 in
 * "min" units, resolution 10 and RandomSeq on.
 */
using System;

namespace MapRace
{
    public class Supervisor
    {
        public bool IsCreator = false;
        public bool RaceIsCreated = false;
        public string RaceName = "";
        public string PlayerPW = "";
        public string SupervisorPW = "";
        public int NumOfTeams = 10;
        public float TimeLimit = 60;
        public string TimeUnits = "min";
        public bool MakeSequential = false;
        public bool CanSaveRace = true;
        public DateTime DateCreated = DateTime.MinValue;
        public int Resolution = 10;
        public bool RandomSeq = true;
    }
}

/*
 * Holds the app's shared race state and helpers: session flags that ResetInitParams clears,
 * builders for storage object names, and routines that turn downloaded team records and
 * comma-separated marker strings into TeamInfo lists. UpdateTeamsFromDB rebuilds the whole team
 * list, while UpdateMyTeamFromDB, UpdateTeamsFromMyTeam, UpdateMarkersFoundFromDB and SetTeamInfo
 * build or patch single teams. UpdateMarkersFoundFromDB, SetTeamInfo and UpdateMyTeamFromTeams
 * recount NumFound from MarkersFound. Ranking puts NumFound first and elapsed time second.
 * GetRefreshStart, GetRefreshStop and IncRefresh share a private counter that walks team numbers
 * four at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.Gms.Maps.Model;

using System.Threading;

namespace MapRace
{
    public static class Global
    {
        /// <summary>
        /// Index of the current four-team refresh window. IncRefresh advances it, GetRefreshStart
        /// wraps it to zero once refreshcount*4 reaches NUMOFTEAMS, and ResetInitParams zeroes it.
        /// </summary>
        private static int refreshcount = 0;
        /// <summary>
        /// Root prefix that GetBucket joins with the race name.
        /// </summary>
        public static string Bucket = "evdano-georace";
        /// <summary>
        /// Fixed dimensions of DownloadPlayerInfoSuccess; NUMOFTEAMS also bounds the refresh window
        /// in GetRefreshStart.
        /// </summary>
        public const int NUMOFTEAMS = 20;
        public const int NUMOFPLAYERS = 6;

        public static bool IsPlayer = false;
        public static bool IsSupervisor = false;
        public static bool IsInitializing = false;
        public static bool IsBusy = false;
        public static bool InitializationFailed = false;
        public static bool RunOnce = false;
        public static bool BeginRace = false;
        public static bool UploadPlayerInfoSuccess = false;
        public static bool DownloadRaceSuccess = false;
        /// <summary>
        /// One flag per slot, indexed [team, player] within NUMOFTEAMS by NUMOFPLAYERS;
        /// ResetInitParams clears every slot.
        /// </summary>
        public static bool[,] DownloadPlayerInfoSuccess = new bool[NUMOFTEAMS, NUMOFPLAYERS];

        public static CancellationTokenSource Cancellation;
        public static CancellationTokenSource Cancellation2;

        /// <summary>
        /// Lowercases the whole path, Bucket included, so race names or passwords that differ only
        /// in case share one bucket.
        /// </summary>
        public static string GetBucket(string racename, string password)
        {
            return (Bucket + "/" + GetRaceName(racename, password)).ToLower();
        }
        public static string GetRaceStart()
        {
            return "start.dat";
        }
        public static string GetRaceName(string racename, string password)
        {
            // Spaces and '#' both become '-'. For example, race "Park Run #2" with password "X1"
            // gives "park-run--2-x1".
            return (racename.Replace(" ", "-").Replace("#", "-") + "-" + password).ToLower();
        }
        /// <summary>
        /// Object names inside a race bucket: "&lt;team&gt;.pos" for a team location,
        /// "&lt;team&gt;.mrk" for team markers, and "&lt;team&gt;.&lt;player&gt;" for a player.
        /// </summary>
        public static string GetRaceTeamLocationObjectName(int teamno)
        {
            return teamno.ToString() + ".pos";
        }
        public static string GetRaceTeamMarkerObjectName(string teamno)
        {
            return teamno + ".mrk";
        }
        /// <summary>
        /// A Player with MyTeamNo 3 and MyPlayerNo 2 maps to "3.2", the same name the integer
        /// overload builds.
        /// </summary>
        public static string GetRacePlayerPath(Player player)
        {
            return (player.MyTeamNo.ToString() + "." + player.MyPlayerNo.ToString()).ToLower();
        }
        public static string GetRacePlayerPath(int teamno, int playerno)
        {
            return (teamno.ToString() + "." + playerno.ToString()).ToLower();
        }

        /// <summary>
        /// Rebuilds Teams in record order and returns a separate copy of the team numbered
        /// myteamno, or null when none matches. If two records share that number, the later one
        /// replaces the returned copy. MarkersFound is not filled here, so it starts empty for
        /// every rebuilt team.
        /// </summary>
        public static TeamInfo UpdateTeamsFromDB(List<DBTeam> dbT, List<TeamInfo> Teams, int myteamno, DateTime starttime)
        {
            TeamInfo myteam = null;
            // Clears the caller's own list, so every holder of this list reference sees the
            // rebuilt contents.
            Teams.Clear();

            for (int i = 0; i < dbT.Count; i++)
            {
                TeamInfo T = new TeamInfo();
                T.NumFound = dbT[i].Found;
                T.ReporterNo = dbT[i].ReporterNo;
                T.TeamNo = dbT[i].TeamNo;
                T.Lat = dbT[i].Lat;
                T.Lng = dbT[i].Lng;
                T.Finished = dbT[i].EndTime;
                // An EndTime of DateTime.MinValue marks an unfinished team, whose HowLong is zero.
                // A team ending 45 minutes after starttime gets a HowLong of 45 minutes.
                if (dbT[i].EndTime != DateTime.MinValue)
                    T.HowLong = dbT[i].EndTime - starttime;
                else T.HowLong = TimeSpan.FromSeconds(0);
                // Players and PlayerNo are filled in step, so index j in one matches index j in
                // the other, which FindTeamReporter relies on.
                for (int j = 0; j < dbT[i].Players.Count; j++)
                {
                    T.Players.Add(dbT[i].Players[j].Name);
                    T.PlayerNo.Add(dbT[i].Players[j].PlayerNo);
                }
                // Runs after the players are added, because the reporter name is looked up among
                // them.
                T.Reporter = FindTeamReporter(T);

                Teams.Add(T);

                if (myteamno == T.TeamNo)
                {
                    // A fresh object with its own lists, so later edits to the returned team do
                    // not change its entry in Teams.
                    myteam = new TeamInfo();
                    myteam.NumFound = T.NumFound;
                    myteam.ReporterNo = T.ReporterNo;
                    myteam.TeamNo = T.TeamNo;
                    myteam.Lat = T.Lat;
                    myteam.Lng = T.Lng;
                    myteam.HowLong = T.HowLong;
                    myteam.Finished = T.Finished;
                    for (int j = 0; j < T.Players.Count; j++)
                    {
                        myteam.Players.Add(T.Players[j]);
                        myteam.PlayerNo.Add(T.PlayerNo[j]);
                    }
                    myteam.Reporter = FindTeamReporter(T);
                }
            }

            return myteam;
        }

        /// <summary>
        /// Does the same conversion as one pass of UpdateTeamsFromDB, for a single record and
        /// without touching any list. MarkersFound stays empty.
        /// </summary>
        public static TeamInfo UpdateMyTeamFromDB(DBTeam dbT, DateTime starttime)
        {
            TeamInfo myteam = new TeamInfo();

            myteam.NumFound = dbT.Found;
            myteam.ReporterNo = dbT.ReporterNo;
            myteam.TeamNo = dbT.TeamNo;
            myteam.Lat = dbT.Lat;
            myteam.Lng = dbT.Lng;
            if (dbT.EndTime != DateTime.MinValue)
                myteam.HowLong = dbT.EndTime - starttime;
            else myteam.HowLong = TimeSpan.FromSeconds(0);
            myteam.Finished = dbT.EndTime;
            for (int i = 0; i < dbT.Players.Count; i++)
            {
                myteam.Players.Add(dbT.Players[i].Name);
                myteam.PlayerNo.Add(dbT.Players[i].PlayerNo);
            }
            myteam.Reporter = FindTeamReporter(myteam);

            return myteam;
        }
        /// <summary>
        /// Overwrites every entry whose TeamNo matches T. Lists are cleared and refilled rather
        /// than reassigned, so each entry keeps its own list objects and never shares them with T.
        /// NumFound is copied, not recounted.
        /// </summary>
        public static void UpdateTeamsFromMyTeam(List<TeamInfo> teams, TeamInfo T)
        {
            for (int i = 0; i < teams.Count; i++) 
            {
                if (teams[i].TeamNo == T.TeamNo)
                {
                    teams[i].NumFound = T.NumFound;
                    teams[i].ReporterNo = T.ReporterNo;
                    teams[i].TeamNo = T.TeamNo;
                    teams[i].Lat = T.Lat;
                    teams[i].Lng = T.Lng;
                    teams[i].Finished = T.Finished;
                    teams[i].HowLong = T.HowLong;
                    teams[i].Players.Clear();
                    teams[i].PlayerNo.Clear();
                    teams[i].MarkersFound.Clear();
                    for (int j = 0; j < T.Players.Count; j++)
                    {
                        teams[i].Players.Add(T.Players[j]);
                        teams[i].PlayerNo.Add(T.PlayerNo[j]);
                    }
                    for (int j = 0; j < T.MarkersFound.Count; j++)
                    {
                        teams[i].MarkersFound.Add(T.MarkersFound[j]);
                    }
                    teams[i].Reporter = FindTeamReporter(teams[i]);
                }
            }
        }
        /// <summary>
        /// Replaces the marker list of the first team numbered teamno and recounts NumFound. When
        /// no team matches, nothing changes.
        /// </summary>
        public static void UpdateMarkersFoundFromDB(List<int> dbMF, List<TeamInfo> Teams, int teamno)
        {
            for (int i = 0; i < Teams.Count; i++)
            {
                if (Teams[i].TeamNo == teamno)
                {
                    Teams[i].MarkersFound.Clear();
                    for (int j = 0; j < dbMF.Count; j++)
                    {
                        Teams[i].MarkersFound.Add(dbMF[j]);
                    }
                    Teams[i].UpdateMarkersFound();
                    return;
                }
            }
        }
        /// <summary>
        /// Recomputes elapsed time for every team against starttime. Teams whose Finished is still
        /// MinValue get zero.
        /// </summary>
        public static void SetHowLong(List<TeamInfo> Teams, DateTime starttime)
        {
            for (int i = 0; i < Teams.Count; i++)
            {
                if (Teams[i].Finished != DateTime.MinValue)
                    Teams[i].HowLong = Teams[i].Finished - starttime;
                else Teams[i].HowLong = TimeSpan.FromSeconds(0);
            }
        }
        /// <summary>
        /// Linear search that returns the first team with that number, or null.
        /// </summary>
        public static TeamInfo FindTeam(List<TeamInfo> teams, int teamno)
        {
            for (int i = 0; i < teams.Count; i++)
            {
                if (teams[i].TeamNo == teamno) return teams[i];
            }
            return null;
        }

        /// <summary>
        /// Returns the name that sits at the same index as ReporterNo in PlayerNo, or an empty
        /// string when no player has that number.
        /// </summary>
        public static string FindTeamReporter(TeamInfo team)
        {
            for (int i = 0; i < team.Players.Count; i++)
            {
                if (team.PlayerNo[i] == team.ReporterNo) return team.Players[i];
            }
            return "";
        }
        /// <summary>
        /// Reads data as comma-separated marker indices followed by a final time token. New indices
        /// are merged into the team's MarkersFound, and NumFound, HowLong and Finished are set. For
        /// "4,,9,4,T", with T a time string, the empty token is skipped and 4 is added only once.
        /// Returns the parsed time, or MinValue when there are fewer than two tokens or no team
        /// matches. int.Parse and DateTime.Parse throw on malformed tokens.
        /// </summary>
        public static DateTime SetTeamInfo(List<TeamInfo> teams, int teamno, string data, int totalMrks, DateTime starttime)
        {
            DateTime ret = DateTime.MinValue;
            string[] toks = data.Split(new char[] { ',' });
            if (toks.Length >= 2)
            {
                for (int i = 0; i < teams.Count; i++)
                {
                    if (teams[i].TeamNo == teamno)
                    {
                        // The last token is the time, so the marker loop stops one token short of
                        // it.
                        for (int j = 0; j < toks.Length - 1; j++)
                        {
                            if (toks[j].Trim() != "")
                            {
                                int idx = int.Parse(toks[j]);
                                bool foundit = false;
                                for (int k = 0; k < teams[i].MarkersFound.Count; k++)
                                {
                                    if (teams[i].MarkersFound[k] == idx)
                                    {
                                        foundit = true;
                                        break;
                                    }
                                }

                                if (!foundit) teams[i].MarkersFound.Add(idx);
                            }
                        }
                        // Counts only non-negative indices, so NumFound can be lower than
                        // MarkersFound.Count.
                        teams[i].NumFound = teams[i].GetMarkersFoundSum();
                        ret = DateTime.Parse(toks[toks.Length - 1]);
                        teams[i].HowLong = ret - starttime;
                        teams[i].Finished = ret;
                        break;
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Adds to myteam each marker that the matching entry in teams has and myteam lacks.
        /// Nothing is removed, so myteam ends with the union of both lists, and NumFound is then
        /// recounted.
        /// </summary>
        public static void UpdateMyTeamFromTeams(List<TeamInfo> teams, TeamInfo myteam)
        {
            for (int i = 0; i < teams.Count; i++)
            {
                if (teams[i].TeamNo == myteam.TeamNo)
                {
                    for (int j = 0; j < teams[i].MarkersFound.Count; j++)
                    {
                        bool test = false;
                        for (int k = 0; k < myteam.MarkersFound.Count; k++)
                        {
                            if (teams[i].MarkersFound[j] == myteam.MarkersFound[k])
                            {
                                test = true;
                                break;
                            }
                        }

                        if (!test)
                        {
                            myteam.MarkersFound.Add(teams[i].MarkersFound[j]);
                        }
                    }
                    myteam.UpdateMarkersFound();
                }
            }
        }

        /// <summary>
        /// Uses the same token layout as SetTeamInfo: checks markeridx against every token except
        /// the last. Data without a comma yields false.
        /// </summary>
        public static bool IsMarkerFound(int markeridx, string data)
        {
            string[] toks = data.Split(new char[] { ',' });
            if (toks.Length >= 2)
            {
                for (int i = 0; i < toks.Length - 1; i++)
                {
                    if (toks[i].Trim() != "")
                    {
                        if (markeridx == int.Parse(toks[i].Trim())) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the last token parsed as a time, or MaxValue when data has no comma, as with an
        /// empty string.
        /// </summary>
        public static DateTime WhenWasMarkerFound(string data)
        {
            string[] toks = data.Split(new char[] { ',' });
            if (toks.Length >= 2)
            {
                return DateTime.Parse(toks[toks.Length - 1].Trim());
            }
            return DateTime.MaxValue;
        }

        /// <summary>
        /// Takes the highest NumFound, then, among teams tied at that count, the smallest Finished
        /// minus starttime. Only a strictly smaller span replaces the current pick, so on equal
        /// spans the earlier team in the list wins. An empty list returns 1.
        /// </summary>
        public static int GetWinningTeamNo(List<TeamInfo> teams, DateTime starttime)
        {
            // Because maxfound starts at zero, if no team found anything then every team ties at
            // zero and the time comparison decides.
            int maxfound = 0;
            int winteam = 1;
            TimeSpan howlong = TimeSpan.MaxValue;
            // Holds positions in teams, not team numbers.
            List<int> maxteams = new List<int>();

            for (int i = 0; i < teams.Count; i++)
            {
                if (teams[i].NumFound > maxfound)
                {
                    winteam = teams[i].TeamNo;
                    maxfound = teams[i].NumFound;
                }
            }
            for (int i = 0; i < teams.Count; i++)
            {
                if (teams[i].NumFound == maxfound)
                {
                    maxteams.Add(i);
                }
            }
            for (int i = 0; i < maxteams.Count; i++)
            {
                if (teams[maxteams[i]].Finished - starttime < howlong)
                {
                    howlong = teams[maxteams[i]].Finished - starttime;
                    winteam = teams[maxteams[i]].TeamNo;
                }
            }
            return winteam;
        }

        /// <summary>
        /// Returns the highest NumFound, or 0 for an empty list or when no team found anything.
        /// </summary>
        public static int GetWinningTeamMarkersFound(List<TeamInfo> teams)
        {
            int maxfound = 0;
            for (int i = 0; i < teams.Count; i++)
            {
                if (teams[i].NumFound > maxfound)
                {
                    maxfound = teams[i].NumFound;
                }
            }
            return maxfound;
        }

        /// <summary>
        /// Returns a new list ordered by NumFound descending, then by HowLong ascending.
        /// OrderByDescending and ThenBy are stable, so teams with equal keys keep their input
        /// order.
        /// </summary>
        public static List<TeamInfo> SortTeams(List<TeamInfo> teams)
        {
            // The lightweight keys are sorted and then mapped back by TeamNo, so the result holds
            // the same TeamInfo instances as teams, not copies.
            List<TeamSortKey> sorted = new List<TeamSortKey>();

            for (int i = 0; i < teams.Count; i++)
            {
                TeamSortKey T = new TeamSortKey();
                T.TeamNo = teams[i].TeamNo;
                T.NumFound = teams[i].NumFound;
                T.HowLong = teams[i].HowLong;
                sorted.Add(T);
            }

            sorted = sorted.OrderByDescending(o => o.NumFound)
            .ThenBy(o => o.HowLong)
            .ToList();

            List<TeamInfo> sortedteams = new List<TeamInfo>();
            for (int i = 0; i < sorted.Count; i++)
            {
                TeamInfo T = FindTeam(teams, sorted[i].TeamNo);
                sortedteams.Add(T);
            }

            return sortedteams;
        }

        /// <summary>
        /// With NUMOFTEAMS at 20, refreshcount 0 to 4 gives starts 0, 4, 8, 12 and 16. At 5 the
        /// start would be 20, so the counter wraps to 0.
        /// </summary>
        public static int GetRefreshStart()
        {
            int start = refreshcount*4;

            if (start >= NUMOFTEAMS)
            {
                refreshcount = 0;
                start = 0;
            }

            return start;
        }
        /// <summary>
        /// Calls GetRefreshStart again, so the wrap applies here too. With refreshcount 2 this
        /// returns 12.
        /// </summary>
        public static int GetRefreshStop()
        {
            return GetRefreshStart() + 4;
        }

        /// <summary>
        /// Moves to the next window; the wrap happens later, inside GetRefreshStart.
        /// </summary>
        public static void IncRefresh()
        {
            refreshcount++;
        }

        /// <summary>
        /// Gives each copied team fresh lists, so adding to or clearing a copy's lists leaves the
        /// source untouched. The strings and value fields are copied directly.
        /// </summary>
        public static List<TeamInfo> CopyTeamInfo(List<TeamInfo> teams)
        {
            List<TeamInfo> newteams = new List<TeamInfo>();

            foreach (TeamInfo t in teams)
            {
                TeamInfo T = new TeamInfo();
                T.Finished = t.Finished;
                T.HowLong = t.HowLong;
                T.Lat = t.Lat;
                T.Lng = t.Lng;
                T.MarkersFound = new List<int>(t.MarkersFound);
                T.NumFound = t.NumFound;
                T.PlayerNo = new List<int>(t.PlayerNo);
                T.Players = new List<string>(t.Players);
                T.Reporter = t.Reporter;
                T.ReporterNo = t.ReporterNo;
                T.TeamNo = t.TeamNo;
                newteams.Add(T);
            }
            return newteams;
        }
        /// <summary>
        /// Returns the flags, the refresh counter and every DownloadPlayerInfoSuccess slot to their
        /// starting values. Bucket and the two cancellation sources are left as they are.
        /// </summary>
        public static void ResetInitParams()
        {
            refreshcount = 0;
            IsPlayer = false;
            IsSupervisor = false;
            IsInitializing = false;
            InitializationFailed = false;
            IsBusy = false;
            RunOnce = false;
            BeginRace = false;
            UploadPlayerInfoSuccess = false;
            DownloadRaceSuccess = false;
            for (int i = 0; i < NUMOFTEAMS; i++)
            {
                for (int j = 0; j < NUMOFPLAYERS; j++)
                {
                    DownloadPlayerInfoSuccess[i, j] = false;
                }
            }
        }
    }
}

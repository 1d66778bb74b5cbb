/*
 * Keeps a map race's setup and progress in one SQLite file in the user's personal folder, and
 * converts rows of its nine tables to and from small row objects such as DBRace, DBTeam and
 * DBMarker. CreateNewDatabase makes the file and builds every table, and CreateNewRace then fills
 * the Race and Markers tables; the remaining methods read, insert, update or clear single tables.
 * Most public methods open a connection of their own and close it before returning. Methods that
 * take a SqliteConnection, apart from CreateNewDatabase, expect it already open and leave it open,
 * so a loop can push many rows through one connection. Booleans are stored as 1 or 0, coordinates
 * and names as text, times as fixed-format text read back with DateTime.Parse, and teams, players
 * and found markers are linked by TeamNo rather than by row ID.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Mono.Data.Sqlite;
using System.IO;

namespace MapRace
{
    /// <summary>
    /// Keeps no connection between calls: every method builds its connection from GetConnectionStr,
    /// so besides the table-name fields the fixed file path is the only state instances share, and
    /// two instances always work on the same file.
    /// </summary>
    class DBRaceFile
    {
        /// <summary>
        /// Joined to the personal special folder by PathToDatabase; the existence check, deletion,
        /// file creation and every connection string all use that one resulting path.
        /// </summary>
        public const string DBFILENAME = "MLrace.db";

        // table names
        private string dbTableRace = "Race";
        /// <summary>
        /// These names are concatenated straight into every CREATE, SELECT, INSERT, UPDATE and
        /// DELETE string, so changing one renames the table everywhere at once, while a file
        /// already built under the old name no longer matches the queries.
        /// </summary>
        private string dbTableMarkers = "Markers";
        private string dbTableTeams = "Teams";
        private string dbTablePlayers = "Players";
        private string dbTableMarkersFound = "MarkersFound";
        private string dbTableMyTeam = "MyTeam";
        private string dbTableMyMarkersFound = "MyMarkersFound";
        private string dbTablePlayer = "Player";
        private string dbTableSupervisor = "Supervisor";

        /// <summary>
        /// Nothing to set up; the table-name fields get their values from their initializers.
        /// </summary>
        public DBRaceFile()
        {
        }

        /// <summary>
        /// The result depends only on Environment.SpecialFolder.Personal and DBFILENAME, so it is
        /// the same for every call on a given device and user.
        /// </summary>
        public string PathToDatabase()
        {
            return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DBFILENAME);
        }

        /// <summary>
        /// Version=3 selects the SQLite 3 file format; the data source is the full path from
        /// PathToDatabase, and no other connection options are set.
        /// </summary>
        public string GetConnectionStr()
        {
            return string.Format("Data Source={0};Version=3;", this.PathToDatabase());
        }

        // tables creation
        private void MakeTableRace(SqliteConnection connection)
        {
            // Each table builder opens the connection it is given and closes it again, so it
            // expects the connection closed on entry and leaves it closed for the next builder in
            // CreateNewDatabase.
            connection.Open();
            SqliteCommand cmd = connection.CreateCommand();

            #region CREATE race TABLE

            // CREATE TABLE has no IF NOT EXISTS, so ExecuteNonQuery throws when the table is
            // already present and these builders only suit an empty database. CanSave and RndSeq
            // hold 1 or 0, ZoomLevel1 and ZoomLevel2 hold the two entries of DBRace.ZoomLevel, and
            // the datetime columns receive quoted text from InsertRace and UpdateRace.
            cmd.CommandText = "CREATE TABLE " + dbTableRace + " (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name ntext, PlayerPW ntext, SupervisorPW ntext, "
                + "NumOfTeams integer, NumOfMarkers integer, TimeLimit double, Units ntext, ZoomLevel1 double, ZoomLevel2 double, " 
                + "StartTime datetime, EndTime datetime, CanSave integer, RndSeq integer, CurrentMarker integer, Resolution integer, DateCreated datetime, DistanceUnits integer);";
            cmd.ExecuteNonQuery();

            connection.Close();

            #endregion

        }

        private void MakeTableMarkers(SqliteConnection connection)
        {
            connection.Open();
            SqliteCommand cmd = connection.CreateCommand();

            #region CREATE markers TABLE

            // Lat and Lng are text, holding whatever ToString produced for the map position; Color
            // holds the marker's Type cast to int, and CreateNewRace fills LocID and MarkerID with
            // 0.
            cmd.CommandText = "CREATE TABLE " + dbTableMarkers + " (ID INTEGER PRIMARY KEY AUTOINCREMENT, LocID integer, MarkerID integer, Comment ntext, Color integer, Lat ntext, Lng ntext );";
            cmd.ExecuteNonQuery();

            connection.Close();

            #endregion

        }

        private void MakeTableTeams(SqliteConnection connection)
        {
            connection.Open();
            SqliteCommand cmd = connection.CreateCommand();

            #region CREATE teams TABLE

            // One row per team; code finds rows here by TeamNo (GetTeam, UpdateTeamMarkerInfo) and
            // updates them by ID. Found is a count, Lat and Lng are text, and EndTime is written
            // as formatted text.
            cmd.CommandText = "CREATE TABLE " + dbTableTeams + " (ID INTEGER PRIMARY KEY AUTOINCREMENT, RaceId integer, TeamNo integer, Found integer, ReporterNo integer, Lat ntext, Lng ntext, Name ntext, EndTime datetime);";
            cmd.ExecuteNonQuery();

            connection.Close();

            #endregion

        }

        private void MakeTableMyTeam(SqliteConnection connection)
        {
            connection.Open();
            SqliteCommand cmd = connection.CreateCommand();

            #region CREATE myteams TABLE

            // Same columns as Teams, which lets GetMyTeam and GetAllTeams fill a DBTeam in the
            // same way from either table.
            cmd.CommandText = "CREATE TABLE " + dbTableMyTeam + " (ID INTEGER PRIMARY KEY AUTOINCREMENT, RaceId integer, TeamNo integer, Found integer, ReporterNo integer, Lat ntext, Lng ntext, Name ntext, EndTime datetime);";
            cmd.ExecuteNonQuery();

            connection.Close();

            #endregion

        }

        private void MakeTablePlayers(SqliteConnection connection)
        {
            connection.Open();
            SqliteCommand cmd = connection.CreateCommand();

            #region CREATE players TABLE

            // Several rows per team, tied to their team only by TeamNo; GetPlayers reads them back
            // with a WHERE on that column.
            cmd.CommandText = "CREATE TABLE " + dbTablePlayers + " (ID INTEGER PRIMARY KEY AUTOINCREMENT, RaceId integer, TeamNo integer, PlayerNo integer, Name ntext);";
            cmd.ExecuteNonQuery();

            connection.Close();

            #endregion

        }

        private void MakeTableMarkersFound(SqliteConnection connection)
        {
            connection.Open();
            SqliteCommand cmd = connection.CreateCommand();

            #region CREATE markers found TABLE

            // One row per team and marker found; UpdateTeamMarkerInfo empties it and rebuilds it
            // from the lists it is given.
            cmd.CommandText = "CREATE TABLE " + dbTableMarkersFound + " (ID INTEGER PRIMARY KEY AUTOINCREMENT, LocID integer, TeamNo integer, MarkerID integer, TimeFound datetime);";
            cmd.ExecuteNonQuery();

            connection.Close();

            #endregion

        }

        private void MakeTableMyMarkersFound(SqliteConnection connection)
        {
            connection.Open();
            SqliteCommand cmd = connection.CreateCommand();

            #region CREATE my markers found TABLE

            // Same columns as MarkersFound; UpdateMyTeam only appends to it, skipping MarkerIDs
            // already present, and DeleteAllMyMarkersFound empties it.
            cmd.CommandText = "CREATE TABLE " + dbTableMyMarkersFound + " (ID INTEGER PRIMARY KEY AUTOINCREMENT, LocID integer, TeamNo integer, MarkerID integer, TimeFound datetime);";
            cmd.ExecuteNonQuery();


            connection.Close();

            #endregion

        }

        private void MakeTablePlayer(SqliteConnection connection)
        {
            connection.Open();
            SqliteCommand cmd = connection.CreateCommand();

            #region CREATE player TABLE

            // Meant to hold a single row, since GetPlayer reads only the first row; IsReporter
            // stores 1 or 0.
            cmd.CommandText = "CREATE TABLE " + dbTablePlayer + " (ID INTEGER PRIMARY KEY AUTOINCREMENT, Name ntext, PlayerNo integer, TeamNo integer, IsReporter integer);";
            cmd.ExecuteNonQuery();

            connection.Close();

            #endregion

        }

        private void MakeTableSupervisor(SqliteConnection connection)
        {
            connection.Open();
            SqliteCommand cmd = connection.CreateCommand();

            #region CREATE supervisor TABLE

            // GetSupervisor reads only the first row; IsCreator stores 1 or 0 as written by
            // InsertSupervisor.
            cmd.CommandText = "CREATE TABLE " + dbTableSupervisor + " (ID INTEGER PRIMARY KEY AUTOINCREMENT, Password ntext, IsCreator integer);";
            cmd.ExecuteNonQuery();

            connection.Close();

            #endregion

        }

        /// <summary>
        /// Returns true if the file that contains the database exists
        /// </summary>
        public bool DoesDataBaseExist()
        {
            // Checks only that the file is present, not that it holds the tables or a race row.
            return File.Exists( this.PathToDatabase());
        }

        /// <summary>
        /// Removes the whole file, so every table goes at once; when the file is absent nothing
        /// happens.
        /// </summary>
        public void DeleteDataBase()
        {
            if ( DoesDataBaseExist() )
            {
                System.IO.File.Delete( this.PathToDatabase());
            }
        }

        /// <summary>
        /// Treats the file's presence as a race's presence: a file whose Race table is empty still
        /// counts here, while GetRace returns null for it.
        /// </summary>
        public bool DoesRaceExist()
        {
            return DoesDataBaseExist();
        }

        /// <summary>
        /// CreateFile makes the database file at the fixed path; the overload then builds the
        /// tables through a fresh connection, which the builders leave closed.
        /// </summary>
        public void CreateNewDatabase()
        {
            SqliteConnection.CreateFile(this.PathToDatabase());
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            CreateNewDatabase(conn);

        }

        /// <summary>
        /// No table references another through a declared key, so the order of these calls only
        /// decides which table is made first; if one builder throws, the tables made before it stay
        /// in the file and the rest are not created.
        /// </summary>
        public void CreateNewDatabase(SqliteConnection conn)
        {
            MakeTableRace(conn);
            MakeTableMarkers(conn);
            MakeTableTeams(conn);
            MakeTableMyTeam(conn);
            MakeTablePlayers(conn);
            MakeTableMyMarkersFound(conn);
            MakeTableMarkersFound(conn);
            MakeTablePlayer(conn);
            MakeTableSupervisor(conn);

        }

        // Methods
        /// <summary>
        /// Creates and populates tables for a new race, closes the database when done
        /// </summary>
        /// <param name="creator">the race settings entered by the creator</param>
        /// <param name="markers">the markers placed on the map</param>
        /// <param name="zoomlevels">the two map zoom levels</param>
        public void CreateNewRace(Supervisor creator, List<MyMarker> markers, float[] zoomlevels)
        {
            // create, open the database, and make tables
            this.CreateNewDatabase();

            // open the database
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            // One connection carries the race insert and every marker insert, because InsertRace
            // and InsertMarker use the connection they are given and never close it.
            conn.Open();

            // insert into the race table
            DBRace db = new DBRace();
            // EndTime starts at DateTime.MinValue, and StartTime is not set here, so the row gets
            // whatever a new DBRace holds for it.
            db.DateCreated = DateTime.Now;
            db.EndTime = DateTime.MinValue;
            db.Name = creator.RaceName;
            // The stored marker count comes from the list actually passed in, not from the
            // creator's settings.
            db.NumOfMarkers = markers.Count;
            db.NumOfTeams = creator.NumOfTeams;
            db.PlayerPW = creator.PlayerPW;
            db.SupervisorPW = creator.SupervisorPW;
            db.TimeLimit = creator.TimeLimit;
            db.Units = creator.TimeUnits;
            // InsertRace reads ZoomLevel[0] and ZoomLevel[1], so the array needs at least two
            // entries.
            db.ZoomLevel = zoomlevels;
            db.CanSave = creator.CanSaveRace;
            db.Resolution = creator.Resolution;
            db.RndSeq = creator.RandomSeq;
            // CurrentMarker starts at 0 in the stored row.
            db.CurrentMarker = 0;

            // add the row
            this.InsertRace(db, conn);

            // insert into markers table
            DBMarker m = new DBMarker();
            // A single DBMarker is refilled for each marker; InsertMarker copies its fields into
            // the SQL text and parameters and runs the command at once, so reusing the object does
            // not alter rows already written.
            for (int i = 0; i < markers.Count; i++)
            {
                m.Color = (int)markers[i].Type;
                // The comment is built from the position and the title. With MakeSequential set,
                // the third marker (i = 2) titled "Gate" gives "3, Gate" and an untitled one gives
                // "3"; without it the title alone is stored, or an empty string.
                if (markers[i].Title.Trim() == "")
                {
                    m.Comment = creator.MakeSequential ? (i + 1).ToString() : "";
                }
                else
                {
                    m.Comment = ( creator.MakeSequential ? (i + 1).ToString() + ", " : "" ) + markers[i].Title;
                }
                // Coordinates are stored as the text ToString produces, and GetAllMarkers hands
                // that text back without parsing it.
                m.Lat = markers[i].M.Position.Latitude.ToString();
                m.Lng = markers[i].M.Position.Longitude.ToString();
                // MarkerID and LocID are 0 for every marker; the autoincrement ID is what
                // distinguishes rows, and GetAllMarkers orders by it, so markers come back in list
                // order.
                m.MarkerID = 0;
                m.LocID = 0;

                this.InsertMarker(m, conn);
            }

            // close the database since insert commands create a transaction
            conn.Close();

        }

        /// <summary>
        /// Expects a row in MyTeam, as added by InsertMyTeam; GetMyTeam returns null when the table
        /// is empty. Only EndTime and Found change, and every other column is written back as read.
        /// </summary>
        public void UpdateMyTeam( TeamInfo team )
        {
            // get the current team data
            DBTeam t = this.GetMyTeam();

            // set updated values
            t.EndTime = team.Finished;
            t.Found = team.NumFound;

            // update the db
            this.UpdateMyTeam(t);

            // add any missing markers found to the MyMarkersFound table

            // get the markers list from database
            List<DBMarkersFound> dbfound = this.GetMyMarkersFoundDB();
            // open connection
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            // The team row update above has already opened and closed its own connection; this one
            // serves only the marker inserts in the loop.
            conn.Open();
            // loop through the markers passed in
            for (int i = 0; i < team.MarkersFound.Count; i++)
            {
                // Each reported MarkerID is looked for among the stored rows, and only missing
                // ones are inserted. Stored {2, 5} with reported {2, 5, 7} inserts only 7, and
                // calling again with the same list inserts nothing.
                int index = -1;
                // loop through dbfound to see if we find it in the db
                for (int j = 0; j < dbfound.Count; j++)
                {
                    if (dbfound[j].MarkerID == team.MarkersFound[i])
                    {
                        index = j;
                        break;
                    }
                }
                // if the marker was not found in the db's list of markers, add it
                if ( index < 0 )
                {
                    DBMarkersFound drow = new DBMarkersFound();
                    drow.LocID = 0;
                    drow.MarkerID = team.MarkersFound[i];
                    drow.TeamNo = team.TeamNo;
                    // Every newly added row takes the team's Finished time, so rows added in one
                    // call share one TimeFound, and GetMaxTimeMyMarkersFound returns the latest
                    // such value.
                    drow.TimeFound = team.Finished;
                    this.InsertMyMarkerFound(drow, conn);
                }
            }

            // close connection
            conn.Close();
        }

        public void UpdateTeamMarkerInfo( List<TeamInfo> teams)
        {
            // Connect
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            // GetAllTeams and DeleteAllMarkersFound below each use their own connections; this one
            // carries the team updates and marker inserts.
            conn.Open();

            // get existing teams
            List<DBTeam> dbteams = this.GetAllTeams();

            // remove all existing markers found
            this.DeleteAllMarkersFound();

            // Loop through teams
            for (int i = 0; i < teams.Count; i++)
            {
                // Match the data rows
                for ( int j = 0; j < dbteams.Count; j++)
                {
                    // Rows are matched on TeamNo. A team with no matching row gets no update, but
                    // its found markers are still inserted below.
                    if ( dbteams[j].TeamNo == teams[i].TeamNo)
                    {
                        // update the team fields
                        {
                            dbteams[j].Lat = teams[i].Lat;
                            dbteams[j].Lng = teams[i].Lng; // orders are LAT then LNG!!
                            // UpdateTeam rewrites every column by ID, so Found, ReporterNo and
                            // Name go back exactly as GetAllTeams read them.
                            dbteams[j].EndTime = teams[i].Finished;
                            this.UpdateTeam(dbteams[j], conn);
                        }

                        // Only the first row with this TeamNo is updated.
                        break;
                    }
                }
                // insert new marker found rows
                for (int j = 0; j < teams[i].MarkersFound.Count; j++)
                {
                    // TimeFound is left unset, so the stored time is whatever a new DBMarkersFound
                    // holds, formatted by InsertMarkerFound.
                    DBMarkersFound drow = new DBMarkersFound();
                    drow.LocID = 0;
                    drow.MarkerID = teams[i].MarkersFound[j];
                    drow.TeamNo = teams[i].TeamNo;

                    this.InsertMarkerFound(drow, conn);
                }
            }
            // Disconnect
            conn.Close();
        }

        /// <summary>
        /// Replaces all teams and all players with the given list; teams are written in list order,
        /// each followed by its players.
        /// </summary>
        public void UpdateAllTeams( List<TeamInfo> teams)
        {
            // delete existing teams
            this.DeleteTeams();

            // delete existing players
            this.DeletePlayers();

            // Connect
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            // DeleteTeams and DeletePlayers above ran on their own connections and have finished;
            // every insert and read-back below uses this one.
            conn.Open();

            // loop through teams
            DBTeam t = new DBTeam();
            // t is reused and, after each insert, replaced by the row read back through GetTeam,
            // so the next pass writes its fields onto that read object. Found is not set in this
            // loop, so the first team gets a new DBTeam's Found and each later team carries the
            // Found value of the row read back before it.
            for ( int i = 0; i < teams.Count; i++)
            {
                // Every team row gets RaceId 0, which DeleteTeams(0) would match.
                t.RaceId = 0;
                t.Lat = teams[i].Lat;
                t.Lng = teams[i].Lng;
                t.ReporterNo = teams[i].ReporterNo;
                t.TeamNo = teams[i].TeamNo;
                // The team row's Name column holds the reporter's name.
                t.Name = teams[i].Reporter;
                t.EndTime = teams[i].Finished;

                // add the row for the team
                this.InsertTeam(t, conn);
                // get the added row
                t = this.GetTeam(t.TeamNo, conn );

                // add player rows
                DBPlayers dp = new DBPlayers();
                // Players and PlayerNo are parallel lists read at the same index, so PlayerNo
                // needs at least as many entries as Players.
                for ( int j = 0; j < teams[i].Players.Count; j++)
                {
                    dp.RaceId = 0;
                    dp.Name = teams[i].Players[j];
                    dp.PlayerNo = teams[i].PlayerNo[j];
                    dp.TeamNo = teams[i].TeamNo;
                    this.InsertPlayers(dp, conn);
                }
            }

            // Disconnect
            conn.Close();
        }


        /// <summary>
        /// Clears the Markers table on its own connection, then inserts the list in order;
        /// InsertMarker does not write the Id field, so the stored rows get fresh autoincrement
        /// IDs.
        /// </summary>
        public void SaveMarkers( List<DBMarker> markers )
        {
            // Connect
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            // Loop through markers
            this.DeleteMarkers();
            // Rows go in list order, so GetAllMarkers, which sorts by ID, returns them in this
            // same order.
            for (int i = 0; i < markers.Count; i++)
            {
                this.InsertMarker(markers[i], conn);
            }
            // Disconnect
            conn.Close();
        }


        /// <summary>
        /// Returns every marker row in ID order, with coordinates and comment as raw text; an empty
        /// table gives an empty list.
        /// </summary>
        public List<DBMarker> GetAllMarkers()
        {
            List<DBMarker> data = new List<DBMarker>();
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT * FROM " + dbTableMarkers + " ORDER BY ID ASC;";
            SqliteDataReader dr = cmd.ExecuteReader();

            if (dr.HasRows)
            {
                data.Clear();
            }

            while (dr.Read())
            {
                DBMarker m = new DBMarker();
                // Every value goes through ToString and then Parse, so a NULL in a numeric column
                // makes Parse throw a FormatException.
                m.Id = long.Parse(dr["ID"].ToString());
                m.LocID = long.Parse(dr["LocID"].ToString());
                m.MarkerID = int.Parse(dr["MarkerID"].ToString());
                m.Comment = dr["Comment"].ToString();
                m.Color = int.Parse(dr["Color"].ToString());
                m.Lat = dr["Lat"].ToString();
                m.Lng = dr["Lng"].ToString();

                data.Add(m);
            }

            conn.Close();

            return data;
        }

        /// <summary>
        /// Returns every team with its players, earliest EndTime first. EndTime is stored as
        /// zero-padded text of fixed width, so sorting the text matches sorting by time, and teams
        /// still holding DateTime.MinValue come first.
        /// </summary>
        public List<DBTeam> GetAllTeams()
        {
            List<DBTeam> data = new List<DBTeam>();

            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT * FROM " + dbTableTeams + " ORDER BY EndTime ASC;";
            SqliteDataReader dr = cmd.ExecuteReader();
            // look through the rows
            while (dr.Read())
            {
                DBTeam t = new DBTeam();

                t.Id = long.Parse(dr["ID"].ToString());
                t.RaceId = long.Parse(dr["RaceId"].ToString());
                t.TeamNo = int.Parse(dr["TeamNo"].ToString());
                t.Found = int.Parse(dr["Found"].ToString());
                t.ReporterNo = int.Parse(dr["ReporterNo"].ToString());
                t.Lat = dr["Lat"].ToString();
                t.Lng = dr["Lng"].ToString();
                t.Name = dr["Name"].ToString();
                t.EndTime = DateTime.Parse(dr["EndTime"].ToString());

                // Players are read through the same open connection while the team reader is still
                // active, adding one query per team.
                t.Players = this.GetPlayers(t.TeamNo, conn);

                data.Add(t);
            }

            conn.Close();

            return data;
        }

        /// <summary>
        /// Needs an open connection and leaves it open; returns every Players row with this TeamNo
        /// in the order SQLite gives, or an empty list when there is none.
        /// </summary>
        public List<DBPlayers> GetPlayers(int teamno, SqliteConnection conn)
        {
            List<DBPlayers> data = new List<DBPlayers>();
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT * FROM " + dbTablePlayers + " WHERE TeamNo = " + teamno.ToString() + ";";
            SqliteDataReader dr = cmd.ExecuteReader();

            while (dr.Read())
            {
                DBPlayers p = new DBPlayers();

                p.Id = long.Parse(dr["ID"].ToString());
                p.RaceId = long.Parse(dr["RaceId"].ToString());
                p.TeamNo = long.Parse(dr["TeamNo"].ToString());
                p.PlayerNo = int.Parse(dr["PlayerNo"].ToString());
                p.Name = dr["Name"].ToString();

                data.Add(p);
            }

            return data;
        }

        /// <summary>
        /// Reads only the first Race row and returns it, or null when the table is empty; the
        /// connection is closed on either path.
        /// </summary>
        public DBRace GetRace()
        {
            // no race file, no race: opening a missing file would make an empty one
            if (!DoesDataBaseExist())
                return null;
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT * FROM " + dbTableRace + ";";
            SqliteDataReader dr = cmd.ExecuteReader();
            // look through the rows
            if (dr.HasRows)
            {
                while (dr.Read())
                {


                    // Numeric columns are parsed from their text; Units and the two passwords come
                    // back as stored, already trimmed by InsertRace.
                    DBRace r = new DBRace()
                    {
                        Id = long.Parse(dr["ID"].ToString()),
                        Name = dr["Name"].ToString(),
                        PlayerPW = dr["PlayerPW"].ToString(),
                        SupervisorPW = dr["SupervisorPW"].ToString(),
                        NumOfTeams = int.Parse(dr["NumOfTeams"].ToString()),
                        NumOfMarkers = int.Parse(dr["NumOfMarkers"].ToString()),
                        TimeLimit = double.Parse(dr["TimeLimit"].ToString()),
                        Units = dr["Units"].ToString(),
                        DistanceUnits = int.Parse(dr["DistanceUnits"].ToString()),
                    };
                    // Assumes a new DBRace already holds a ZoomLevel array of at least two
                    // entries, since only the elements are assigned here.
                    r.ZoomLevel[0] = float.Parse(dr["ZoomLevel1"].ToString());
                    r.ZoomLevel[1] = float.Parse(dr["ZoomLevel2"].ToString());
                    // The three times are parsed back from the text InsertRace and UpdateRace
                    // wrote with the yyyy-MM-dd HH:mm:ss.ffff format.
                    r.StartTime = DateTime.Parse(dr["StartTime"].ToString());
                    r.EndTime = DateTime.Parse(dr["EndTime"].ToString());
                    r.DateCreated = DateTime.Parse(dr["DateCreated"].ToString());
                    r.CurrentMarker = int.Parse(dr["CurrentMarker"].ToString());
                    r.Resolution = int.Parse(dr["Resolution"].ToString());

                    // Only a stored 1 gives true; any other number, such as 2, gives false.
                    r.CanSave = int.Parse(dr["CanSave"].ToString()) == 1 ? true : false;
                    r.RndSeq = int.Parse(dr["RndSeq"].ToString()) == 1 ? true : false;

                    conn.Close();
                    return r;
                }

            }
            conn.Close();

            return null;
        }

        /// <summary>
        /// Needs an open connection and leaves it open; returns the first Teams row with this
        /// TeamNo together with its players, or null when none matches.
        /// </summary>
        public DBTeam GetTeam( int teamno, SqliteConnection conn )
        {
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT * FROM " + dbTableTeams + " WHERE TeamNo = " + teamno + ";";
            SqliteDataReader dr = cmd.ExecuteReader();

            if (dr.HasRows)
            {
                while(dr.Read())
                {
                    DBTeam t = new DBTeam();

                    t.Id = long.Parse(dr["ID"].ToString());
                    t.RaceId = long.Parse(dr["RaceId"].ToString());
                    t.TeamNo = int.Parse(dr["TeamNo"].ToString());
                    t.Found = int.Parse(dr["Found"].ToString());
                    t.ReporterNo = int.Parse(dr["ReporterNo"].ToString());
                    t.Lat = dr["Lat"].ToString();
                    t.Lng = dr["Lng"].ToString();
                    t.Name = dr["Name"].ToString();
                    t.EndTime = DateTime.Parse(dr["EndTime"].ToString());

                    t.Players = this.GetPlayers(t.TeamNo, conn);

                    return t;
                }
            }

            return null;
        }

        /// <summary>
        /// Wraps the overload above in a connection of its own, opened before the lookup and closed
        /// after it.
        /// </summary>
        public DBTeam GetTeam( int teamno )
        {
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            DBTeam t = this.GetTeam(teamno, conn);

            conn.Close();
            return t;
        }

        /// <summary>
        /// Returns the first Supervisor row, or null when the table is empty, closing the
        /// connection on both paths.
        /// </summary>
        public DBSupervisor GetSupervisor()
        {
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT * FROM " + dbTableSupervisor + ";";
            SqliteDataReader dr = cmd.ExecuteReader();
            // look through the rows
            if (dr.HasRows)
            {
                while (dr.Read())
                {
                    DBSupervisor s = new DBSupervisor()
                    {
                        Id = long.Parse(dr["ID"].ToString()),
                        Password = dr["Password"].ToString()
                    };
                    // Any nonzero value counts as true here, so 2 gives true, unlike CanSave in
                    // GetRace where only 1 does.
                    s.IsCreator = int.Parse(dr["IsCreator"].ToString()) == 0 ? false : true;
                    conn.Close();
                    return s;
                }

            }
            conn.Close();

            return null;
        }

        /// <summary>
        /// Returns the first Player row, or null when none exists; the columns land in the
        /// My-prefixed fields, and IsReporter is true for any nonzero value.
        /// </summary>
        public DBPlayer GetPlayer()
        {
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT * FROM " + dbTablePlayer + ";";
            SqliteDataReader dr = cmd.ExecuteReader();
            // look through the rows
            if (dr.HasRows)
            {
                while (dr.Read())
                {
                    DBPlayer p = new DBPlayer()
                    {
                        Id = long.Parse(dr["ID"].ToString()),
                        MyName = dr["Name"].ToString(),
                        MyPlayerNo = int.Parse(dr["PlayerNo"].ToString()),
                        MyTeamNo = int.Parse(dr["TeamNo"].ToString()),
                    };
                    p.IsReporter = int.Parse(dr["IsReporter"].ToString()) == 0 ? false : true;


                    conn.Close();
                    return p;
                }

            }
            conn.Close();

            return null;
        }

        /// <summary>
        /// Each row is parsed into a DBMarkersFound, but only its MarkerID goes into the result, in
        /// ID order; an empty list means no row exists for that team.
        /// </summary>
        public List<int> GetMarkersFound(int teamno)
        {
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT * FROM " + dbTableMarkersFound + " WHERE TeamNo = " + teamno.ToString() +" ORDER BY ID ASC;";

            SqliteDataReader dr = cmd.ExecuteReader();

            List<int> markersfound = new List<int>();

            if ( dr.HasRows)
            {
                while ( dr.Read() )
                {
                    DBMarkersFound mf = new DBMarkersFound();

                    mf.Id = long.Parse(dr["ID"].ToString());
                    mf.LocID = long.Parse(dr["LocID"].ToString());
                    mf.MarkerID =int.Parse(dr["MarkerID"].ToString());
                    mf.TeamNo =int.Parse(dr["TeamNo"].ToString());
                    mf.TimeFound = DateTime.Parse(dr["TimeFound"].ToString());
                    markersfound.Add((int)mf.MarkerID);

                }

            }

            conn.Close();

            return markersfound;
        }

        /// <summary>
        /// Returns the first MyTeam row with the players sharing its TeamNo, or null when the table
        /// is empty.
        /// </summary>
        public DBTeam GetMyTeam()
        {
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT * FROM " + dbTableMyTeam + ";";
            SqliteDataReader dr = cmd.ExecuteReader();

            if (dr.HasRows)
            {
                while (dr.Read())
                {
                    DBTeam t = new DBTeam();

                    t.Id = long.Parse(dr["ID"].ToString());
                    t.RaceId = long.Parse(dr["RaceId"].ToString());
                    t.TeamNo = int.Parse(dr["TeamNo"].ToString());
                    t.Found = int.Parse(dr["Found"].ToString());
                    t.ReporterNo = int.Parse(dr["ReporterNo"].ToString());
                    t.Lat = dr["Lat"].ToString();
                    t.Lng = dr["Lng"].ToString();
                    t.Name = dr["Name"].ToString();
                    t.EndTime = DateTime.Parse(dr["EndTime"].ToString());


                    t.Players = this.GetPlayers(t.TeamNo, conn);

                    conn.Close();

                    return t;
                }

            }

            conn.Close();

            return null;
        }

        /// <summary>
        /// Returns the MarkerIDs from MyMarkersFound in ID order, which is the order they were
        /// inserted.
        /// </summary>
        public List<int> GetMyMarkersFound()
        {
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT * FROM " + dbTableMyMarkersFound + " ORDER BY ID ASC;";

            SqliteDataReader dr = cmd.ExecuteReader();

            List<int> markersfound = new List<int>();

            if (dr.HasRows)
            {
                while (dr.Read())
                {
                    DBMarkersFound mf = new DBMarkersFound();

                    mf.Id = long.Parse(dr["ID"].ToString());
                    mf.LocID = long.Parse(dr["LocID"].ToString());
                    mf.MarkerID = int.Parse(dr["MarkerID"].ToString());
                    mf.TeamNo = int.Parse(dr["TeamNo"].ToString());
                    mf.TimeFound = DateTime.Parse(dr["TimeFound"].ToString());
                    markersfound.Add((int)mf.MarkerID);

                }

            }

            conn.Close();

            return markersfound;
        }

        /// <summary>
        /// Returns whole rows with no ORDER BY; UpdateMyTeam uses the list only to test whether a
        /// MarkerID is present, where order does not matter.
        /// </summary>
        public List<DBMarkersFound> GetMyMarkersFoundDB()
        {
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = "SELECT * FROM " + dbTableMyMarkersFound + ";";

            SqliteDataReader dr = cmd.ExecuteReader();

            List<DBMarkersFound> markersfound = new List<DBMarkersFound>();

            if (dr.HasRows)
            {
                while (dr.Read())
                {
                    DBMarkersFound mf = new DBMarkersFound();

                    mf.Id = long.Parse(dr["ID"].ToString());
                    mf.LocID = long.Parse(dr["LocID"].ToString());
                    mf.MarkerID = int.Parse(dr["MarkerID"].ToString());
                    mf.TeamNo = int.Parse(dr["TeamNo"].ToString());
                    mf.TimeFound = DateTime.Parse(dr["TimeFound"].ToString());
                    markersfound.Add( mf );

                }

            }

            conn.Close();

            return markersfound;
        }

        public DateTime GetMaxTimeMyMarkersFound()
        {
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();
            // An aggregate with no GROUP BY always yields one row. TimeFound holds fixed-format
            // text, so MAX compares text, and the zero-padded layout makes the greatest text the
            // latest time.
            cmd.CommandText = "SELECT MAX(TimeFound) AS TimeFound FROM " + dbTableMyMarkersFound + ";";

            SqliteDataReader dr = cmd.ExecuteReader();

            if (dr.HasRows)
            {
                while (dr.Read())
                {
                    // MAX gives NULL when no marker has been found yet
                    if (dr["TimeFound"] is DBNull)
                        break;
                    DateTime dt = DateTime.Parse(dr["TimeFound"].ToString());

                    conn.Close();
                    return dt;
                }

            }

            conn.Close();

            // The current time is returned when no marker has been found yet.
            return DateTime.Now;

        }

        // Insert Methods
        public int InsertMyMarkerFound(DBMarkersFound mf, SqliteConnection conn)
        {
            // Needs an open connection and leaves it open; the return value is the number of rows
            // added, 1 when the insert succeeds.
            SqliteCommand insertCommand = conn.CreateCommand();

            // Four fractional digits are kept, so ticks finer than a ten-thousandth of a second
            // are dropped; HH gives 24-hour time, keeping the text sortable.
            string dt = String.Format("{0:yyyy-MM-dd HH:mm:ss.ffff}", mf.TimeFound); // so we can write it as text

            insertCommand.CommandText = "INSERT INTO " + dbTableMyMarkersFound + " (LocID, MarkerID, TeamNo, TimeFound) VALUES " +
                " (" + mf.LocID.ToString() + ", " + mf.MarkerID.ToString() + ", " + mf.TeamNo.ToString() + ", '" + dt + "');";

            return insertCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds a row to MyTeam without removing any, while GetMyTeam reads only the first row.
        /// Lat, Lng and Name are trimmed and passed as parameters; the numeric columns are written
        /// into the SQL text.
        /// </summary>
        public int InsertMyTeam(DBTeam t)
        {
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand insertCommand = conn.CreateCommand();

            string et = String.Format("{0:yyyy-MM-dd HH:mm:ss.ffff}", t.EndTime); // so we can write it as text

            insertCommand.CommandText = "INSERT INTO " + dbTableMyTeam + " (RaceId, TeamNo, Found, ReporterNo, Lat, Lng, Name, EndTime) VALUES (" +
                t.RaceId.ToString() + ", " +
                t.TeamNo.ToString() + ", " +
                t.Found.ToString() + ", " +
                t.ReporterNo.ToString() + ", " +
                "@Lat, " +
                "@Lng, " +
                "@Name, " +
                "'" + et + "');";
            insertCommand.Parameters.AddWithValue("@Lat", t.Lat.Trim());
            insertCommand.Parameters.AddWithValue("@Lng", t.Lng.Trim());
            insertCommand.Parameters.AddWithValue("@Name", t.Name.Trim());

            int d = insertCommand.ExecuteNonQuery();

            conn.Close();

            return d;
        }

        // Update Methods
        public int UpdateMyTeam(DBTeam t)
        {
            // Rewrites every column of the MyTeam row whose ID equals t.Id, so t should come from
            // GetMyTeam; when no row has that ID, nothing changes and 0 is returned.
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();

            string et = String.Format("{0:yyyy-MM-dd HH:mm:ss.ffff}", t.EndTime); // so we can write it as text

            cmd.CommandText = "UPDATE " + dbTableMyTeam + " SET RaceId = " + t.RaceId.ToString() + ", " +
                "TeamNo = " + t.TeamNo.ToString() + ", " +
                "Found = " + t.Found.ToString() + ", " +
                "ReporterNo = " + t.ReporterNo.ToString() + ", " +
                "Lat = @Lat, " +
                "Lng = @Lng, " +
                "Name = @Name, " +
                "EndTime = '" + et + "' WHERE ID = " + t.Id + ";";
            cmd.Parameters.AddWithValue("@Lat", t.Lat.Trim());
            cmd.Parameters.AddWithValue("@Lng", t.Lng.Trim());
            cmd.Parameters.AddWithValue("@Name", t.Name.Trim());

            int d = cmd.ExecuteNonQuery();

            conn.Close();

            return d;
        }

        // Delete Methods
        public int DeleteAllMyMarkersFound()
        {
            // Empties MyMarkersFound and returns how many rows were removed; afterwards
            // GetMaxTimeMyMarkersFound returns the current time.
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();

            cmd.CommandText = "DELETE FROM " + dbTableMyMarkersFound + ";";

            int d = cmd.ExecuteNonQuery();
            conn.Close();
            return d;
        }

        /// <summary>
        /// Same as InsertMyMarkerFound but writing to MarkersFound; needs an open connection and
        /// leaves it open.
        /// </summary>
        public int InsertMarkerFound(DBMarkersFound mf, SqliteConnection conn)
        {
            SqliteCommand insertCommand = conn.CreateCommand();

            string dt = String.Format("{0:yyyy-MM-dd HH:mm:ss.ffff}", mf.TimeFound); // so we can write it as text

            insertCommand.CommandText = "INSERT INTO " + dbTableMarkersFound + " (LocID, MarkerID, TeamNo, TimeFound) VALUES " +
                " (" + mf.LocID.ToString() + ", " + mf.MarkerID.ToString() + ", " + mf.TeamNo.ToString() + ", '" + dt + "');";

            return insertCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Opens and closes its own connection for one MarkersFound row and returns the count of
        /// rows added.
        /// </summary>
        public int InsertMarkerFound(DBMarkersFound mf)
        {
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand insertCommand = conn.CreateCommand();

            string dt = String.Format("{0:yyyy-MM-dd HH:mm:ss.ffff}", mf.TimeFound); // so we can write it as text

                insertCommand.CommandText = "INSERT INTO " + dbTableMarkersFound + " (LocID, MarkerID, TeamNo, TimeFound) VALUES " +
                    " (" + mf.LocID.ToString() + ", " + mf.MarkerID.ToString() + ", " + mf.TeamNo.ToString() + ", '" + dt + "');";

            int cx = insertCommand.ExecuteNonQuery();

            conn.Close();

            return cx;
        }

        // Delete Methods
        public int DeleteAllMarkersFound()
        {
            // Empties MarkersFound and returns how many rows were removed; UpdateTeamMarkerInfo
            // calls it before rebuilding the table.
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();

            cmd.CommandText = "DELETE FROM " + dbTableMarkersFound + ";";

            int d = cmd.ExecuteNonQuery();
            conn.Close();
            return d;
        }

        /// <summary>
        /// Needs an open connection and leaves it open. The ID column is omitted so SQLite assigns
        /// it. Name and both passwords are trimmed, so a password entered as " abc " is stored as
        /// "abc", and a null Units is stored as an empty string.
        /// </summary>
        public int InsertRace(DBRace r, SqliteConnection conn)
        {
            SqliteCommand insertCommand = conn.CreateCommand();

            string st = String.Format("{0:yyyy-MM-dd HH:mm:ss.ffff}", r.StartTime); // so we can write it as text
            string et = String.Format("{0:yyyy-MM-dd HH:mm:ss.ffff}", r.EndTime); // so we can write it as text
            string dc = String.Format("{0:yyyy-MM-dd HH:mm:ss.ffff}", r.DateCreated); // so we can write it as text

            // Numbers are written through ToString (fractions in the invariant form that SQL reads),
            // booleans as 1/0, and dates as quoted text, matching how GetRace parses them back.
            insertCommand.CommandText = "INSERT INTO " + dbTableRace + " (Name, PlayerPW, SupervisorPW, NumOfTeams, NumOfMarkers, TimeLimit, Units, ZoomLevel1, ZoomLevel2, StartTime, EndTime, CanSave, RndSeq, CurrentMarker, Resolution, DateCreated, DistanceUnits) VALUES " +
                "(@Name, " +
                "@PlayerPW, " +
                "@SupervisorPW, " +
                r.NumOfTeams.ToString() + ", " +
                r.NumOfMarkers.ToString() + ", " +
                r.TimeLimit.ToString(CultureInfo.InvariantCulture) + ", " +
                "@Units, " +
                r.ZoomLevel[0].ToString(CultureInfo.InvariantCulture) + ", " +
                r.ZoomLevel[1].ToString(CultureInfo.InvariantCulture) + ", " +
                "'" + st + "', " +
                "'" + et + "', " +
                ( r.CanSave ? "1" : "0" ) + ", " +
                ( r.RndSeq ? "1" : "0" ) + ", " +
                r.CurrentMarker.ToString() + ", " +
                r.Resolution.ToString() + ", " +
                "'" + dc + "', " +
                r.DistanceUnits.ToString() + ");";
            insertCommand.Parameters.AddWithValue("@Name", r.Name.Trim());
            insertCommand.Parameters.AddWithValue("@PlayerPW", r.PlayerPW.Trim());
            insertCommand.Parameters.AddWithValue("@SupervisorPW", r.SupervisorPW.Trim());
            insertCommand.Parameters.AddWithValue("@Units", r.Units ?? "");

            return insertCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Needs an open connection and leaves it open; LocID, MarkerID and Color go into the SQL
        /// text, while Comment, Lat and Lng are trimmed and passed as parameters.
        /// </summary>
        public int InsertMarker(DBMarker m, SqliteConnection conn)
        {
            SqliteCommand insertCommand = conn.CreateCommand();


            insertCommand.CommandText = "INSERT INTO " + dbTableMarkers + " (LocID, MarkerID, Comment, Color, Lat, Lng) VALUES " +
                "(" + m.LocID.ToString() + ", " + m.MarkerID.ToString() + ", " +
                "@Comment, " + m.Color.ToString() + ", @Lat, @Lng" +
                ");";
            insertCommand.Parameters.AddWithValue("@Comment", m.Comment.Trim());
            insertCommand.Parameters.AddWithValue("@Lat", m.Lat.Trim());
            insertCommand.Parameters.AddWithValue("@Lng", m.Lng.Trim());

            return insertCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds one Supervisor row with the flag as 1 or 0 and a null password stored as an empty
        /// string; GetSupervisor reads only the first row.
        /// </summary>
        public int InsertSupervisor( string password, bool iscreator)
        {
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand insertCommand = conn.CreateCommand();


            insertCommand.CommandText = "INSERT INTO " + dbTableSupervisor + " (Password, IsCreator) VALUES " +
                "(@Password, " + ( iscreator ? 1 : 0 ) + ");";
            insertCommand.Parameters.AddWithValue("@Password", password ?? "");

            int i = insertCommand.ExecuteNonQuery();

            conn.Close();

            return i;
        }

        /// <summary>
        /// Adds one row to Player without clearing the table; GetPlayer returns only the first row,
        /// so once one exists, later rows are not what it reads.
        /// </summary>
        public int InsertPlayer( string myname, int myplayerno, int myteamno, bool isreporter )
        {
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand insertCommand = conn.CreateCommand();


            insertCommand.CommandText = "INSERT INTO " + dbTablePlayer + " (Name, PlayerNo, TeamNo, IsReporter) VALUES " +
                "(@Name, " + myplayerno + ", " + myteamno + ", " + ( isreporter ? 1 : 0 ) + ");";
            insertCommand.Parameters.AddWithValue("@Name", myname ?? "");

            int i = insertCommand.ExecuteNonQuery();

            conn.Close();

            return i;
        }

        // Update Methods
        public int UpdateRace(DBRace r)
        {
            // Rewrites every column of the Race row whose ID equals r.Id, so r should come from
            // GetRace; Units is trimmed here, so it must not be null. Returns the number of rows
            // changed, 0 when no ID matches.
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();

            string st = String.Format("{0:yyyy-MM-dd HH:mm:ss.ffff}", r.StartTime); // so we can write it as text
            string et = String.Format("{0:yyyy-MM-dd HH:mm:ss.ffff}", r.EndTime); // so we can write it as text
            string dc = String.Format("{0:yyyy-MM-dd HH:mm:ss.ffff}", r.DateCreated); // so we can write it as text


            cmd.CommandText = "UPDATE " + dbTableRace + " SET " + "Name = @Name, " +
                "PlayerPW = @PlayerPW, " +
                "SupervisorPW = @SupervisorPW, " +
                "NumOfTeams = " + r.NumOfTeams.ToString() + ", " +
                "NumOfMarkers = " + r.NumOfMarkers.ToString() + ", " +
                "TimeLimit =  " + r.TimeLimit.ToString(CultureInfo.InvariantCulture) + ", " +
                "Units =  @Units, " +
                "ZoomLevel1 =  " + r.ZoomLevel[0].ToString(CultureInfo.InvariantCulture) + ", " +
                "ZoomLevel2 =  " + r.ZoomLevel[1].ToString(CultureInfo.InvariantCulture) + ", " +
                "StartTime = '" + st + "', " +
                "EndTime = '" + et + "', " +
                "CanSave = " + ( r.CanSave ? "1" : "0" ) + ", " +
                "RndSeq = " + ( r.RndSeq ? "1" : "0" ) + ", " +
                "CurrentMarker = " + r.CurrentMarker.ToString() + ", " +
                "Resolution = " + r.Resolution.ToString() + ", " +
                "DateCreated = '" + dc + "', " +
                "DistanceUnits = " + r.DistanceUnits.ToString() + " WHERE ID = " + r.Id + ";"; 
            cmd.Parameters.AddWithValue("@Name", r.Name.Trim());
            cmd.Parameters.AddWithValue("@PlayerPW", r.PlayerPW.Trim());
            cmd.Parameters.AddWithValue("@SupervisorPW", r.SupervisorPW.Trim());
            cmd.Parameters.AddWithValue("@Units", r.Units.Trim());

            int tmp = cmd.ExecuteNonQuery();

            conn.Close();

            return tmp;
        }

        /// <summary>
        /// Needs an open connection and leaves it open; used by UpdateAllTeams, which reads the row
        /// back by TeamNo right after.
        /// </summary>
        public int InsertTeam(DBTeam t, SqliteConnection conn)
        {
            SqliteCommand insertCommand = conn.CreateCommand();

            string et = String.Format("{0:yyyy-MM-dd HH:mm:ss.ffff}", t.EndTime); // so we can write it as text

            insertCommand.CommandText = "INSERT INTO " + dbTableTeams + " (RaceId, TeamNo, Found, ReporterNo, Lat, Lng, Name, EndTime) VALUES (" +
                t.RaceId.ToString() + ", " + 
                t.TeamNo.ToString() + ", " +
                t.Found.ToString() + ", " +
                t.ReporterNo.ToString() + ", " +
                "@Lat, " +
                "@Lng, " +
                "@Name, " +
                "'" + et + "');";
            insertCommand.Parameters.AddWithValue("@Lat", t.Lat.Trim());
            insertCommand.Parameters.AddWithValue("@Lng", t.Lng.Trim());
            insertCommand.Parameters.AddWithValue("@Name", t.Name.Trim());

            return insertCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Same insert as the overload above, on a connection it opens and closes itself; returns
        /// the count of rows added.
        /// </summary>
        public int InsertTeam(DBTeam t)
        {
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand insertCommand = conn.CreateCommand();

            string et = String.Format("{0:yyyy-MM-dd HH:mm:ss.ffff}", t.EndTime); // so we can write it as text

            insertCommand.CommandText = "INSERT INTO " + dbTableTeams + " (RaceId, TeamNo, Found, ReporterNo, Lat, Lng, Name, EndTime) VALUES (" +
                t.RaceId.ToString() + ", " +
                t.TeamNo.ToString() + ", " +
                t.Found.ToString() + ", " +
                t.ReporterNo.ToString() + ", " +
                "@Lat, " +
                "@Lng, " +
                "@Name, " +
                "'" + et + "');";
            insertCommand.Parameters.AddWithValue("@Lat", t.Lat.Trim());
            insertCommand.Parameters.AddWithValue("@Lng", t.Lng.Trim());
            insertCommand.Parameters.AddWithValue("@Name", t.Name.Trim());

            int d = insertCommand.ExecuteNonQuery();

            conn.Close();

            return d;
        }

        // Update Methods
        public int UpdateTeam(DBTeam t)
        {
            // Wraps the connection-taking overload in a connection of its own, opened before the
            // update and closed after it.
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            int i = this.UpdateTeam(t, conn);

            conn.Close();

            return i;
        }

        /// <summary>
        /// Needs an open connection and leaves it open. Matches by ID, not TeamNo, and rewrites all
        /// columns from t, so a DBTeam read by GetAllTeams or GetTeam keeps its other values.
        /// </summary>
        public int UpdateTeam(DBTeam t, SqliteConnection conn)
        {
            SqliteCommand cmd = conn.CreateCommand();

            string et = String.Format("{0:yyyy-MM-dd HH:mm:ss.ffff}", t.EndTime); // so we can write it as text


            cmd.CommandText = "UPDATE " + dbTableTeams + " SET RaceId = " + t.RaceId.ToString() + ", " +
                "TeamNo = " + t.TeamNo.ToString() + ", " +
                "Found = " + t.Found.ToString() + ", " +
                "ReporterNo = " + t.ReporterNo.ToString() + ", " +
                "Lat = @Lat, " +
                "Lng = @Lng, " +
                "Name = @Name, " +
                "EndTime = '" + et + "' WHERE ID = " + t.Id + ";";
            cmd.Parameters.AddWithValue("@Lat", t.Lat.Trim());
            cmd.Parameters.AddWithValue("@Lng", t.Lng.Trim());
            cmd.Parameters.AddWithValue("@Name", t.Name.Trim());

            return cmd.ExecuteNonQuery();
        }

        // Delete Methods
        public int DeleteTeams()
        {
            // Removes every Teams row and returns how many were deleted; Players rows are left
            // alone.
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();

            cmd.CommandText = "DELETE FROM " + dbTableTeams + ";";

            int d = cmd.ExecuteNonQuery();
            conn.Close();
            return d;
        }

        /// <summary>
        /// The WHERE names RaceID while the column was created as RaceId; SQLite matches column
        /// names without regard to case. Rows written by UpdateAllTeams have RaceId 0, so an
        /// argument of 0 removes them.
        /// </summary>
        public int DeleteTeams(long raceid)
        {
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();

            cmd.CommandText = "DELETE FROM " + dbTableTeams + " WHERE RaceID = " + raceid.ToString() + ";";

            int d = cmd.ExecuteNonQuery();
            conn.Close();
            return d;
        }

        /// <summary>
        /// Needs an open connection and leaves it open; a null name is stored as an empty string.
        /// </summary>
        public int InsertPlayers( DBPlayers p, SqliteConnection conn)
        {
            SqliteCommand insertCommand = conn.CreateCommand();
            insertCommand.CommandText = "INSERT INTO " + dbTablePlayers + " (RaceId, TeamNo, PlayerNo, Name) VALUES (" +
                p.RaceId.ToString() + ", " +
                p.TeamNo.ToString() + ", " +
                p.PlayerNo.ToString() + ", " +
                "@Name);";
            insertCommand.Parameters.AddWithValue("@Name", p.Name ?? "");

            return insertCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Removes every Players row for all teams and returns the count; UpdateAllTeams calls it
        /// before inserting the new players.
        /// </summary>
        public int DeletePlayers()
        {
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();

            cmd.CommandText = "DELETE FROM " + dbTablePlayers + ";";

            int d = cmd.ExecuteNonQuery();
            conn.Close();
            return d;
        }

        /// <summary>
        /// Removes every Markers row and returns the count; SaveMarkers calls it before writing the
        /// new list.
        /// </summary>
        public int DeleteMarkers()
        {
            SqliteConnection conn = new SqliteConnection(this.GetConnectionStr());
            conn.Open();

            SqliteCommand cmd = conn.CreateCommand();

            cmd.CommandText = "DELETE FROM " + dbTableMarkers + ";";

            int d = cmd.ExecuteNonQuery();
            conn.Close();
            return d;
        }
    }
}

/*
 * Keeps map locations, their markers and a settings row in a SQLite file in the user's documents
 * folder, and turns them into point-of-interest summaries. Most public methods open their own
 * connection from GetConnectionStr, run one statement and close it. The table builders and the
 * two-argument InsertMarker instead use a connection the caller hands in. CreateNewDatabase has to
 * run first: it creates the file and all three tables, then seeds an options row and two locations
 * with markers. SaveMarkers links the tables by finding or creating a location by name and writing
 * each marker with LocID set to that location's ID.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace MapRace
{
    class DBPOI
	{
        /// <summary>
        /// Joined onto the documents folder by PathToDatabase; being public and constant, other
        /// code can refer to the same file name.
        /// </summary>
        public const string DBFILENAME = "MLdata.db";

		/// <summary>
		/// The three table names are spliced into every SQL string below. Changing one here changes
		/// both the table CreateNewDatabase builds and every query, so a file made with the old
		/// name would then report no such table.
		/// </summary>
		string dbTableLocation = "Location";
		string dbTableOptions = "Options";
		string dbTableMarkers = "Markers";


        public DBPOI()
        {
		}

        /// <summary>
        /// Recomputed on every call rather than cached, so each connection string and existence
        /// check resolves the folder afresh.
        /// </summary>
        public string PathToDatabase()
        {
            string dbPath = Path.Combine(Environment.GetFolderPath(
                Environment.SpecialFolder.MyDocuments), DBFILENAME);
			return dbPath;
		}

        /// <summary>
        /// Data Source is the full file path; Version=3 selects the SQLite 3 file format.
        /// </summary>
        public string GetConnectionStr()
        {
            return string.Format("Data Source={0};Version=3;", PathToDatabase());
        }

		/// <summary>
		/// Opens the connection it is given, creates the table and closes it again, so the same
		/// connection can be reopened by the next builder. CREATE TABLE has no IF NOT EXISTS, so
		/// this only succeeds on a file that lacks the table. Lat and Lng are stored as text, zoom
		/// levels as doubles.
		/// </summary>
		void MakeTableLocation(SqliteConnection connection)
		{
			connection.Open();
			SqliteCommand sqlcommand = connection.CreateCommand();
            sqlcommand.CommandText = "CREATE TABLE " + dbTableLocation + " (ID INTEGER PRIMARY KEY AUTOINCREMENT, "
            + "Name ntext, Address ntext, Lat ntext, Lng ntext, ZoomLevel1 double, ZoomLevel2 double);";
			sqlcommand.ExecuteNonQuery();
			connection.Close();

		}

		/// <summary>
		/// Holds the app settings; GetOptions reads only the first row it gets back, so one row is
		/// all that is used.
		/// </summary>
		void MakeTableOptions(SqliteConnection connection)
		{
			connection.Open();
			SqliteCommand sqlcommand = connection.CreateCommand();
            sqlcommand.CommandText = "CREATE TABLE " + dbTableOptions + " (ID INTEGER PRIMARY KEY AUTOINCREMENT, "
            + "MapType integer, PlayMode integer, Units integer, ZoomLevel1 double, ZoomLevel2 double, Hole integer);";
			sqlcommand.ExecuteNonQuery();
			connection.Close();
		}

		/// <summary>
		/// LocID holds a Location row's ID. No foreign key is declared, so removing a location
		/// leaves its markers in place unless DeleteMarkers is called for that ID.
		/// </summary>
		void MakeTableMarkers(SqliteConnection connection)
		{
			connection.Open();
			SqliteCommand sqlcommand = connection.CreateCommand();
            sqlcommand.CommandText = "CREATE TABLE " + dbTableMarkers + " (ID INTEGER PRIMARY KEY AUTOINCREMENT, "
            + "LocID integer, MarkerID integer, Comment ntext, Color integer, Lat ntext, Lng ntext );";
			sqlcommand.ExecuteNonQuery();
			connection.Close();
		}


		/// <summary>
		/// Checks only that the file is present, not that the tables inside it exist.
		/// </summary>
		public bool DoesDataBaseExist()
		{
			return File.Exists(PathToDatabase());
		}

		/// <summary>
		/// Removes the whole file, and with it every location, marker and setting; does nothing
		/// when there is no file.
		/// </summary>
		public void DeleteDataBase()
		{
			if (DoesDataBaseExist())
				File.Delete(PathToDatabase());
		}

        //inject test data
        public void CreateNewDatabase()
		{
            SqliteConnection.CreateFile(PathToDatabase());

			// This connection is only used by the three table builders; every insert below opens a
			// connection of its own.
			SqliteConnection conn = new SqliteConnection(GetConnectionStr());

			// Tables must exist before the inserts that follow, so this order matters.
			MakeTableLocation(conn);
			MakeTableOptions(conn);
			MakeTableMarkers(conn);

            DBOptions opt = new DBOptions();
            opt.MapType = 1;
            opt.PlayMode = 2;
            opt.Units = 3;
            opt.ZoomLevel[0] = 16;
            opt.ZoomLevel[1] = 12;
            opt.Hole = 1;
            // The single options row that GetOptions will later return.
            InsertOptions(opt);


            DBLocation loc = new DBLocation();
            loc.Name = "Ox Bow Park";
            loc.Address = "";
			loc.Lat = "";
            loc.Lng = "";
            loc.ZoomLevel[0] = 20;
            loc.ZoomLevel[1] = 18;
            InsertLocation(loc);

            // InsertLocation returns only the affected-row count, so the row is read back by name
            // to learn the ID the database assigned.
            DBLocation locTemp = GetLocationByName("Ox Bow Park");
            // One DBMarker is reused for all markers of this location. Each InsertMarker call
            // copies its current fields into a new SQL command, so editing Color, Comment, Lat and
            // Lng afterwards does not alter rows already stored, while LocID and MarkerID carry
            // over unchanged.
            DBMarker m = new DBMarker();
            m.LocID = locTemp.Id;
            m.MarkerID = 0;

            m.Color = 0;
			m.Comment = "Start";
            m.Lat = "41.6315376268322";
            m.Lng = "-85.9089395776391";
            // Color is stored as a plain integer; in SaveMarkers it comes from the marker's Type
            // cast to int.
            InsertMarker(m);

			m.Color = 3;
			m.Comment = "Finish";
            m.Lat = "41.6312504428518";
            m.Lng = "-85.9089224785566";
			InsertMarker(m);

            m.Color = 2; 
            m.Comment = "$50";
            m.Lat = "41.6310033533421";
            m.Lng = "-85.9090337902308";
            InsertMarker(m);

            m.Color = 2;
            m.Comment = "$20";
            m.Lat = "41.6313579490467";
            m.Lng = "-85.9084349870682";
            InsertMarker(m);

            m.Color = 2;
            m.Comment = "$100";
            m.Lat = "41.6311156213098";
            m.Lng = "-85.9078070148826";
            InsertMarker(m);

            m.Color = 2;
            m.Comment = "$10";
            m.Lat = "41.6309547372419";
            m.Lng = "-85.9080008044839";
            InsertMarker(m);

			m.Color = 1;
			m.Comment = "";
            m.Lat = "41.6312143568162";
            m.Lng = "-85.9091501310468";
			InsertMarker(m);

			m.Color = 1;
			m.Comment = "";
            m.Lat = "41.6312679846674";
            m.Lng = "-85.908117480576";
			InsertMarker(m);

			m.Color = 1;
			m.Comment = "";
            m.Lat = "41.6310457044511";
            m.Lng = "-85.908363237977";
			InsertMarker(m);

			m.Color = 1;
			m.Comment = "";
            m.Lat = "41.6308324450338";
            m.Lng = "-85.9084564447403";
			InsertMarker(m);

			m.Color = 3;
			m.Comment = "";
            m.Lat = "41.6306873480353";
            m.Lng = "-85.9077798575163";
			InsertMarker(m);

			m.Color = 3;
			m.Comment = "";
            m.Lat = "41.6310825423753";
            m.Lng = "-85.9087209776044";
			InsertMarker(m);

			m.Color = 2;
			m.Comment = "";
            m.Lat = "41.6306151753133";
            m.Lng = "-85.9080779179931";
			InsertMarker(m);

			m.Color = 0;
			m.Comment = "";
            m.Lat = "41.6309983413747";
            m.Lng = "-85.9092245623469";
			InsertMarker(m);

			m.Color = 0;
			m.Comment = "";
            m.Lat = "41.630842468994";
            m.Lng = "-85.9088805690408";
			InsertMarker(m);

			m.Color = 0;
			m.Comment = "";
            m.Lat = "41.6313078296308";
            m.Lng = "-85.9086468815804";
			InsertMarker(m);

			m.Color = 0;
			m.Comment = "";
            m.Lat = "41.6314987843966";
            m.Lng = "-85.9084604680538";
			InsertMarker(m);

            // A fresh DBLocation is needed because the earlier one still holds the first
            // location's values.
            loc = new DBLocation();
            loc.Name = "Goshen USA";
            loc.Address = "";
            loc.Lat = "";
            loc.Lng = "";
            loc.ZoomLevel[0] = 16;
            loc.ZoomLevel[1] = 5;
            InsertLocation(loc);

            // Read back again to learn this location's ID, the same way as for the first location.
            locTemp = GetLocationByName("Goshen USA");
            // Here a new DBMarker is built for each row; the stored result is the same as reusing
            // one object, since every field is set before each insert.
            m = new DBMarker();
            m.LocID = locTemp.Id;
            m.MarkerID = 0;
            m.Color = 2;
            m.Comment = "";
            m.Lat = "43.854536";
            m.Lng = "-72.99906";
            InsertMarker(m);

            m = new DBMarker();
            m.LocID = locTemp.Id;
            m.MarkerID = 0;
            m.Color = 2;
            m.Comment = "";
            m.Lat = "43.3011531";
            m.Lng = "-72.1480058";
            InsertMarker(m);

            m = new DBMarker();
            m.LocID = locTemp.Id;
            m.MarkerID = 0;
            m.Color = 2;
            m.Comment = "";
            m.Lat = "42.4407187";
            m.Lng = "-72.7993986";
            InsertMarker(m);

            m = new DBMarker();
            m.LocID = locTemp.Id;
            m.MarkerID = 0;
            m.Color = 2;
            m.Comment = "";
            m.Lat = "41.8315187";
            m.Lng = "-73.2248946";
            InsertMarker(m);

            m = new DBMarker();
            m.LocID = locTemp.Id;
            m.MarkerID = 0;
            m.Color = 2;
            m.Comment = "";
            m.Lat = "41.4020382";
            m.Lng = "-74.3243191";
            InsertMarker(m);

            m = new DBMarker();
            m.LocID = locTemp.Id;
            m.MarkerID = 0;
            m.Color = 2;
            m.Comment = "";
            m.Lat = "39.141395";
            m.Lng = "-74.8533868";
            InsertMarker(m);

            m = new DBMarker();
            m.LocID = locTemp.Id;
            m.MarkerID = 0;
            m.Color = 2;
            m.Comment = "";
            m.Lat = "37.9870728";
            m.Lng = "-79.4978196";
            InsertMarker(m);

            m = new DBMarker();
            m.LocID = locTemp.Id;
            m.MarkerID = 0;
            m.Color = 2;
            m.Comment = "";
            m.Lat = "41.5822716";
            m.Lng = "-85.8344383";
            InsertMarker(m);

            m = new DBMarker();
            m.LocID = locTemp.Id;
            m.MarkerID = 0;
            m.Color = 2;
            m.Comment = "";
            m.Lat = "39.2333935";
            m.Lng = "-84.1613239";
            InsertMarker(m);

            m = new DBMarker();
            m.LocID = locTemp.Id;
            m.MarkerID = 0;
            m.Color = 2;
            m.Comment = "";
            m.Lat = "38.403318";
            m.Lng = "-85.5830772";
            InsertMarker(m);

            m = new DBMarker();
            m.LocID = locTemp.Id;
            m.MarkerID = 0;
            m.Color = 2;
            m.Comment = "";
            m.Lat = "31.7229352";
            m.Lng = "-86.1182882";
            InsertMarker(m);

            m = new DBMarker();
            m.LocID = locTemp.Id;
            m.MarkerID = 0;
            m.Color = 2;
            m.Comment = "";
            m.Lat = "36.1011886";
            m.Lng = "-93.9913099";
            InsertMarker(m);

            m = new DBMarker();
            m.LocID = locTemp.Id;
            m.MarkerID = 0;
            m.Color = 2;
            m.Comment = "";
            m.Lat = "43.3096385";
            m.Lng = "-112.083304";
            InsertMarker(m);

            m = new DBMarker();
            m.LocID = locTemp.Id;
            m.MarkerID = 0;
            m.Color = 2;
            m.Comment = "";
            m.Lat = "39.9530088";
            m.Lng = "-111.9007716";
            InsertMarker(m);

            m = new DBMarker();
            m.LocID = locTemp.Id;
            m.MarkerID = 0;
            m.Color = 2;
            m.Comment = "";
            m.Lat = "36.3510616";
            m.Lng = "-119.4201204";
            InsertMarker(m);
		
		}

        /// <summary>
        /// Runs one query for all locations, then one marker query per location, and reports only
        /// the marker count. With the seed data this gives two entries in name order: Goshen USA
        /// with 15 markers, then Ox Bow Park with 17.
        /// </summary>
        public List<PointOfInterest> GetPOI()
        {
            List<PointOfInterest> poiList = new List<PointOfInterest>();
            List<DBLocation> locL = GetAllLocations();
            for (int i = 0; i < locL.Count; i++)
            {
				List<DBMarker> markerL = GetAllMarkers(locL[i].Id);
                poiList.Add(new PointOfInterest(locL[i].Name, locL[i].Address, locL[i].Lat, locL[i].Lng, markerL.Count));
            }

            return poiList;
        }

        /// <summary>
        /// Replaces the whole marker set of a location named locName. If the name exists, its
        /// markers are deleted and its zoom levels updated before the new markers go in; if it does
        /// not, the location is created with empty address and coordinates. Name matching follows
        /// GetLocationByName, so a different letter case finds the same row.
        /// </summary>
        public void SaveMarkers(string locName, List<MyMarker> markers, float zoom1, float zoom2)
        {
            DBLocation temp = GetLocationByName(locName);
            if (temp == null)
            {
                //  no such Location
                temp = new DBLocation();
                temp.Name = locName;
                temp.Address = "";
                temp.Lat = "";
                temp.Lng = "";
                temp.ZoomLevel[0] = zoom1;
                temp.ZoomLevel[1] = zoom2;
                InsertLocation(temp);
                // This reads the row back to learn the ID that the database assigned. A blank name
                // inserts no row, and then nothing is saved.
                temp = GetLocationByName(locName);
                if (temp == null)
                    return;
            }
            else
            {
                //  No dupes of location
                DeleteMarkers(temp.Id);
                temp.ZoomLevel[0] = zoom1;
                temp.ZoomLevel[1] = zoom2;
                UpdateLocation(temp);
            }

            // add new markers
            SqliteConnection conn = new SqliteConnection(GetConnectionStr());
            conn.Open(); // open here, more performant.
            // A single DBMarker is reused across the loop; every field is reassigned on each pass,
            // so nothing leaks from one marker to the next.
            DBMarker tMarker = new DBMarker();

            for (int i = 0; i < markers.Count; i++)
            {
                // temp.Id is the ID of the row found or just inserted, which ties each marker to
                // this location.
                tMarker.LocID = temp.Id;
                tMarker.Color = (int)markers[i].Type;            //  convert  XamarinColorIcon cast to Int.
                tMarker.Comment = markers[i].Title;
                tMarker.Lat = markers[i].M.Position.Latitude.ToString();
                tMarker.Lng = markers[i].M.Position.Longitude.ToString();
                // MarkerID is always written as 0 here, as in the seed data.
                tMarker.MarkerID = 0;

                InsertMarker(tMarker, conn); // supply open connection for this.
            }
            conn.Close();
        }

        /// <summary>
        /// Returns every marker whose LocID equals the given ID, or an empty list when there are
        /// none. Each column is read as text and parsed back to its type, so a row with a
        /// non-numeric ID, LocID, MarkerID or Color throws a FormatException.
        /// </summary>
        public List<DBMarker> GetAllMarkers(long LocID)
        {
            List<DBMarker> MarkerList = new List<DBMarker>();

            SqliteConnection conn = new SqliteConnection(GetConnectionStr());
            conn.Open();
            SqliteCommand sqlcommand = conn.CreateCommand();
            sqlcommand.CommandText = "SELECT * FROM " + dbTableMarkers + " WHERE LocID = " + LocID + ";";

            SqliteDataReader reader = sqlcommand.ExecuteReader();
            if (reader.HasRows)
            {
                MarkerList.Clear();
            }

            while (reader.Read())
            {
                DBMarker temp = new DBMarker();
                temp.Id = long.Parse(reader["ID"].ToString());
                temp.LocID = long.Parse(reader["LocID"].ToString());
                temp.MarkerID = int.Parse(reader["MarkerID"].ToString());
				temp.Comment = reader["Comment"].ToString();
				temp.Color = int.Parse(reader["Color"].ToString());
                temp.Lat = reader["Lat"].ToString();
                temp.Lng = reader["Lng"].ToString();
                MarkerList.Add(temp);

            }

            conn.Close();
            return MarkerList;
        }

        /// <summary>
        /// Returns every location sorted by Name. SQLite's default binary collation makes this sort
        /// case-sensitive, so "Zoo" comes before "apple".
        /// </summary>
        public List<DBLocation> GetAllLocations()
        {
			List<DBLocation> LocationList = new List<DBLocation>();

			SqliteConnection conn = new SqliteConnection(GetConnectionStr());
			conn.Open();
			SqliteCommand sqlcommand = conn.CreateCommand();
			sqlcommand.CommandText = "SELECT * FROM " + dbTableLocation + " ORDER BY Name;";

			SqliteDataReader reader = sqlcommand.ExecuteReader();

			while (reader.Read())
			{
				DBLocation temp = new DBLocation();

				temp.Id = long.Parse(reader["ID"].ToString());
				temp.Name = reader["Name"].ToString();
				temp.Address = reader["Address"].ToString();
				temp.Lat = reader["Lat"].ToString();
				temp.Lng = reader["Lng"].ToString();
                // The zoom columns are declared double but are parsed into floats through their
                // text form.
                temp.ZoomLevel[0] = float.Parse(reader["ZoomLevel1"].ToString());
                temp.ZoomLevel[1] = float.Parse(reader["ZoomLevel2"].ToString());

				LocationList.Add(temp);
			}

			conn.Close();
			return LocationList;
        }


        //  Options table:
        public int InsertOptions(DBOptions opt)
        {
            if (opt == null)
                return 0;
            SqliteConnection conn = new SqliteConnection(GetConnectionStr());
            conn.Open();
            SqliteCommand sqlcommand = conn.CreateCommand();
            sqlcommand.CommandText = "INSERT INTO " + dbTableOptions +
            " (MapType, PlayMode, Units, ZoomLevel1, ZoomLevel2, Hole) VALUES ("
             + opt.MapType.ToString()+ ", " + opt.PlayMode.ToString() + ", " + opt.Units.ToString() + ", "
             + opt.ZoomLevel[0].ToString(CultureInfo.InvariantCulture) + ", " + opt.ZoomLevel[1].ToString(CultureInfo.InvariantCulture) + ", " + opt.Hole.ToString() + ");";
            int iResult = sqlcommand.ExecuteNonQuery();
            conn.Close();
            return iResult;
        }
        
        /// <summary>
        /// Rewrites every column of the row whose ID equals opt.Id, so opt should come from
        /// GetOptions. If no row has that ID nothing changes and 0 is returned.
        /// </summary>
        public int UpdateOptions(DBOptions opt)
        {
            if (opt == null)
                return 0;
                SqliteConnection conn = new SqliteConnection(GetConnectionStr());
                conn.Open();

                SqliteCommand sqlcommand = conn.CreateCommand();
                sqlcommand.CommandText = "UPDATE " + dbTableOptions + " SET MapType =  " + opt.MapType.ToString()
                + ", PlayMode =  " + opt.PlayMode.ToString()
                + ", Units =  " + opt.Units.ToString()
                + ", ZoomLevel1 =  " + opt.ZoomLevel[0].ToString(CultureInfo.InvariantCulture)
                + ", ZoomLevel2 =  " + opt.ZoomLevel[1].ToString(CultureInfo.InvariantCulture)
                + ", Hole =  " + opt.Hole.ToString()
                + " WHERE ID = " + opt.Id + ";";
                int iResult = sqlcommand.ExecuteNonQuery();
                conn.Close();
                return iResult;
        }

        /// <summary>
        /// Returns the first row the query yields, or null when the table is empty. There is no
        /// ORDER BY, so if several rows exist, which one counts as first is up to SQLite.
        /// </summary>
        public DBOptions GetOptions()
        {

            SqliteConnection conn = new SqliteConnection(GetConnectionStr());
            conn.Open();
            SqliteCommand sqlcommand = conn.CreateCommand();
            sqlcommand.CommandText = "SELECT * FROM " + dbTableOptions + ";";

            SqliteDataReader reader = sqlcommand.ExecuteReader();
            if (reader.HasRows == true)
            {
                while (reader.Read())
                {
                    DBOptions temp = new DBOptions();
					temp.Id = long.Parse(reader["ID"].ToString());
                    temp.MapType = int.Parse(reader["MapType"].ToString());
					temp.PlayMode = int.Parse(reader["PlayMode"].ToString());
					temp.Units = int.Parse(reader["Units"].ToString());                 
                    temp.ZoomLevel[0] = float.Parse(reader["ZoomLevel1"].ToString());
                    temp.ZoomLevel[1] = float.Parse(reader["ZoomLevel2"].ToString());
					temp.Hole = int.Parse(reader["Hole"].ToString());

                    // The connection is closed before returning from inside the loop, because the
                    // close at the end is skipped on this path.
                    conn.Close();
                    return temp;
                }
            }
            conn.Close();
            return null;
        }

		/// <summary>
		/// A name that is empty or only whitespace inserts nothing and returns 0; otherwise 1.
		/// Name, Address, Lat and Lng are trimmed and bound as parameters, so none of them may be
		/// null.
		/// </summary>
		public int InsertLocation(DBLocation L)
		{
            if (L.Name.Trim() == "")
                return 0;
				SqliteConnection conn = new SqliteConnection(GetConnectionStr());
				conn.Open();
				SqliteCommand sqlcommand = conn.CreateCommand();
                sqlcommand.CommandText = "INSERT INTO " + dbTableLocation + " (Name, Address, Lat, Lng, ZoomLevel1, ZoomLevel2) VALUES ("
					+ "@Name, @Address, @Lat, @Lng,  " 
                    + L.ZoomLevel[0].ToString(CultureInfo.InvariantCulture) + ",  " + L.ZoomLevel[1].ToString(CultureInfo.InvariantCulture) + ");";
				sqlcommand.Parameters.AddWithValue("@Name", L.Name.Trim());
				sqlcommand.Parameters.AddWithValue("@Address", L.Address.Trim());
				sqlcommand.Parameters.AddWithValue("@Lat", L.Lat.Trim());
				sqlcommand.Parameters.AddWithValue("@Lng", L.Lng.Trim());
				int iResult = sqlcommand.ExecuteNonQuery();
				conn.Close();
				return iResult;
		}

		/// <summary>
		/// Finds the row by L.Id and overwrites all its fields, including the name. A blank name
		/// returns 0 without touching the row, and an ID that matches no row also returns 0.
		/// </summary>
		public int UpdateLocation(DBLocation L)
		{
            if (L.Name.Trim() == "")
                return 0;
				SqliteConnection conn = new SqliteConnection(GetConnectionStr());
				conn.Open();

				SqliteCommand sqlcommand = conn.CreateCommand();
				sqlcommand.CommandText = "UPDATE " + dbTableLocation + " SET Name = @Name, Address = @Address, Lat = @Lat, Lng = @Lng"
                    + ", ZoomLevel1 = " + L.ZoomLevel[0].ToString(CultureInfo.InvariantCulture) + ", ZoomLevel2 = " + L.ZoomLevel[1].ToString(CultureInfo.InvariantCulture) 
                    + " WHERE ID = " + L.Id + ";";
				sqlcommand.Parameters.AddWithValue("@Name", L.Name.Trim());
				sqlcommand.Parameters.AddWithValue("@Address", L.Address.Trim());
				sqlcommand.Parameters.AddWithValue("@Lat", L.Lat.Trim());
				sqlcommand.Parameters.AddWithValue("@Lng", L.Lng.Trim());
				int iResult = sqlcommand.ExecuteNonQuery();
				conn.Close();
				return iResult;
		}

		/// <summary>
		/// The row is removed by L.Id; the name is only checked for being blank, which returns 0.
		/// Markers that point at this ID are not removed.
		/// </summary>
		public int DeleteLocation(DBLocation L)
		{
            if (L.Name.Trim() == "")
                return 0;
				SqliteConnection conn = new SqliteConnection(GetConnectionStr());
				conn.Open();
				SqliteCommand sqlcommand = conn.CreateCommand();
				sqlcommand.CommandText = "DELETE FROM " + dbTableLocation + " WHERE ID = " + L.Id + ";";
				int iResult = sqlcommand.ExecuteNonQuery();
				conn.Close();
				return iResult;

		}

		/// <summary>
		/// Case-insensitive: SQLite's UPPER folds the column and the argument alike (ASCII letters
		/// only, so other letters must match exactly). If several rows match, only the first is
		/// returned. A blank name or no match returns null.
		/// </summary>
		public DBLocation GetLocationByName(string name)
		{
            // Whitespace-only input counts as blank; this also keeps SaveMarkers from creating
            // unnamed locations.
            if (name.Trim() == "")
                return null;
			SqliteConnection conn = new SqliteConnection(GetConnectionStr());
			conn.Open();
			SqliteCommand sqlcommand = conn.CreateCommand();
            sqlcommand.CommandText = "SELECT * FROM " + dbTableLocation + " WHERE UPPER(Name)=UPPER(@Name);";
            sqlcommand.Parameters.AddWithValue("@Name", name.Trim());

			SqliteDataReader reader = sqlcommand.ExecuteReader();
            if (reader.HasRows == true)
            {
				while (reader.Read())
				{
					DBLocation temp = new DBLocation();

					temp.Id = long.Parse(reader["ID"].ToString());
					temp.Name = reader["Name"].ToString();
					temp.Address = reader["Address"].ToString();
					temp.Lat = reader["Lat"].ToString();
					temp.Lng = reader["Lng"].ToString();
					temp.ZoomLevel[0] = float.Parse(reader["ZoomLevel1"].ToString());
					temp.ZoomLevel[1] = float.Parse(reader["ZoomLevel2"].ToString());

					// Closed here because the return skips the close after the loop.
					conn.Close();
					return temp;
				}

            }
            conn.Close();
            return null;
		}


        /// <summary>
        /// Expects conn to be open already and leaves it open, so the caller can run many inserts
        /// before closing it once. Comment, Lat and Lng are trimmed and bound as parameters and
        /// must be non-null; the numeric fields are written into the SQL text.
        /// </summary>
        public int InsertMarker(DBMarker m, SqliteConnection conn)
        {
            SqliteCommand sqlcommand = conn.CreateCommand();
            sqlcommand.CommandText = "INSERT INTO " + dbTableMarkers +
            " (LocID, MarkerID, Comment, Color, Lat, Lng) VALUES ("
            + m.LocID.ToString() + ", " + m.MarkerID.ToString() + ", @Comment, " 
            + m.Color.ToString() + ", @Lat, @Lng);";
            sqlcommand.Parameters.AddWithValue("@Comment", m.Comment.Trim());
            sqlcommand.Parameters.AddWithValue("@Lat", m.Lat.Trim());
            sqlcommand.Parameters.AddWithValue("@Lng", m.Lng.Trim());

            int iResult = sqlcommand.ExecuteNonQuery();
            return iResult;
        }

        /// <summary>
        /// Stand-alone form of the insert above, writing the same SQL but opening and closing its
        /// own connection for a single row.
        /// </summary>
        public int InsertMarker(DBMarker m)
        {

			SqliteConnection conn = new SqliteConnection(GetConnectionStr());
			conn.Open();
			SqliteCommand sqlcommand = conn.CreateCommand();
			sqlcommand.CommandText = "INSERT INTO " + dbTableMarkers +
			" (LocID, MarkerID, Comment, Color, Lat, Lng) VALUES ("
			+ m.LocID.ToString() + ", " + m.MarkerID.ToString() + ", @Comment, " 
            + m.Color.ToString() + ", @Lat, @Lng);";
			sqlcommand.Parameters.AddWithValue("@Comment", m.Comment.Trim());
			sqlcommand.Parameters.AddWithValue("@Lat", m.Lat.Trim());
			sqlcommand.Parameters.AddWithValue("@Lng", m.Lng.Trim());
            int iResult = sqlcommand.ExecuteNonQuery();
			conn.Close();
            return iResult;
        }

        /// <summary>
        /// Overwrites every column of the row with m.Id, including LocID, so changing LocID moves
        /// the marker to another location. Returns 0 when no row has that ID.
        /// </summary>
        public int UpdateMarker(DBMarker m)
        {
			SqliteConnection conn = new SqliteConnection(GetConnectionStr());
			conn.Open();

			SqliteCommand sqlcommand = conn.CreateCommand();
			sqlcommand.CommandText = "UPDATE " + dbTableMarkers + " SET LocID = " + m.LocID.ToString() 
				+ ", MarkerID = " + m.MarkerID.ToString() + ", Comment = @Comment, Color =  " 
                + m.Color.ToString() + ", Lat = @Lat, Lng = @Lng" 
                + " WHERE ID = " + m.Id + ";";
			sqlcommand.Parameters.AddWithValue("@Comment", m.Comment.Trim());
			sqlcommand.Parameters.AddWithValue("@Lat", m.Lat.Trim());
			sqlcommand.Parameters.AddWithValue("@Lng", m.Lng.Trim());
			int iResult = sqlcommand.ExecuteNonQuery();
			conn.Close();
			return iResult;
        }

        /// <summary>
        /// Removes the one row whose ID equals m.Id; the other fields of m are ignored.
        /// </summary>
        public int DeleteMarker(DBMarker m)
        {
			SqliteConnection conn = new SqliteConnection(GetConnectionStr());
			conn.Open();
			SqliteCommand sqlcommand = conn.CreateCommand();
            sqlcommand.CommandText = "DELETE FROM " + dbTableMarkers + " WHERE ID = " + m.Id + ";";
			int iResult = sqlcommand.ExecuteNonQuery();
			conn.Close();
			return iResult;
        }

        /// <summary>
        /// Removes every marker of one location and returns how many rows went; SaveMarkers calls
        /// it before writing the replacement set.
        /// </summary>
        public int DeleteMarkers(long locID)
        {
			SqliteConnection conn = new SqliteConnection(GetConnectionStr());
			conn.Open();
			SqliteCommand sqlcommand = conn.CreateCommand();
            sqlcommand.CommandText = "DELETE FROM " + dbTableMarkers + " WHERE LocID = " + locID.ToString() + ";";
			int iResult = sqlcommand.ExecuteNonQuery();
			conn.Close();
			return iResult;
        }


	}
}

/*
 * Drives whole races end to end. Each test sets up a race with Cloud.Race and Cloud.Upload, then
 * feeds a Phone a script of commands: typing, clicks, GPS fixes, waits, network off and screen
 * dumps. It then checks the run's captured screens, views, markers, dialogs and sound lines. A
 * second Run on the same Phone acts as a restart and sees the MLrace.db and init.dat left in its
 * Home by the first. Some tests read that database with Sqlite or write init.dat directly, and two
 * exercise the Azure upload and the shuffle helpers without a phone.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Mono.Data.Sqlite;
using Xunit;

namespace MapRace.Tests
{
    public class RaceTests
    {
        /// <summary>
        /// Builds three markers: the first two lie close together at 41.6315,-85.9089 and
        /// 41.6312,-85.9085, and the third lies 0.0015 degrees of latitude further south. The
        /// parameter first sets the first marker's comment, the second's is x, and the third gets
        /// none.
        /// </summary>
        static MyMarker[] ThreeMarkers(string first = "")
        {
            return new[]
            {
                Cloud.Marker(41.6315, -85.9089, eMarkerType.PIN1, first),
                Cloud.Marker(41.6312, -85.9085, eMarkerType.PIN2, "x"),
                Cloud.Marker(41.6300, -85.9070, eMarkerType.PIN3),
            };
        }

        // Ann Lee joins the race, then the phone goes on with the commands given
        static string[] Join(Supervisor race, params string[] then)
        {
            // The trailing wait 3 gives the join time to finish before the commands in then run;
            // the password comes from the race itself, while starters in these tests type pw1.
            return new[] { "text editName " + race.RaceName, "text editPlayerPassword " + race.PlayerPW,
                "text editYourName Ann", "text editLastName Lee", "click Join Race", "wait 3" }.Concat(then).ToArray();
        }

        [Fact]
        public void RaceStarterDownloadsAndStartsTheRaceThatPlayersThenJoin()
        {
            var race = Cloud.Race("start");
            Cloud.Upload(race, ThreeMarkers());
            var player = new Phone();
            // not started yet: its time has run out since the start of time
            Assert.Contains("Initialization Failed!", player.Run(Join(race, "screen")).Text);

            // the starter starts another race first, then this one on the same phone
            var first = Cloud.Race("first");
            Cloud.Upload(first, ThreeMarkers());
            var starter = new Phone();
            // Download Race then Start Race is done for two races on one phone, so the second
            // download must replace the first without any error dialog; the assert below allows
            // only the Player dialog.
            var run = starter.Run("text editName " + first.RaceName, "text editPlayerPassword pw1", "click Download Race", "wait 3",
                "click Start Race", "wait 3", "text editName " + race.RaceName, "click Download Race", "wait 3",
                "click Start Race", "wait 3", "screen");
            Assert.Equal(new[] { "dialog \"Player\"" }, run.Dialogs());

            // After the start, the join on the earlier phone succeeds: trumpet.wav plays, none of
            // the three markers is found yet and no dialog stays open.
            run = player.Run(Join(race, "screen"));
            Assert.Contains("plays trumpet.wav", run.Text);
            Assert.Contains("\"F: 0 of 3\"", run.View("foundText"));
            Assert.Equal(3, run.Markers().Count);
            Assert.Empty(run.Dialogs());
        }

        [Fact]
        public void RaceStarterIsToldWhatIsWrong()
        {
            // Each error lands on its own screen dump and click OK dismisses it, so View indexes
            // 0, 1 and 2 pick the messages for no race typed, an unknown race name and no network.
            var run = new Phone().Run("click Start Race", "screen", "click OK",
                "text editName no such race", "text editPlayerPassword pw1", "click Download Race", "wait 3", "screen", "click OK",
                "network off", "click Download Race", "screen");
            Assert.Contains("\"No Race Selected!\"", run.View("lblMessage", 0));
            Assert.Contains("\"No Race to download!  Check your typing and try again\"", run.View("lblMessage", 1));
            Assert.Contains("\"No network connection. Ensure GPS and data are turned on\"", run.View("lblMessage", 2));
        }

        [Fact]
        public void AFailedUploadOfTheStartedRaceIsShown()
        {
            var race = Cloud.Race("upload");
            Cloud.Upload(race, ThreeMarkers());
            var starter = new Phone();
            starter.Run("text editName " + race.RaceName, "text editPlayerPassword pw1", "click Download Race", "wait 3");
            // storage that refuses this device's key
            starter.Storage = "DefaultEndpointsProtocol=http;AccountName=devstoreaccount1;AccountKey=AAAA;"
                + "BlobEndpoint=http://127.0.0.1:10000/devstoreaccount1;";
            // The race is already downloaded, so with the new Storage only the upload done by
            // Start Race can fail.
            var run = starter.Run("longclick btnME", "click Player", "click Start Race", "wait 3", "screen");
            Assert.Contains("\"Error Uploading Race!\"", run.View("lblMessage"));
        }

        [Fact]
        public void JoinShufflesTheCommentsOfARandomSequenceRace()
        {
            var race = Cloud.Race("shuffle");
            // Eight markers with comments c0 to c7 make it unlikely that the shuffle keeps the
            // upload order; a shuffle that did keep it would fail the NotEqual assert below.
            race.RandomSeq = true;
            var markers = Enumerable.Range(0, 8).Select(i => Cloud.Marker(41.63 + i * 0.001, -85.90, eMarkerType.PIN1, "c" + i)).ToList();
            // Started now, so the remaining time read moments later is still in its first minute
            // under the hour.
            Cloud.Upload(race, markers, DateTime.Now);
            var phone = new Phone();
            var run = phone.Run(Join(race, "screen"));
            Assert.Equal(8, run.Markers().Count);
            Assert.Contains("Remaining: 00:59:", run.View("remainingText"));

            var comments = new List<string>();
            // Reads the phone's own race database: comments in ID order must be a reordering of c0
            // to c7, and the stored RndSeq reads 0.
            using (var conn = new SqliteConnection("Data Source=" + Path.Combine(phone.Home, "MLrace.db") + ";Version=3;"))
            {
                conn.Open();
                var cmd = conn.CreateCommand();
                cmd.CommandText = "SELECT Comment FROM Markers ORDER BY ID";
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read()) comments.Add(reader.GetString(0));
                cmd.CommandText = "SELECT RndSeq FROM Race";
                Assert.Equal(0L, Convert.ToInt64(cmd.ExecuteScalar()));
            }
            Assert.NotEqual(markers.Select(m => m.Title), comments);
            // Same sorted set means the comments were moved among markers without any being lost
            // or duplicated.
            Assert.Equal(markers.Select(m => m.Title).OrderBy(c => c), comments.OrderBy(c => c));
        }

        [Fact]
        public void JoinFailuresShowWhy()
        {
            var expired = Cloud.Race("expired");
            // Started two hours ago, so its time has run out and joining it fails with
            // Initialization Failed!
            Cloud.Upload(expired, ThreeMarkers(), DateTime.Now.AddHours(-2));
            var phone = new Phone();
            // One phone runs three joins in a row: an unknown race, the expired race, then the
            // expired race again after reopening the Player dialog and turning the network off;
            // each failure is dismissed with OK, so the screens line up as 0, 1 and 2.
            var run = phone.Run(Join(Cloud.Race("unknown"), "screen", "click OK")
                .Concat(Join(expired, "screen", "click OK", "longclick btnME", "click Player", "network off"))
                .Concat(Join(expired, "screen")).ToArray());
            Assert.Contains("\"No Race to download!  Check your typing and try again\"", run.View("lblMessage", 0));
            Assert.Equal("dialog \"Player\"", run.Dialogs(0)[0]);
            Assert.Contains("\"Initialization Failed!\"", run.View("lblMessage", 1));
            Assert.Contains("\"No network connection. Ensure GPS and data are turned on\"", run.View("lblMessage", 2));
            Assert.Equal("dialog \"Player\"", run.Dialogs(2)[0]);
            // None of the failed joins may leave a race database behind.
            Assert.False(File.Exists(Path.Combine(phone.Home, "MLrace.db")));
        }

        [Fact]
        public void PlayingFindsMarkersNearTheFixAndZoomsAsAsked()
        {
            var race = Cloud.Race("play");
            Cloud.Upload(race, ThreeMarkers(), DateTime.Now);
            // The fix 41.63121,-85.90851 is 0.00001 degrees from the second marker on each axis,
            // close enough to find it, which plays cash.wav and makes the count F: 1 of 3.
            var run = new Phone().Run(Join(race, "gps 41.63121 -85.90851", "wait 2", "screen", "click foundText", "screen",
                "click btnM3", "screen", "click btnM1", "screen", "click btnME", "screen", "click btnME", "screen"));
            Assert.Contains("plays cash.wav", run.Text);
            Assert.Contains("\"F: 1 of 3\"", run.View("foundText", 0));
            // Already on the first screen the found marker is no longer drawn in blue (hue 240),
            // and exactly three polylines are drawn.
            Assert.DoesNotContain("41.631200,-85.908500 hue=240", run.Screens[0]);
            Assert.Equal(3, run.Screens[0].Split('\n').Count(l => l.StartsWith("  polyline")));
            // the found label shows found markers in orange
            Assert.Contains("41.631200,-85.908500 hue=30", run.Screens[1]);
            // M3 frames ME and the closest marker not found, M1 all markers, ME cycles the zoom levels
            Assert.EndsWith("camera=41.631405,-85.908705 zoom=21.0", run.Map(2));
            // After M1 the longitude -85.907950 is the midpoint of the markers' span from -85.9089
            // to -85.9070; after M3 the longitude -85.908705 lies halfway between the fix's
            // -85.90851 and the nearest unfound marker's -85.9089.
            Assert.EndsWith("camera=41.630911,-85.907950 zoom=19.3", run.Map(3));
            // Both ME presses centre on the fix itself and step the zoom from 13.0 to 17.0.
            Assert.EndsWith("camera=41.631210,-85.908510 zoom=13.0", run.Map(4));
            Assert.EndsWith("camera=41.631210,-85.908510 zoom=17.0", run.Map(5));
        }

        [Fact]
        public void InASequenceOnlyTheCurrentMarkerShowsAndAFindMovesOn()
        {
            // a time limit with a fraction, made and played on phones that write it "60,5"
            var race = Cloud.Race("sequence", 60.5);
            // Only the current marker of the sequence is drawn.
            race.MakeSequential = true;
            var culture = CultureInfo.CurrentCulture;
            // Uploading under de-DE writes 60.5 with a comma; the finally puts the thread's
            // previous culture back, so later code does not format numbers the German way.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try { Cloud.Upload(race, ThreeMarkers(), DateTime.Now); }
            finally { CultureInfo.CurrentCulture = culture; }
            // On the first screen only the first marker is shown, in green (hue 120); the fix on
            // it finds it, and the next screen shows the second marker, labelled "2, x", in blue
            // while the first is gone.
            var run = new Phone { Culture = "de_DE.UTF-8" }.Run(Join(race, "screen", "gps 41.6315 -85.9089", "wait 2", "screen"));
            Assert.Equal(new[] { "  marker m3 \"\" 41.631500,-85.908900 hue=120" }, run.Markers(0));
            Assert.Contains("\"F: 1 of 3\"", run.View("foundText", 1));
            Assert.Contains("\"2, x\" 41.631200,-85.908500 hue=240", run.Screen);
            Assert.DoesNotContain("41.631500,-85.908900 hue=120", run.Screen);
        }

        [Fact]
        public void PointsRaceCountsPointsUntilTheTimeRunsOut()
        {
            // The 0.2 limit runs out during wait 8, so the later fix on the first marker earns
            // nothing and the totals stay where the first fix left them.
            var race = Cloud.Race("points", 0.2);
            race.SupervisorPW = "1";
            Cloud.Upload(race, ThreeMarkers(), DateTime.Now);
            var run = new Phone().Run(Join(race, "gps 41.6312 -85.9085", "wait 2", "screen",
                "wait 8", "gps 41.6315 -85.9089", "wait 2", "screen"));
            // The first fix, on the second marker, earns its 3 points, shown on btnM2 and in the
            // team total of 14.
            Assert.Contains("\"3 pts\"", run.View("btnM2", 0));
            Assert.Contains("\"P: 3 of 14\"", run.View("teamText", 0));
            Assert.Contains("\"The time for this race has expired!\"", run.View("lblMessage", 1));
            Assert.Contains("\"P: 3 of 14\"", run.View("teamText", 1));
            Assert.Contains("\"F: 1 of 3\"", run.View("foundText", 1));
        }

        [Fact]
        public void ExitRaceInThePlayerDialogEndsTheRace()
        {
            var race = Cloud.Race("exit");
            Cloud.Upload(race, ThreeMarkers(), DateTime.Now);
            var phone = new Phone();
            // Exit Race in the Player dialog ends the race, so the later fix on the second marker
            // finds nothing.
            var run = phone.Run(Join(race, "longclick btnME", "click Player", "screen", "click Exit Race",
                "gps 41.6312 -85.9085", "wait 2", "screen"));
            // On the first screen btnBeginRace is not marked gone, so it is visible.
            Assert.DoesNotContain(" gone", run.View("btnBeginRace", 0));
            Assert.Contains("\"The time for this race has expired!\"", run.View("lblMessage", 1));
            Assert.Contains("\"F: 0 of 3\"", run.View("foundText", 1));
            Assert.Contains("\"Remaining: 00:00:00\"", run.View("remainingText", 1));

            // a restart within the time limit keeps the race ended
            run = phone.Run("gps 41.6312 -85.9085", "wait 2", "screen");
            // A new Run on the same phone is a restart; no sound plays for the fix and the
            // remaining time stays at zero.
            Assert.DoesNotContain("plays", run.Text);
            Assert.Contains("\"F: 0 of 3\"", run.View("foundText"));
            Assert.Contains("\"Remaining: 00:00:00\"", run.View("remainingText"));
        }

        [Fact]
        public void TwoUploadsAtOnceEachLandInTheirOwnContainer()
        {
            // Two tags give two container names. Each temporary file holds its own container's
            // name, so a file that landed in the wrong container would show up on download.
            string[] buckets = new[] { "a", "b" }.Select(tag => Global.GetRaceName(Cloud.Race(tag).RaceName, "pw1")).ToArray();
            string[] files = buckets.Select(b => { string f = Path.GetTempFileName(); File.WriteAllText(f, b); return f; }).ToArray();
            // Both uploads run at once, and WaitAll blocks until both end.
            Task.WaitAll(Azure.UploadFile(buckets[0], files[0]), Azure.UploadFile(buckets[1], files[1]));
            foreach (string bucket in buckets)
            {
                // A Guid in N form, 32 hex digits with no dashes, gives each download a new file
                // name.
                string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                Azure.DownloadFile(bucket, copy).Wait();
                Assert.Equal(bucket, File.ReadAllText(copy));
            }
        }

        [Fact]
        public void TheShufflesMoveTheLastItemTooAndTakeAnyLength()
        {
            var ten = Enumerable.Range(0, 10).ToList();
            // Fifty shuffles of 0 to 9 must each hold the same numbers. At least one must move 9
            // from the end, which a shuffle that never touches the last slot would fail.
            var permutations = Enumerable.Range(0, 50).Select(i => ten.RandomPermutation()).ToList();
            Assert.All(permutations, p => Assert.Equal(ten, p.OrderBy(n => n)));
            Assert.Contains(permutations, p => p.Last() != 9);
            // An empty list must come back empty.
            Assert.Empty(new List<int>().RandomPermutation());

            var many = Enumerable.Range(0, 300).ToList();
            // Wait(10000) turns a shuffle that never ends into a failure after ten seconds instead
            // of a hung test run; the list must still hold 0 to 299 afterwards.
            Assert.True(Task.Run(() => many.ShuffleOld()).Wait(10000), "the shuffle of 300 items did not end");
            Assert.Equal(Enumerable.Range(0, 300), many.OrderBy(n => n));
        }

        [Fact]
        public void RestartResumesTheRaceButCleansUpAnUnfinishedJoin()
        {
            var race = Cloud.Race("resume");
            race.MakeSequential = true;
            Cloud.Upload(race, ThreeMarkers(), DateTime.Now);
            var phone = new Phone();
            // This Run joins and finds the first marker. The next Run restarts and must resume
            // without the Player dialog, count one find and show only the next marker, m0 at the
            // second position.
            phone.Run(Join(race, "gps 41.6315 -85.9089", "wait 2"));
            var run = phone.Run("wait 2", "screen");
            Assert.Empty(run.Dialogs());
            Assert.Contains("\"F: 1 of 3\"", run.View("foundText"));
            Assert.Contains("Remaining: 00:59:", run.View("remainingText"));
            Assert.Equal(new[] { "  marker m0 \"\" 41.631200,-85.908500 hue=240" }, run.Markers());

            // With init.dat rewritten to this line, the next start treats the join as unfinished:
            // it reopens the Player dialog, draws no markers and leaves no MLrace.db.
            File.WriteAllText(Path.Combine(phone.Home, "init.dat"), "player,False,Ann,0,0,pw1," + race.RaceName + ",Lee\n");
            run = phone.Run("screen");
            Assert.Equal(new[] { "dialog \"Player\"" }, run.Dialogs());
            Assert.Empty(run.Markers());
            Assert.False(File.Exists(Path.Combine(phone.Home, "MLrace.db")));
        }
    }
}

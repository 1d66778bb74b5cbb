/*
 * Scripts the options dialog reached by long-clicking btnME: saving, listing, selecting and
 * deleting courses, map type, zoom levels and units, Follow Me, Clear Markers, and the Rules and
 * Commands texts. Scripts begin with "click Cancel" to close the dialog shown at launch. Where a
 * test calls Run twice on one Phone, the second call restarts on the same Home folder and checks
 * what the first saved. The course list also holds a 17-marker Ox Bow Park entry beside the saved
 * ones.
 */
using System.Linq;
using Xunit;

namespace MapRace.Tests
{
    public class OptionsTests
    {
        [Fact]
        public void CoursesAreSavedListedSelectedAndDeleted()
        {
            var phone = new Phone();
            // Saving with no markers shows a message; after two markers are dropped, saving with a
            // name and two zooms adds [1] My Course, its marker count in brackets.
            var run = phone.Run("click Cancel", "longclick btnME", "click Save Markers", "screen", "click OK",
                "click btnM1", "tap 41.60 -85.90", "tap 41.61 -85.91", "click btnM1",
                "longclick btnME", "text editName My Course", "text txtZoom1 15", "text txtZoom2 11", "click Save Markers",
                "longclick btnME", "click Select Course", "screen");
            Assert.Contains("\"There are no markers to save\"", run.View("lblMessage", 0));
            Assert.Contains("[1] My Course (2)", run.Screen);

            // After the restart: select entry 1 and reopen options, select entry 2, then
            // long-press entry 1 and confirm its deletion.
            run = phone.Run("click Cancel", "longclick btnME", "click Select Course", "item listView1 1", "screen",
                "longclick btnME", "screen", "click Cancel",
                "longclick btnME", "click Select Course", "item listView1 2", "screen",
                "longclick btnME", "click Select Course", "longitem listView1 1", "screen", "click OK", "screen");
            // Splitting on spaces puts the position at index 5 and the hue at 6, since the two
            // leading spaces give two empty fields; this holds only while the title has no space.
            Assert.Equal(new[] { "41.600000,-85.900000 hue=120", "41.610000,-85.910000 hue=120" },
                run.Markers(0).Select(m => m.Split(' ')[5] + " " + m.Split(' ')[6]));
            // Selecting a course also fills the options with its zooms and name.
            Assert.Contains("\"15\"", run.View("txtZoom1", 1));
            Assert.Contains("\"11\"", run.View("txtZoom2", 1));
            Assert.Contains("\"My Course\"", run.View("editName", 1));
            Assert.Equal(17, run.Markers(2).Count);
            Assert.Contains("\"Delete My Course and its markers?\"", run.View("lblMessage", 3));
            Assert.Equal(new[] { "dialog \"Goto Location\"" }, run.Dialogs());
            // Deleting entry 1 moves Ox Bow Park up from [2] to [1].
            Assert.Contains("[1] Ox Bow Park (17)", run.Screen);
            Assert.DoesNotContain("My Course", run.Screen);
        }

        [Fact]
        public void FractionalZoomsUnderACommaCultureAndAccentedCourseNamesAreSaved()
        {
            // Zooms are typed with a decimal comma under LC_ALL de_DE; Café is saved once with one
            // marker and again with two.
            var phone = new Phone { Culture = "de_DE.UTF-8" };
            phone.Run("click Cancel", "click btnM1", "tap 41.60 -85.90", "click btnM1",
                "longclick btnME", "text txtZoom1 15,5", "click OK",
                "longclick btnME", "text editName Café", "text txtZoom1 14,5", "click Save Markers",
                "click btnM1", "tap 41.61 -85.91", "click btnM1", "longclick btnME", "text editName Café", "text txtZoom1 13,5", "click Save Markers");
            var run = phone.Run("click Cancel", "longclick btnME", "screen", "click Select Course", "screen", "item listView1 0",
                "longclick btnME", "screen");
            Assert.Contains("\"15,5\"", run.View("txtZoom1", 0));
            // The second save under the same name leaves one Café entry holding two markers, and
            // no entry [3] appears.
            Assert.Contains("[0] Café (2)", run.Screens[1]);
            Assert.DoesNotContain("[3]", run.Screens[1]);
            // Selecting Café brings back the zoom of its last save.
            Assert.Contains("\"13,5\"", run.View("txtZoom1"));
        }

        [Fact]
        public void MapTypeZoomLevelsAndUnitsAreSetAndKept()
        {
            var phone = new Phone();
            // Terrain, zooms 18 and 10 and meters are chosen; the second Run checks each after a
            // restart.
            var run = phone.Run("click Cancel", "longclick btnME", "check optTerrain", "text txtZoom1 18", "text txtZoom2 10", "click OK",
                "longclick btnME", "click Units", "check radioMeters", "click buttonOk", "screen");
            Assert.StartsWith("map type=terrain", run.Map());
            Assert.Contains("\"meters\"", run.View("unitsText"));
            run = phone.Run("click Cancel", "longclick btnME", "screen");
            Assert.StartsWith("map type=terrain", run.Map());
            Assert.Contains("\"meters\"", run.View("unitsText"));
            Assert.Contains(" checked", run.View("optTerrain"));
            Assert.Contains("\"18\"", run.View("txtZoom1"));
            Assert.Contains("\"10\"", run.View("txtZoom2"));
        }

        [Fact]
        public void FollowMeMovesMeWithTheFixesAndTheLocationLabelTogglesTracking()
        {
            // With Follow Me a fix moves ME and the camera; the first locationText click stops
            // tracking, so the next fix moves ME but not the camera, and the second click resumes
            // it.
            var run = new Phone().Run("click Cancel", "longclick btnME", "click Follow Me", "gps 41.6 -85.9", "screen",
                "click locationText", "gps 41.61 -85.91", "screen", "click locationText", "gps 41.62 -85.92", "screen");
            Assert.Equal(new[] { "  marker m0 \"\" 41.600000,-85.900000 hue=0 draggable" }, run.Markers(0));
            Assert.StartsWith("map type=hybrid camera=41.600000,-85.900000", run.Map(0));
            // bg #400000 while tracking, #404040 once stopped.
            Assert.Contains("bg=#400000", run.View("locationText", 0));
            Assert.Equal(new[] { "  marker m1 \"\" 41.610000,-85.910000 hue=0 draggable" }, run.Markers(1));
            Assert.StartsWith("map type=hybrid camera=41.600000,-85.900000", run.Map(1));
            Assert.Contains("bg=#404040", run.View("locationText", 1));
            Assert.StartsWith("map type=hybrid camera=41.620000,-85.920000", run.Map(2));
        }

        [Fact]
        public void ClearMarkersEmptiesTheMap()
        {
            // Two markers, ME from the tap after M1 is deselected, then Clear Markers, which
            // removes ME too.
            var run = new Phone().Run("click Cancel", "click btnM1", "tap 41.60 -85.90", "tap 41.61 -85.91", "click btnM1",
                "tap 41.62 -85.92", "longclick btnME", "click Clear Markers", "screen");
            Assert.Empty(run.Markers());
            Assert.Contains("\"Mkrs: 0\"", run.View("foundText"));
        }

        [Fact]
        public void RulesAndCommandsShowTheAssetTexts()
        {
            // Rules and Commands each open a dialog whose txtRules view holds the asset text; back
            // closes the first, and only the start of each text is checked.
            var run = new Phone().Run("click Cancel", "longclick btnME", "click Rules", "screen", "back",
                "longclick btnME", "click Commands", "screen");
            Assert.Equal(new[] { "dialog \"Rules\"" }, run.Dialogs(0));
            Assert.Contains("\"Join a race with its name and password", run.View("txtRules", 0));
            Assert.Equal(new[] { "dialog \"Commands\"" }, run.Dialogs(1));
            Assert.Contains("\"M1 to M4: tap to choose a marker colour", run.View("txtRules", 1));
        }
    }
}

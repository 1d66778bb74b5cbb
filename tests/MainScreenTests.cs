/*
 * Scripts the main map screen on the phone: marker buttons, map taps and long clicks, the ME
 * button, the marker dialog, the units and location labels, the alert shown with location off, and
 * fit-to-markers zoom and dragging. Each test runs one command list and reads the output by screen
 * index, counting the "screen" commands from zero, with no index meaning the last. A marker's
 * title is its distance from ME in the current unit, empty while no ME is set; the expected
 * numbers below trace those distances.
 */
using System.Linq;
using Xunit;

namespace MapRace.Tests
{
    public class MainScreenTests
    {
        [Fact]
        public void MarkerButtonsSelectAndDropMarkers()
        {
            var phone = new Phone();
            // Three screens: after dropping m0 with M1 selected; after deselecting M1 and a long
            // click on M2 with no fix; after a GPS fix, a long click on M2 and a tap.
            var run = phone.Run("click btnCancel", "click btnM1", "tap 41.6315 -85.9089", "screen",
                "click btnM1", "longclick btnM2", "screen",
                "gps 41.6312 -85.9085", "longclick btnM2", "tap 41.6300 -85.9080", "screen");
            // A selected marker button shows bg #008000, a deselected one #404040.
            Assert.Contains("bg=#008000", run.View("btnM1", 0));
            Assert.Equal(new[] { "  marker m0 \"\" 41.631500,-85.908900 hue=120 draggable info" }, run.Markers(0));
            Assert.Contains("\"Mkrs: 1\"", run.View("foundText", 0));
            // deselected, and no marker from a long click before a fix
            Assert.Contains("bg=#404040", run.View("btnM1", 1));
            Assert.Single(run.Markers(1));
            // a long click drops one at the fix; a tap with no button selected sets ME instead
            Assert.Contains("  marker m1 \"0.09\" 41.631200,-85.908500 hue=240 draggable", run.Markers());
            Assert.Contains("  marker m2 \"\" 41.630000,-85.908000 hue=0 draggable", run.Markers());
            Assert.Contains("\"Mkrs: 2\"", run.View("foundText"));
        }

        [Fact]
        public void MapTapsSetMeThenTheFloaterWithDistancesFromMe()
        {
            var phone = new Phone();
            // The second btnM1 click deselects, so the next tap sets ME (m1) and the one after
            // places the floater (m2).
            var run = phone.Run("click btnCancel", "click btnM1", "tap 41.6315 -85.9089", "click btnM1",
                "tap 41.6300 -85.9080", "tap 41.6310 -85.9070", "screen");
            var markers = run.Markers();
            // m0 is 0.0015 degree north and 0.0009 west of ME, about 0.167 km and 0.075 km, 0.183
            // km or 0.11 miles.
            Assert.Equal("  marker m0 \"0.11\" 41.631500,-85.908900 hue=120 draggable", markers[0]);
            Assert.Equal("  marker m1 \"\" 41.630000,-85.908000 hue=0 draggable", markers[1]);
            Assert.Equal("  marker m2 \"0.09\" 41.631000,-85.907000 hue=180 draggable info", markers[2]);
            Assert.Contains("  polyline 41.630000,-85.908000 -> 41.631000,-85.907000 color=#00ffff", run.Screen);
        }

        [Fact]
        public void MeButtonSetsMeAtTheFixThenCentresAndSelectsIt()
        {
            var phone = new Phone();
            // Screens: before any fix, after the first ME click at a fix, after a tap and an ME
            // click, and after a second ME click.
            var run = phone.Run("click btnCancel", "click btnME", "screen", "gps 41.6312 -85.9085", "click btnME", "screen",
                "tap 41.6300 -85.9080", "click btnME", "screen", "click btnME", "screen");
            // An ME click without a fix places nothing.
            Assert.Empty(run.Markers(0));
            Assert.Equal(new[] { "  marker m0 \"\" 41.631200,-85.908500 hue=0 draggable" }, run.Markers(1));
            Assert.StartsWith("map type=hybrid camera=41.631200,-85.908500 zoom=16.0", run.Map(1));
            // the tap made a floater; ME click centres on ME and selects it, a second click deselects
            Assert.StartsWith("map type=hybrid camera=41.631200,-85.908500 zoom=16.0", run.Map(2));
            Assert.Contains("bg=#ff0000", run.View("btnME", 2));
            Assert.Contains("bg=#404040", run.View("btnME", 3));
        }

        [Fact]
        public void MarkerDialogKeepsTheCommentRemovesAndGoesTo()
        {
            var phone = new Phone();
            // m0 and m1 are dropped with M1 selected, so no ME exists yet; the Marker dialog keeps
            // a comment after OK, Go to centres on m0, Remove deletes m1, and a later tap sets ME.
            var run = phone.Run("click btnCancel", "click btnM1", "tap 41.6315 -85.9089", "tap 41.6320 -85.9080", "click btnM1",
                "marker m0", "text txtComment Hello", "click buttonOK", "marker m0", "screen",
                "click Go to", "marker m1", "click Remove", "screen",
                "tap 41.6300 -85.9080", "marker m0", "info m0", "longclick Go to", "screen");
            Assert.Equal(new[] { "dialog \"Marker\"" }, run.Dialogs(0));
            Assert.Contains("\"Hello\"", run.View("txtComment", 0));
            Assert.StartsWith("map type=hybrid camera=41.631500,-85.908900 zoom=12.0", run.Map(1));
            Assert.Single(run.Markers(1));
            Assert.Contains("\"Mkrs: 1\"", run.View("foundText", 1));
            // with ME set a titled marker shows its info window; the info window opens the dialog
            Assert.Equal(new[] { "dialog \"Move Marker To\"" }, run.Dialogs());
            Assert.Contains("\"41.6315\"", run.View("editLatitude"));
        }

        [Fact]
        public void UnitsLabelCyclesTheUnitsAndTheChoiceSurvivesARestart()
        {
            var phone = new Phone();
            // Each unitsText click advances the unit; the first moves from miles to yards, and the
            // sixth goes from miles back to yards.
            var run = phone.Run("click btnCancel", "click btnM1", "tap 41.6315 -85.9089", "click btnM1", "tap 41.6300 -85.9080",
                "click unitsText", "screen", "click unitsText", "screen", "click unitsText", "screen",
                "click unitsText", "screen", "click unitsText", "screen", "click unitsText");
            string[] units = { "yards", "feet", "meters", "kilometers", "miles" };
            // The same 0.183 km from ME to m0 in each unit: 183 m is 200.13 yards and 600.40 feet.
            string[] distances = { "200.13", "600.40", "183.00", "0.18", "0.11" };
            for (int i = 0; i < units.Length; i++)
            {
                Assert.Contains("\"" + units[i] + "\"", run.View("unitsText", i));
                Assert.Contains("marker m0 \"" + distances[i] + "\"", run.Screens[i]);
            }
            // A new Run is a restart on the same Home folder, and it shows the unit the sixth
            // click chose.
            Assert.Contains("\"yards\"", phone.Run("screen").View("unitsText"));
        }

        [Fact]
        public void GpsFixesShowInTheLocationLabel()
        {
            var phone = new Phone();
            var run = phone.Run("gps 41.6312 -85.9085", "screen", "gps none", "screen");
            Assert.Contains("\"41.6312, -85.9085\"", run.View("locationText", 0));
            Assert.Contains("\"Location unavailable\"", run.View("locationText", 1));
        }

        [Fact]
        public void WithGpsOffTheAlertLeadsToTheLocationSettings()
        {
            var phone = new Phone();
            // --gps off starts the phone with location off, so the first screen shows the alert;
            // OK sends the location settings intent and the Player dialog follows.
            var run = phone.RunWith("--gps off", "screen", "click OK", "screen");
            Assert.Equal("dialog \"Location Services Not Active\"", run.Dialogs(0)[0]);
            Assert.Contains("intent android.settings.LOCATION_SOURCE_SETTINGS", run.Text);
            Assert.Equal(new[] { "dialog \"Player\"" }, run.Dialogs(1));
        }

        [Fact]
        public void LongTapZoomsToAllMarkersAndDraggingUpdatesDistances()
        {
            var phone = new Phone();
            // m0 and m1 are dropped, the tap sets ME at 41.65,-85.85, and the long tap fits the
            // camera to all markers before m1 is dragged.
            var run = phone.Run("click btnCancel", "click btnM1", "tap 41.60 -85.90", "tap 41.70 -85.80", "click btnM1",
                "tap 41.65 -85.85", "longtap 0 0", "screen", "drag m1 41.65 -85.86", "screen");
            // The camera longitude -85.85 is midway between the markers' -85.90 and -85.80.
            Assert.EndsWith("-85.850000 zoom=13.6", run.Map(0));
            Assert.Contains("marker m1 \"4.32\"", run.Screens[0]);
            // After the drag m1 is 0.01 degree of longitude west of ME, about 0.83 km or 0.52
            // miles.
            Assert.Contains("marker m1 \"0.52\" 41.650000,-85.860000", run.Screens[1]);
        }
    }
}

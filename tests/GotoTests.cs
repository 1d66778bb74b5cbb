/*
 * Checks the marker Go to and Move Me To dialogs by scripting the phone: moving markers to typed
 * coordinates, to the current GPS fix, to a geocoded address and to a saved course entry.
 * GeocoderFixture starts one geocoder.exe process for the whole class, with a one-entry gazetteer
 * file, and the address tests point their Phone's GeocodeUrl at it. Each script is built by With,
 * so ThreeMarkers runs first and the test's own commands start with m0, ME and the floater already
 * placed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace MapRace.Tests
{
    /// <summary>
    /// The geocoder stand-in on a free loopback port, with a gazetteer of one place.
    /// </summary>
    public class GeocoderFixture : IDisposable
    {
        public readonly string Url;
        readonly Process process;

        public GeocoderFixture()
        {
            // Binding port 0 lets the system choose a free port; the listener is stopped at once
            // so the geocoder process can bind the same number.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string gazetteer = Path.GetTempFileName();
            // One tab-separated entry whose last two fields are where the address tests expect
            // markers to land, 41.631200,-85.908500.
            File.WriteAllText(gazetteer, "Ox Bow Park\tOx Bow County Park, Goshen, IN\t41.6312\t-85.9085\n");
            process = Process.Start(new ProcessStartInfo("mono", "geocoder.exe " + gazetteer + " " + port)
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Blocks until the process writes a line, so no test sends a request before the server
            // is up; the line's text is not checked.
            process.StandardOutput.ReadLine();   // listening
            Url = "http://127.0.0.1:" + port + "/maps/api/geocode/json";
        }

        public void Dispose()
        {
            process.Kill();
        }
    }

    public class GotoTests : IClassFixture<GeocoderFixture>
    {
        readonly GeocoderFixture geocoder;

        public GotoTests(GeocoderFixture geocoder)
        {
            this.geocoder = geocoder;
        }

        // a marker m0, ME m1 and the floater m2
        static readonly string[] ThreeMarkers = { "click Cancel", "click btnM1", "tap 41.60 -85.90", "click btnM1", "tap 41.5 -85.5", "tap 41.7 -85.7" };

        /// <summary>
        /// Puts ThreeMarkers ahead of the given commands; With("screen") yields seven commands
        /// ending in "screen".
        /// </summary>
        static string[] With(params string[] commands)
        {
            var all = new string[ThreeMarkers.Length + commands.Length];
            ThreeMarkers.CopyTo(all, 0);
            commands.CopyTo(all, ThreeMarkers.Length);
            return all;
        }

        [Fact]
        public void MarkersMoveToCoordinatesAndToTheCurrentLocation()
        {
            // m0 moves by typed coordinates, then Move Me To and Current move ME and the floater,
            // which the assertions show under the new ids m3 and m4.
            var run = new Phone().Run(With("info m0", "longclick Go to", "text editLatitude 41.61", "text editLongitude -85.91", "click From Lat/Lng",
                "longclick btnME", "click Move Me To", "text editLatitude 41.62", "text editLongitude -85.92", "click From Lat/Lng",
                "gps 41.63 -85.93", "info m2", "longclick Go to", "click Current", "screen"));
            var markers = run.Markers();
            // 0.86 is miles from ME at 41.62,-85.92: 0.01 degree of latitude is about 1.11 km and
            // of longitude about 0.83 km here, 1.39 km in all; m4 sits the same offsets away on
            // the other side.
            Assert.Equal("  marker m0 \"0.86\" 41.610000,-85.910000 hue=120 draggable", markers[0]);
            Assert.Equal("  marker m3 \"\" 41.620000,-85.920000 hue=0 draggable", markers[1]);
            Assert.Equal("  marker m4 \"0.86\" 41.630000,-85.930000 hue=180 draggable", markers[2]);
            Assert.Contains("  polyline 41.620000,-85.920000 -> 41.630000,-85.930000 color=#00ffff", run.Screen);
        }

        [Fact]
        public void AnAddressIsGeocodedAndANamedPlaceKeepsItsCoordinates()
        {
            var phone = new Phone { GeocodeUrl = geocoder.Url };
            // The first Go to names the place Park and geocodes a known address; the second clears
            // the name and asks for an unknown one; Select Course then lists what was stored.
            var run = phone.Run(With("info m0", "longclick Go to", "text editName Park", "text editAddress ox bow park", "click From Address",
                "wait 2", "screen", "info m0", "longclick Go to", "text editName", "text editAddress nowhere", "click From Address", "wait 2", "screen",
                "longclick btnME", "click Select Course", "screen"));
            // 23.01 is miles from ME, left at 41.5,-85.5 by ThreeMarkers, to the geocoded point.
            Assert.Contains("  marker m0 \"23.01\" 41.631200,-85.908500 hue=120", run.Screen);
            Assert.StartsWith("map type=hybrid camera=41.631200,-85.908500", run.Map(0));
            Assert.Equal(run.Markers(0), run.Markers(1));
            // The entry shows name, typed address and geocoded coordinates; \\n is matched
            // literally as the phone prints it.
            Assert.Contains("[2] Park\\nox bow park | Lat: 41.6312\\nLng: -85.9085", run.Screen);
        }

        [Fact]
        public void AnAddressIsPlacedRightUnderACommaCultureAndAPageThatIsNotJsonChangesNothing()
        {
            // Under LC_ALL de_DE the distance title uses a decimal comma while the coordinates
            // keep their point.
            var phone = new Phone { GeocodeUrl = geocoder.Url, Culture = "de_DE.UTF-8" };
            var run = phone.Run(With("info m0", "longclick Go to", "text editAddress Ox Bow Park", "click From Address", "wait 2", "screen"));
            Assert.Contains("  marker m0 \"23,01\" 41.631200,-85.908500 hue=120", run.Screen);

            // a network that answers every address with a sign-in page
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // BeginGetContext is called once, so only the first request is answered, with an HTML
            // page instead of JSON.
            var portal = new HttpListener();
            portal.Prefixes.Add("http://127.0.0.1:" + port + "/");
            portal.Start();
            portal.BeginGetContext(result =>
            {
                var response = portal.EndGetContext(result).Response;
                byte[] page = System.Text.Encoding.UTF8.GetBytes("<html>Sign in to this network</html>");
                response.OutputStream.Write(page, 0, page.Length);
                response.Close();
            }, null);
            phone.GeocodeUrl = "http://127.0.0.1:" + port + "/maps/api/geocode/json";
            run = phone.Run(With("info m0", "longclick Go to", "text editAddress Ox Bow Park", "click From Address", "wait 2", "screen"));
            portal.Stop();
            // m0 keeps the 41.60,-85.90 it got from ThreeMarkers.
            Assert.Contains(" 41.600000,-85.900000 hue=120", run.Markers()[0]);
        }

        [Fact]
        public void ACourseWithCoordinatesFromTheListMovesTheMarker()
        {
            var phone = new Phone { GeocodeUrl = geocoder.Url };
            // Move Me To with a name and address stores a course entry and moves ME to the
            // geocoded point; From List then moves m0 to list item 2.
            var run = phone.Run(With("longclick btnME", "click Move Me To", "text editName Park", "text editAddress Ox Bow Park",
                "click From Address", "wait 2", "info m0", "longclick Go to", "click From List", "item listView1 2", "screen"));
            // 0.00 because ME and m0 end at the same point.
            Assert.Contains("  marker m0 \"0.00\" 41.631200,-85.908500 hue=120 draggable", run.Screen);
        }
    }
}

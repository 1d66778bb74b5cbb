/*
 * Joins a two-marker race, finds one marker, then opens the team ranking from teamText twice:
 * during the race and after Exit Race and OK. Each of the two screens must end on the Team Info
 * dialog, whose first entry is team 1 with one find and a finish time under a minute.
 */
using System;
using System.Linq;
using Xunit;

namespace MapRace.Tests
{
    public class TeamTests
    {
        [Fact]
        public void TeamLabelOpensTheTeamRankingDuringAndAfterTheRace()
        {
            var race = Cloud.Race("team");
            Cloud.Upload(race, new[] { Cloud.Marker(41.6315, -85.9089, eMarkerType.PIN1), Cloud.Marker(41.6312, -85.9085, eMarkerType.PIN2) },
                DateTime.Now);
            var run = new Phone().Run("text editName " + race.RaceName, "text editPlayerPassword pw1", "text editYourName Ann",
                "text editLastName Lee", "click Join Race", "wait 3", "gps 41.6312 -85.9085", "wait 2",
                "click teamText", "screen", "click Close", "longclick btnME", "click Player", "click Exit Race", "click OK",
                "click teamText", "screen");
            foreach (string screen in run.Screens)
            {
                Assert.EndsWith("dialog \"Team Info\"", screen.Split('\n').Last(l => l.StartsWith("dialog ")));
                // The \\n in the pattern matches a literal backslash and n, the form in which the
                // screen dump writes the line break inside the entry's text.
                Assert.Matches(@"\[0\] 1\. Team: 1  Found: 1\\nFinished: 00:00:\d\d", screen);
            }
        }
    }
}

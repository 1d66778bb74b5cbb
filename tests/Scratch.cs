using System;
using Xunit;
namespace MapRace.Tests
{
    public class Scratch
    {
        [Fact]
        public void Make()
        {
            var s = new Supervisor { RaceName = "manual race", PlayerPW = "pw1", TimeLimit = 60, TimeUnits = "min", RandomSeq = false };
            Cloud.Upload(s, new[] { Cloud.Marker(41.6315, -85.9089, eMarkerType.PIN1), Cloud.Marker(41.6312, -85.9085, eMarkerType.PIN2, "x"), Cloud.Marker(41.6310, -85.9090, eMarkerType.PIN3) });
            s.RaceName = "manual started"; Cloud.Upload(s, new[] { Cloud.Marker(41.6315, -85.9089, eMarkerType.PIN1), Cloud.Marker(41.6312, -85.9085, eMarkerType.PIN2, "x"), Cloud.Marker(41.6310, -85.9090, eMarkerType.PIN3) }, DateTime.Now);
        }
    }
}

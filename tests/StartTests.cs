/*
 * Checks the first two starts of a new phone. The first shows miles, a hybrid map and the Player
 * dialog. The second, in the same Home, toggles the units label to yards and lists exactly two
 * courses in the Goto Location dialog.
 */
using System.Linq;
using Xunit;

namespace MapRace.Tests
{
    public class StartTests
    {
        [Fact]
        public void FirstStartMakesTheDatabaseAndOpensThePlayerDialog_SecondStartKeepsIt()
        {
            var phone = new Phone();
            var first = phone.Run("screen");
            Assert.Equal("#unitsText TextView \"miles\"", first.View("unitsText").Trim());
            Assert.StartsWith("map type=hybrid", first.Map());
            Assert.Equal(new[] { "dialog \"Player\"" }, first.Dialogs());

            var second = phone.Run("click unitsText", "click btnCancel", "longclick btnME", "click Select Course", "screen");
            Assert.Contains("#unitsText TextView \"yards\"", second.Screens[0]);
            Assert.Equal(new[] { "dialog \"Goto Location\"" }, second.Dialogs());
            Assert.Contains("[0] Goshen USA (15)", second.Screen);
            Assert.Contains("[1] Ox Bow Park (17)", second.Screen);
            Assert.DoesNotContain("[2]", second.Screen);
        }
    }
}

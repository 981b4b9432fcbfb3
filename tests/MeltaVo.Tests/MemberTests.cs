using Xunit;

namespace MeltaVo.Tests
{
    [Collection("app")]
    public class MemberTests
    {
        const string Bob = "bob.brown@meltavo.example", BobPassword = "Member#Pass1";
        readonly ServerFixture server;

        public MemberTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void Home_Drawer_GreetsMemberAndListsPages()
        {
            var device = server.NewDevice(out _);
            device.SignIn(Bob, BobPassword);

            var screen = device.Execute("tap imgHamburger");

            Assert.StartsWith("== MemberHomeActivity", screen);
            Assert.Contains("[txtHeading] TextView \"My Reservations\"", screen);
            Assert.Contains("[txtUserName] TextView \"Hello, Bob\"", screen);
            foreach (var page in new[] { "MY RESERVATIONS", "REQUEST TRIP", "SETTINGS", "PASSWORD", "LOGOUT" })
                Assert.Contains("[MenuItemTxt] TextView \"" + page + "\"", screen);
            Assert.DoesNotContain("crash:", screen);
        }
    }
}

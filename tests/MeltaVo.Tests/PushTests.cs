using AndroidHost;
using MeltaVo.Droid.Activities;
using MeltaVo.Server;
using Xunit;

namespace MeltaVo.Tests
{
    [Collection("app")]
    public class PushTests
    {
        const string Bob = "bob.brown@meltavo.example";
        readonly ServerFixture server;

        public PushTests(ServerFixture server)
        {
            this.server = server;
        }

        AndroidDevice SignedInBob()
        {
            var device = server.NewDevice(out _);
            device.SignIn(Bob, "Member#Pass1");
            return device;
        }

        [Fact]
        public void SignIn_SendsTheFirebaseToken_ServerKeepsItWithTheUser()
        {
            string userName;
            lock (server.Store.Gate)
            {
                var copy = server.Store.FindUser(Bob).DeepClone().AsObject();
                copy.Remove("DeviceId");
                copy["UserName"] = userName = "push." + Guid.NewGuid().ToString("N").Substring(0, 8) + "." + Bob;
                server.Store.Users.Add(copy);
            }
            var device = server.NewDevice(out _);

            device.SignIn(userName, "Member#Pass1");

            lock (server.Store.Gate) Assert.Equal(Firebase.Iid.FirebaseInstanceId.Instance.Token, server.Store.FindUser(userName).Str("DeviceId"));
        }

        [Fact]
        public void Push_ShowsTheMessage_TapStartsSplashWithItsData()
        {
            var device = SignedInBob();

            var shown = device.Execute("push title=\"Rate Your Ride\" body=\"How was your ride?\" NotificationTitle=\"Rate Your Ride\" UserName=" + Bob + " TripLegId=1001");
            var tapped = device.Execute("tap notification");

            Assert.Contains("notification 0 \"Rate Your Ride\" \"How was your ride?\"", shown);
            Assert.DoesNotContain("-- notifications", tapped);
            Assert.Equal("Rate Your Ride", SplashActivity.sharedPreferences.GetString("NotificaionTitleMSG", null));
            Assert.Equal("1001", SplashActivity.sharedPreferences.GetString("NotificationTripLegId", null));
        }

        [Fact]
        public void TapOnTripRequestProcessed_OpensTheOrderDetails()
        {
            var device = SignedInBob();
            device.Execute("push title=\"Trip Request Processed\" body=\"Trip 501 is processed\" NotificationTitle=\"Trip Request Processed\" UserName=" + Bob + " TripId=501");

            var screen = device.Execute("tap notification");

            Assert.Contains("[txtHeading] TextView \"RESERVATION ORDER DETAIL\"", screen);
            Assert.Contains("[txtBussinessname] TextView \"Springfield Physical Therapy\"", screen);
        }

        [Fact]
        public void TapOnTripRequestProcessed_SecondWhileTheDetailsAreOpen_IsHandledOnce()
        {
            var device = SignedInBob();
            device.Execute("tap imgHamburger");
            device.Execute("tap left_drawer 3"); // a page that leaves the notification flag alone
            for (int i = 0; i < 2; i++)
            {
                device.Execute("push title=\"Trip Request Processed\" body=\"Trip 501 is processed\" NotificationTitle=\"Trip Request Processed\" UserName=" + Bob + " TripId=501");
                Assert.Contains("RESERVATION ORDER DETAIL", device.Execute("tap notification"));
            }
            device.Execute("tap imgHamburger");
            device.Execute("tap left_drawer 0");
            device.Execute("tap btnOpenConfig");
            device.Execute("tap btnBack");

            var back = device.Execute("tap \"Confirm\"");

            Assert.Contains("[txtHeading] TextView \"My Reservations\"", back);
        }

        [Fact]
        public void TapOnUpcomingReservation_ShowsTheTripOfItsLeg()
        {
            var device = SignedInBob();
            device.Execute("push title=\"Upcoming Reservation\" body=\"In a week\" NotificationTitle=\"Upcoming Reservation\" UserName=" + Bob + " TripLegId=1104");

            var screen = device.Execute("tap notification");

            Assert.Contains("[txtHeading] TextView \"Upcoming Trip\"", screen);
            Assert.Contains("[txtDay] TextView \"" + DateTime.UtcNow.Date.AddDays(7).Day + "\"", screen);
            Assert.Contains("[tripIdValue] TextView \"R-1003\"", screen);
            Assert.Contains("[txtStatusValue] TextView \"Scheduled\"", screen);
            Assert.Contains("[txtPUTime] TextView \"13:00\"", screen);
            Assert.Contains("[txtDOAddress] TextView \"2801 South Dirksen Parkway\"", screen);
            Assert.Contains("[txtDOCityState] TextView \"Springfield, IL 62703\"", screen);
        }

        [Fact]
        public void TapOnUpcomingReservation_LegGoneBeforeCancel_CancelSaysSo()
        {
            var device = SignedInBob();
            device.Execute("push title=\"Upcoming Reservation\" body=\"In a week\" NotificationTitle=\"Upcoming Reservation\" UserName=" + Bob + " TripLegId=1104");
            device.Execute("tap notification");
            var store = MeltaVo.Server.Routes.DriverStore;
            System.Text.Json.Nodes.JsonObject leg;
            lock (store.Gate)
            {
                leg = store.Where("memberTrips", t => t.Str("TripLegId") == "1104").Single();
                leg["MemberId"] = 0; // the leg no longer on Bob's account
            }
            string cancel;
            try { cancel = device.Execute("tap btnCancelTrip"); }
            finally { lock (store.Gate) leg["MemberId"] = 102; }

            Assert.Contains("[txtHeading] TextView \"Cancel\"", cancel);
            Assert.Contains("toast: Something went wrong. Please try again.", cancel);
        }

        [Fact]
        public void TapOnRateYourRide_ShowsTheRideToRate()
        {
            var device = SignedInBob();
            device.Execute("push title=\"Rate Your Ride\" body=\"How was your ride?\" NotificationTitle=\"Rate Your Ride\" UserName=" + Bob + " TripLegId=1001");

            var screen = device.Execute("tap notification");

            Assert.Contains("[txtHeading] TextView \"Rate Your Ride\"", screen);
            Assert.Contains("[txtDay] TextView \"" + DateTime.UtcNow.Date.AddDays(-2).Day + "\"", screen);
            Assert.Contains("[tripIdValue] TextView \"R-0901\"", screen);
            Assert.Contains("[txtDOTime] TextView \"10:30\"", screen);
            Assert.Contains("[txtDOAddress] TextView \"1201 West Wabash Avenue\"", screen);
            Assert.Contains("[btnComplete] Button \"Complete\"", screen);
        }

        [Fact]
        public void TapOnAnotherUsersMessage_ToastsAndShowsTheReservations()
        {
            var device = SignedInBob();
            device.Execute("push title=\"Upcoming Reservation\" body=\"Tomorrow\" NotificationTitle=\"Upcoming Reservation\" UserName=alice.walker@meltavo.example TripLegId=1103");

            var screen = device.Execute("tap notification");

            Assert.Contains("toast: This notification is for another user.", screen);
            Assert.Contains("[txtHeading] TextView \"My Reservations\"", screen);
        }

        [Fact]
        public void DataOnlyMessage_IsShownUnderItsNotificationTitle()
        {
            var device = SignedInBob();

            var screen = device.Execute("push NotificationTitle=\"Upcoming Reservation\" UserName=" + Bob + " TripLegId=1103");

            Assert.Contains("notification 0 \"Upcoming Reservation\" \"\"", screen);
        }
    }
}

using System.Net.Http.Json;
using System.Text.Json.Nodes;
using AndroidHost;
using Xunit;

namespace MeltaVo.Tests
{
    /// <summary>
    /// The member's home, reservations, trip view, activation, cancellation, rating and order details, signed in as Bob
    /// (seed: upcoming 1103 R-1002 +1 day, 1101/1102 R-1001 +3 days (1102 will-call), 1105 R-1004 +5, 1104 R-1003 +7; past
    /// 1001 complete and unrated -2, 1003 cancelled -5, 1002 rated -9; pending 502 +14 (one leg, no tag), 501 +10 (two legs)).
    /// Each test changes only its own trip, so the order they run in does not matter.
    /// </summary>
    [Collection("app")]
    public class MemberTests
    {
        const string Bob = "bob.brown@meltavo.example", BobPassword = "Member#Pass1";
        readonly ServerFixture server;

        public MemberTests(ServerFixture server)
        {
            this.server = server;
        }

        AndroidDevice SignedInBob()
        {
            var device = server.NewDevice(out _);
            device.SignIn(Bob, BobPassword);
            return device;
        }

        /// <summary>The lines of list item <paramref name="index"/> of the first list on the screen.</summary>
        static string Item(string screen, int index)
        {
            var start = screen.IndexOf("\n  item " + index + "\n", StringComparison.Ordinal);
            Assert.True(start >= 0, "no item " + index + " in:\n" + screen);
            var lines = screen.Substring(start + 1).Split('\n').Skip(1).TakeWhile(l => l.StartsWith("    "));
            return string.Join("\n", lines);
        }

        static void InOrder(string screen, params string[] texts)
        {
            var at = texts.Select(t => screen.IndexOf(t, StringComparison.Ordinal)).ToArray();
            Assert.All(at, i => Assert.True(i >= 0, "missing in:\n" + screen));
            Assert.Equal(at.OrderBy(i => i), at);
        }

        static string Day(int daysFromToday) => DateTime.UtcNow.Date.AddDays(daysFromToday).Day.ToString();

        [Fact]
        public void Home_Drawer_GreetsMemberAndListsPages()
        {
            var device = SignedInBob();

            var screen = device.Execute("tap imgHamburger");

            Assert.StartsWith("== MemberHomeActivity", screen);
            Assert.Contains("[txtHeading] TextView \"My Reservations\"", screen);
            Assert.Contains("[txtUserName] TextView \"Hello, Bob\"", screen);
            foreach (var page in new[] { "MY RESERVATIONS", "REQUEST TRIP", "SETTINGS", "PASSWORD", "LOGOUT" })
                Assert.Contains("[MenuItemTxt] TextView \"" + page + "\"", screen);
            Assert.DoesNotContain("crash:", screen);
        }

        [Fact]
        public void Home_SettingsAndPasswordPages_BackReturnsThenLeaves()
        {
            var device = SignedInBob();
            device.Execute("tap imgHamburger");

            var settings = device.Execute("tap left_drawer 3");
            var home = device.Execute("back");
            device.Execute("tap imgHamburger");
            var password = device.Execute("tap left_drawer 4");
            device.Execute("back");
            var gone = device.Execute("back");

            Assert.Contains("[txtHeading] TextView \"SETTINGS\"", settings);
            Assert.Contains("[switchFingerPrint] SwitchCompat (unchecked)", settings);
            Assert.Contains("[txtFontSizeValue] TextView \"Regular\"", settings);
            Assert.Contains("[txtHeading] TextView \"My Reservations\"", home);
            Assert.Contains("[txtHeading] TextView \"Change Password\"", password);
            Assert.Contains("[btnUpdatePassword] Button \"Update\"", password);
            Assert.StartsWith("== (no activity)", gone);
        }

        [Fact]
        public void Reservations_Tabs_SortedAsTheCodeSortsThem()
        {
            var device = SignedInBob();

            var upcoming = device.Execute("screen");
            var past = device.Execute("tap tabLayout 1");
            var pending = device.Execute("tap tabLayout 2");

            InOrder(upcoming, "701 North First Street", "\"09:30\"", "\"WCall\"", "3132 Old Jacksonville Road", "2801 South Dirksen Parkway");
            Assert.Contains("[txtDay] TextView \"" + Day(1) + "\"", Item(upcoming, 0));
            InOrder(past, "1201 West Wabash Avenue", "3132 Old Jacksonville Road", "\"14:00\"");
            Assert.Contains("image ChevronDown", Item(past, 1));
            Assert.Contains("trip_Card_Confirm_Icon", Item(pending, 0));
            Assert.Contains("TextView \"09:15 at Wabash Eye Center\"", Item(pending, 0));
            Assert.Contains("trip_Card_Pending_Icon", Item(pending, 1));
            Assert.Contains("[txtTripLegText] TextView \"trips\"", Item(pending, 1));
            Assert.Contains("TextView \"Will Call from Springfield Physical Therapy\"", Item(pending, 1));
            var prefs = File.ReadAllText(Path.Combine(device.DataFolder, "shared_prefs_MeltaVo.json"));
            Assert.Contains("\"RequestTripcallCenter\":\"8005550100\"", prefs);
        }

        [Fact]
        public async Task Reservations_PullToRefresh_ShowsTheServersChange()
        {
            var device = SignedInBob();
            Assert.Contains("image ChevronRight", Item(device.Execute("screen"), 3));

            await Post(await Token(), "CancelTrip", new { TripLegId = "1105", Reason = "I have another ride", Username = Bob, LegCancel = "False" });
            var screen = device.Execute("tap swiperefresh");

            Assert.Contains("3132 Old Jacksonville Road", Item(screen, 3));
            Assert.Contains("image ChevronDown", Item(screen, 3));
        }

        [Fact]
        public void TripView_ShowsTheTripItsRouteAndDialsTheCallCentre()
        {
            var device = SignedInBob();

            var screen = device.Execute("tap lstTrips 4");
            var dial = device.Execute("tap btnCallCenter");

            Assert.Contains("[txtHeading] TextView \"Upcoming Trip\"", screen);
            Assert.Contains("[txtDay] TextView \"" + Day(7) + "\"", screen);
            Assert.Contains("[tripIdValue] TextView \"R-1003\"", screen);
            Assert.Contains("[txtVendorValue] TextView \"Capital City Transport\"", screen);
            Assert.Contains("[txtStatusValue] TextView \"Scheduled\"", screen);
            Assert.Contains("[txtLOSValue] TextView \"Ambulatory Curb to Curb\"", screen);
            InOrder(screen, "[txtPUTime] TextView \"13:00\"", "[txtDOTime] TextView \"13:40\"");
            Assert.Contains("marker 39.78174,-89.67312 \"1420 Maple Avenue, Springfield, IL 62704\"", screen);
            Assert.Contains("marker 39.76205,-89.60453 \"2801 South Dirksen Parkway, Springfield, IL 62703\"", screen);
            Assert.Contains("route of 9 points", screen);
            Assert.Contains("intent: android.intent.action.DIAL tel:8005550100", dial);
        }

        [Fact]
        public void TripView_UpcomingAfterAPastTrip_OffersCancelNotRating()
        {
            var device = SignedInBob();
            device.Execute("tap tabLayout 1");
            device.Execute("tap lstTrips 0");
            device.Execute("back");

            var screen = device.Execute("tap lstTrips 4");

            Assert.Contains("[tripIdValue] TextView \"R-1003\"", screen);
            Assert.Contains("[btnCancelTrip] Button", screen);
            Assert.Contains("[btnCallCenter] Button", screen);
            Assert.DoesNotContain("btnRateYourRide", screen);
        }

        [Fact]
        public void WillCall_Activate_GivesWayToTrackDriver()
        {
            var device = SignedInBob();
            var trip = device.Execute("tap lstTrips 2");

            var activated = device.Execute("tap btnActivateTrip");
            device.Execute("back");
            var reopened = device.Execute("tap lstTrips 2");

            InOrder(trip, "[txtPUTime] TextView \"WCall\"", "[txtDOTime] TextView \"WCall\"");
            Assert.Contains("toast: Your trip is being activated.", activated);
            Assert.Contains("[btnTrackDriver] Button \"Track Driver\"", activated);
            Assert.DoesNotContain("btnActivateTrip", activated);
            Assert.Contains("[txtStatusValue] TextView \"Activated\"", reopened);
        }

        [Fact]
        public void Cancel_Trip_ConfirmedReasonCancelsItOnTheServerAndInTheList()
        {
            var device = SignedInBob();
            device.Execute("tap lstTrips 0");

            var page = device.Execute("tap btnCancelTrip");
            var popup = device.Execute("select spinner 1");
            var home = device.Execute("tap btnCallOk");
            var gone = device.Execute("back");

            Assert.Contains("[txtHeading] TextView \"Cancel\"", page);
            Assert.Contains("TextView \"My appointment was cancelled\"", page);
            Assert.DoesNotContain("-- dialog", page);
            Assert.Contains("[txtBox1] TextView \"Are you sure you want to cancel this trip?\"", popup);
            Assert.Contains("toast: Your trip has been cancelled.", home);
            Assert.Contains("701 North First Street", Item(home, 0));
            Assert.Contains("image ChevronDown", Item(home, 0));
            Assert.StartsWith("== (no activity)", gone);
        }

        [Fact]
        public void Cancel_ReasonsCannotBeFetched_SaysSo()
        {
            var device = SignedInBob();
            device.Execute("tap lstTrips 4");

            var page = server.ExecuteUnreachable(device, "tap btnCancelTrip"); // the reasons cannot be fetched

            Assert.Contains("[txtHeading] TextView \"Cancel\"", page);
            Assert.Contains("toast: Something went wrong. Please try again.", page);
        }

        [Fact]
        public void Rate_FinishedRide_StoredThenTheRateButtonIsGone()
        {
            var device = SignedInBob();
            device.Execute("tap tabLayout 1");
            var trip = device.Execute("tap lstTrips 0");

            var page = device.Execute("tap btnRateYourRide");
            device.Execute("tap Ques1Star4");
            device.Execute("tap Ques2Star5");
            device.Execute("tap Ques3Star3");
            device.Execute("type editSuggestions Very kind driver");
            var done = device.Execute("tap btnComplete");
            device.Execute("tap tabLayout 1");
            var again = device.Execute("tap lstTrips 0");

            Assert.Contains("[btnRateYourRide] Button \"Rate Your Ride\"", trip);
            Assert.Contains("[txtHeading] TextView \"Rate Your Ride\"", page);
            Assert.Contains("[tripIdValue] TextView \"R-0901\"", page);
            Assert.Contains("toast: Thank you for rating your ride.", done);
            Assert.Contains("[tripIdValue] TextView \"R-0901\"", again);
            Assert.DoesNotContain("btnRateYourRide", again);
        }

        [Fact]
        public void OrderDetails_PendingReservation_StatusAndOneRowPerLeg()
        {
            var device = SignedInBob();
            device.Execute("tap tabLayout 2");

            var screen = device.Execute("tap lstTrips 1");

            Assert.Contains("[txtHeading] TextView \"RESERVATION ORDER DETAIL\"", screen);
            Assert.Contains("[txtStatusValue] TextView \"Your request is being processed. For questions, call 8005550100.\"", screen);
            Assert.Contains("[txtNameValue] TextView \"Bob Brown\"", screen);
            Assert.Contains("[txtSepificationValue] TextView \"Walker\"", screen);
            Assert.Contains("[txttripCount] TextView \"2\"", screen);
            InOrder(screen, "[txtTripLegCountSuffix] TextView \"st\"", "[txtBussinessname] TextView \"Springfield Physical Therapy\"",
                "[txtTripLegCountSuffix] TextView \"nd\"", "[txtPUTime] TextView \"WCall\"", "[txtBussinessname] TextView \"Home\"");
        }

        // ---- the rules and error paths the jobs rest on ----

        [Fact]
        public void OrderDetails_ReservationWithoutTag_StillListsItsLeg()
        {
            var device = SignedInBob();
            device.Execute("tap tabLayout 2");

            var screen = device.Execute("tap lstTrips 0");

            Assert.Contains("[txtStatusValue] TextView \"Your trip has been scheduled.\"", screen);
            Assert.Contains("[txtBussinessname] TextView \"Wabash Eye Center\"", screen);
            Assert.Contains("[txtTreatment] TextView \"Eye Exam\"", screen);
        }

        [Fact]
        public void Activate_TripThatIsNotWillCall_IsRefused()
        {
            var device = SignedInBob();
            device.Execute("tap lstTrips 4");

            var screen = device.Execute("tap btnActivateTrip");

            Assert.Contains("[btnActivateTrip] Button \"Activate\"", screen);
            Assert.DoesNotContain("btnTrackDriver", screen);
        }

        [Fact]
        public void Rate_CancelledPastTrip_OffersNoRating()
        {
            var device = SignedInBob();
            device.Execute("tap tabLayout 1");

            var screen = device.Execute("tap lstTrips 1");

            Assert.Contains("[txtStatusValue] TextView \"Cancelled\"", screen);
            Assert.DoesNotContain("btnRateYourRide", screen);
        }

        [Fact]
        public async Task TripView_RouteRefused_MapScreenStaysUp()
        {
            var device = SignedInBob();
            var prefs = JsonNode.Parse(File.ReadAllText(Path.Combine(device.DataFolder, "shared_prefs_MeltaVo.json")));
            await Post((string)prefs["token"], "user/SignOut", new { });

            var screen = device.Execute("tap lstTrips 4");

            Assert.DoesNotContain("crash:", screen);
            Assert.Contains("[tripIdValue] TextView \"R-1003\"", screen);
            Assert.DoesNotContain("route of", screen);
        }

        async Task<string> Token()
        {
            using var http = new HttpClient();
            var reply = await http.PostAsJsonAsync(server.Url + "/api/user/Authentication", new { username = Bob, password = BobPassword, grant_type = "password" });
            return "bearer " + (string)JsonNode.Parse(await reply.Content.ReadAsStringAsync())["result"]["access_token"];
        }

        async Task<JsonNode> Post(string authorization, string path, object body)
        {
            using var http = new HttpClient();
            http.DefaultRequestHeaders.TryAddWithoutValidation("Authorization", authorization);
            var reply = await http.PostAsJsonAsync(server.Url + "/api/" + path, body);
            var json = JsonNode.Parse(await reply.Content.ReadAsStringAsync());
            Assert.Equal(200, (int)json["StatusCode"]);
            return json;
        }
    }
}

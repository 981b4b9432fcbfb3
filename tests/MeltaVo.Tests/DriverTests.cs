using System.Globalization;
using System.Text.Json.Nodes;
using AndroidHost;
using MeltaVo.Droid.Activities;
using MeltaVo.Droid.Fragments;
using MeltaVo.Droid.Helper;
using MeltaVo.Server;
using Xunit;

namespace MeltaVo.Tests
{
    /// <summary>The driver's jobs, signed in as Eric Fox (trips 6101 and 6102 today, 6103 tomorrow, vehicle 31).</summary>
    [Collection("app")]
    public class DriverTests : IDisposable
    {
        const string Eric = "eric.fox@meltavo.example", EricPassword = "Driver#Ready3";
        const string NearStart = "location 40.7500 -73.9900", AtPickUp = "location 40.7485 -73.9858", AtDropOff = "location 40.7425 -73.9745";
        readonly ServerFixture server;

        public DriverTests(ServerFixture server)
        {
            this.server = server;
            DeviceSteps.StopTripTimers();
            var store = Routes.DriverStore;
            lock (store.Gate)
            {
                foreach (var trip in store.List("driverTrips").OfType<JsonObject>()) trip["Status"] = "Scheduled";
                store.List("driverTripEvents").Clear();
                store.List("driverNotes").Clear();
                store.List("driverLocations").Clear();
            }
        }

        public void Dispose() => DeviceSteps.StopTripTimers();

        static List<string> Events(int tripLegId)
        {
            lock (Routes.DriverStore.Gate) return Routes.DriverStore.TripEvents(tripLegId).Select(e => e.Str("EventType")).ToList();
        }

        /// <summary>Eric signed in near his first pick-up, with his vehicle chosen: the trip search page.</summary>
        AndroidDevice SignInEric(out string screen)
        {
            var device = server.NewDevice(out _);
            device.Execute(NearStart);
            device.SignIn(Eric, EricPassword);
            screen = device.Execute("select spinnerVehicle 1");
            return device;
        }

        /// <summary>Fiona Green, a sub-contractor who searches by reservation, signed in with her vehicle chosen.</summary>
        AndroidDevice SignInFiona()
        {
            var device = server.NewDevice(out _);
            device.Execute(NearStart);
            device.SignIn("fiona.green@meltavo.example", "SubDriver#4");
            device.Execute("select spinnerVehicle 1");
            return device;
        }

        /// <summary>Activate the first trip (6101), Start Ride, No: the map to the pick-up.</summary>
        AndroidDevice DriveToPickUp(out string screen)
        {
            var device = SignInEric(out _);
            device.Execute("tap btnActive");
            device.Execute("tap btnStartRide");
            screen = device.Execute("tap btnNo");
            return device;
        }

        [Fact]
        public void Home_SignedIn_ShowsTripSearchMenuAndFollowsPosition()
        {
            var device = server.NewDevice(out _);
            var screen = device.SignIn(Eric, EricPassword);
            device.Execute("location 40.6712 -73.9636");
            var menu = device.Execute("tap imgHamburger");

            Assert.StartsWith("== DriverHomeActivity", screen);
            Assert.Contains("[txtHeading] TextView \"TRIP SEARCH\"", screen);
            Assert.Contains("\"FAVORITE TRIPS\"", menu);
            Assert.Contains("\"LOGOUT\"", menu);
            Assert.Equal(40.6712, DriverHomeActivity.currentGeoCodes.Latitude, 4);
        }

        [Fact]
        public void TripsForDate_PickedDates_ShowThatDaysCardsOrNoTrips()
        {
            var device = SignInEric(out var today);
            device.Execute("tap txtDateValue");
            var tomorrow = device.Execute("pick " + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"));
            device.Execute("tap txtDateValue");
            var empty = device.Execute("pick " + DateTime.Today.AddDays(5).ToString("yyyy-MM-dd"));

            Assert.Contains("\"61001\"", today);
            Assert.Contains("\"ALICE WALKER\"", today);
            Assert.Contains("\"61003\"", tomorrow);
            Assert.DoesNotContain("\"61001\"", tomorrow);
            Assert.Contains("[txtNoHistory] TextView \"No trips found.\"", empty);
        }

        [Fact]
        public void Vehicle_Chosen_IsKeptForTheDayAndSentWithEvents()
        {
            var device = SignInEric(out var screen);
            device.Execute("tap btnActive");
            lock (Routes.DriverStore.Gate) Assert.Equal(31, Routes.DriverStore.TripEvents(6101).Single().Int("VehicleId"));
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("en-GB"); // a device set to day-first dates
            string again;
            try { again = MeltaVo.Device.Program.Boot(server.Url, device.DataFolder).Start(); }
            finally { CultureInfo.DefaultThreadCurrentCulture = null; }

            Assert.Contains("TextView \"Transit V-031\"", screen);
            Assert.Contains("TextView \"Transit V-031\"", again);
        }

        [Fact]
        public void Vehicle_ModelNameWithSpace_StillGivesItsId()
        {
            var device = SignInEric(out _);
            var vehicles = SplashActivity.sharedPreferences.GetString("VehicleValue", null).Replace("\"Transit\"", "\"Transit Connect\"");
            SplashActivity.sharedPreferences.Edit().PutString("VehicleValue", vehicles).Commit();
            device.Execute("tap imgHamburger");
            device.Execute("tap drawerListView 0");
            device.Execute("select spinnerVehicle 0");
            device.Execute("select spinnerVehicle 1");

            Assert.Equal("31", SplashActivity.sharedPreferences.GetString("VehicleId", null));
        }

        [Fact]
        public void ReservationSearch_SubContractor_FindsTheTypedReservation()
        {
            var device = SignInFiona();
            device.Execute("type editSearch 62001");
            var screen = device.Execute("wait 4");

            Assert.Contains("[txtReservationID] TextView \"62001\"", screen);
            Assert.Contains("\"89 E 42ND ST\"", screen);
        }

        [Fact]
        public void ReservationSearch_OfflineRowSentSinceTheLastSearch_TripIsListedAgain()
        {
            var device = SignInFiona();
            var sql = new SQLHelper();
            // A queued event that the server refuses (not her vehicle), so the row stays.
            sql.InsertIntoTable(new OffLineDataSyncDB { Flag = 1, TripLegId = 6201, DriverId = 204, MemberId = 102, vehicleId = 99, EventType = "Activated", Latitude = "40.75", Longitude = "-73.99" });
            device.Execute("type editSearch 62001");
            var hidden = device.Execute("wait 4");
            sql.UpdateTableOffLineDataSyncDB(0, 6201); // as a sync that the server takes leaves it
            sql.RemoveItemOffLineDataSyncDB(0);
            device.Execute("type editSearch 6200");
            device.Execute("type editSearch 62001");
            var listed = device.Execute("wait 4");

            Assert.DoesNotContain("[txtReservationID] TextView \"62001\"", hidden);
            Assert.Contains("[txtReservationID] TextView \"62001\"", listed);
        }

        [Fact]
        public void Favourites_StarredTrip_ListedForThatUserOnly()
        {
            var device = SignInEric(out _);
            device.Execute("tap imgStar");
            device.Execute("tap imgHamburger");
            var favourites = device.Execute("tap drawerListView 1");
            device.Execute("tap imgHamburger");
            device.Execute("tap drawerListView 3");
            device.Execute(NearStart);
            device.SignIn("fiona.green@meltavo.example", "SubDriver#4");
            device.Execute("tap imgHamburger");
            var fionas = device.Execute("tap drawerListView 1");

            Assert.Contains("[txtHeading] TextView \"FAVORITE TRIP\"", favourites);
            Assert.Contains("\"61001\"", favourites);
            Assert.DoesNotContain("\"61002\"", favourites);
            Assert.DoesNotContain("OverlayActivity", favourites);
            Assert.Contains("No trips found.", fionas);
            Assert.DoesNotContain("\"61001\"", fionas);
        }

        [Fact]
        public void Activate_Trip_ShowsPickUpInfoAndReportsActivated()
        {
            var device = SignInEric(out _);
            var screen = device.Execute("tap btnActive");

            Assert.Contains("[txtHeading] TextView \"PICK UP INFO\"", screen);
            Assert.Contains("\"350 5TH AVE, NEW YORK, NY, 10118\"", screen);
            Assert.Contains("[txtFavoriteMusicValue] TextView \"WQXR 105.9\"", screen);
            Assert.Equal(new[] { "Activated" }, Events(6101));
        }

        [Fact]
        public void DriveToPickUp_NavigationThenArrivalByDistance_ShowsDropOffInfo()
        {
            var device = SignInEric(out _);
            device.Execute("tap btnActive");
            device.Execute("tap btnStartRide");
            var navigation = device.Execute("tap btnYes");
            var map = device.Execute("back");
            device.Execute(AtPickUp);
            var arrived = device.Execute("wait 12");

            Assert.Contains("intent: android.intent.action.VIEW google.navigation:q=40.7484,-73.9857", navigation);
            Assert.Contains("[txtHeading] TextView \"PICKUP ARRIVAL\"", map);
            Assert.Contains("marker 40.7484,-73.9857", map);
            Assert.Contains("route of", map);
            Assert.Contains("[txtHeading] TextView \"DROP-OFF INFO\"", arrived);
            Assert.Equal(new[] { "Activated", "Driver En Route", "Pickup Arrive" }, Events(6101));
        }

        [Fact]
        public void PickUpMap_VisitedTwice_ReportsArrivalOnce()
        {
            var device = DriveToPickUp(out _);
            device.Execute("tap btnArrived");
            device.Execute("back");
            device.Execute(AtPickUp);
            device.Execute("wait 12");

            Assert.Equal(new[] { "Activated", "Driver En Route", "Pickup Arrive", "Driver En Route", "Pickup Arrive" }, Events(6101));
        }

        [Fact]
        public void DriveToDropOff_InTransitThenArrivalByDistance_ReportsDropOffArrive()
        {
            var device = DriveToPickUp(out _);
            device.Execute("tap btnArrived");
            device.Execute("tap btnStartRideForDO");
            var dropOff = device.Execute("tap btnNo");
            device.Execute(AtDropOff);
            device.Execute("wait 12");

            Assert.Contains("[txtHeading] TextView \"DROP OFF ARRIVAL\"", dropOff);
            Assert.Contains("[streetViewPanoramaFragment] StreetViewPanoramaView", dropOff);
            Assert.Equal(new[] { "Activated", "Driver En Route", "Pickup Arrive", "In Transit", "DropOffArrive" }, Events(6101));
        }

        [Fact]
        public void DropOffInfo_VisitedTwice_StartRidePromptAtThePickUp()
        {
            var device = DriveToPickUp(out _);
            device.Execute("tap btnArrived");
            device.Execute("back");
            device.Execute("tap btnArrived");
            PickupDropInfoFragment.timerForDOStartRide.Interval = 300;
            device.Execute(AtPickUp);

            var screen = device.Execute("wait 1");

            Assert.Contains("[txtHeading] TextView \"DROP-OFF INFO\"", screen);
            Assert.Contains("[btnNo]", screen);
            Assert.DoesNotContain("btnStartRideForDO", screen);
        }

        [Fact]
        public void DropOffArrival_StartRideTwice_OneArrivalThenComplete()
        {
            var device = DriveToPickUp(out _);
            device.Execute("tap btnArrived");
            device.Execute("tap btnStartRideForDO");
            device.Execute("tap imgCross");
            device.Execute("tap btnStartRideForDO");
            device.Execute("tap btnNo");
            PickupDropInfoFragment.timerForDropoffArrival.Interval = 300;
            device.Execute(AtDropOff);
            device.Execute("wait 1");
            device.Execute("tap btnComplete");

            var screen = device.Execute("wait 10");

            Assert.Contains("[txtHeading] TextView \"TRIP SEARCH\"", screen);
            Assert.DoesNotContain("crash:", screen);
            Assert.Equal(new[] { "Activated", "Driver En Route", "Pickup Arrive", "In Transit", "DropOffArrive", "Complete" }, Events(6101));
        }

        [Fact]
        public void Complete_WithNote_BackToSearchAndEveryEventStoredInOrder()
        {
            var device = DriveToPickUp(out _);
            device.Execute("tap btnArrived");
            device.Execute("tap btnStartRideForDO");
            device.Execute("tap btnNo");
            device.Execute("type editDriverNotes Walker left in the van");
            var screen = device.Execute("tap btnComplete");

            Assert.Contains("[txtHeading] TextView \"TRIP SEARCH\"", screen);
            Assert.DoesNotContain("\"61001\"", screen);
            Assert.Equal(new[] { "Activated", "Driver En Route", "Pickup Arrive", "In Transit", "Complete" }, Events(6101));
            lock (Routes.DriverStore.Gate) Assert.Equal("Walker left in the van", Routes.DriverStore.DriverTrip("6101").Str("DriverNote"));
        }

        [Fact]
        public void Back_DuringTrip_StepsTheStatusBack()
        {
            var device = DriveToPickUp(out _);
            device.Execute("tap btnArrived");
            var doInfoBack = device.Execute("back");
            var mapBack = device.Execute("back");
            var puInfoBack = device.Execute("back");

            Assert.Contains("\"PICKUP ARRIVAL\"", doInfoBack);
            Assert.Contains("\"PICK UP INFO\"", mapBack);
            Assert.Contains("\"TRIP SEARCH\"", puInfoBack);
            Assert.Equal(new[] { "Activated", "Driver En Route", "Pickup Arrive", "Driver En Route", "Activated", "Scheduled" }, Events(6101));
        }

        [Fact]
        public void Offline_EventsQueued_AreSentWhenTheConnectionReturns()
        {
            var device = SignInEric(out _);
            device.Execute("tap btnActive");
            device.Execute("network off");
            device.Execute("tap btnStartRide");
            device.Execute("tap btnNo");
            var queued = new SQLHelper().SelectTableOffLineDataSyncDB().Select(r => r.EventType).ToList();
            device.Execute("network on");

            Assert.Equal(new[] { "Driver En Route" }, queued);
            Assert.Empty(new SQLHelper().SelectTableOffLineDataSyncDB());
            Assert.Equal(new[] { "Activated", "Driver En Route" }, Events(6101));
            lock (Routes.DriverStore.Gate) Assert.Equal(31, Routes.DriverStore.TripEvents(6101).Last().Int("VehicleId"));
        }

        [Fact]
        public void Offline_QueueRefusedByServer_RowsAreKept()
        {
            var device = SignInEric(out _);
            device.Execute("tap btnActive");
            device.Execute("network off");
            device.Execute("tap btnStartRide");
            device.Execute("tap btnNo");
            lock (Routes.DriverStore.Gate) Routes.DriverStore.Tokens.Clear();
            device.Execute("network on");

            Assert.Single(new SQLHelper().SelectTableOffLineDataSyncDB());
            Assert.Equal(new[] { "Activated" }, Events(6101));
        }

        [Fact]
        public void Offline_QueueOfTwoTrips_EachEventReachesItsOwnTrip()
        {
            var device = SignInEric(out _);
            device.Execute("network off");
            device.Ui.Invoke(() =>
            {
                var utility = new Utility(device.Top);
                _ = utility.SubmitDriverEventDetail("6101", "203", "102", "Activated");
                _ = utility.SubmitDriverEventDetail("6102", "203", "101", "Activated");
            });
            device.Execute("network on");

            Assert.Equal(new[] { "Activated" }, Events(6101));
            Assert.Equal(new[] { "Activated" }, Events(6102));
        }

        [Fact]
        public void Settings_SimplifiedSaved_ActivateOffersNavigation()
        {
            var device = SignInEric(out _);
            device.Execute("tap imgHamburger");
            var settings = device.Execute("tap drawerListView 2");
            device.Execute("check switchSimplified");
            device.Execute("tap btnSaveSettings");
            device.Execute("tap imgHamburger");
            device.Execute("tap drawerListView 0");
            var dialog = device.Execute("tap btnActive");
            var navigation = device.Execute("tap btnYes");

            Assert.Contains("(unchecked)", settings);
            Assert.True(SplashActivity.sharedPreferences.GetBoolean("simplifiedEnabled", false));
            Assert.Contains("-- dialog", dialog);
            Assert.Contains("[txtAddress] TextView \"350 5TH AVE, NEW YORK, NY, 10118\"", dialog);
            Assert.Contains("google.navigation:q=40.7484,-73.9857", navigation);
            Assert.Equal(new[] { "Driver En Route" }, Events(6101));
        }

        [Fact]
        public void Logout_FromMenu_ShowsSignInAndEndsTheToken()
        {
            var device = SignInEric(out _);
            var token = Store.TokenOf(SplashActivity.sharedPreferences.GetString("token", null));
            device.Execute("tap imgHamburger");
            var screen = device.Execute("tap drawerListView 3");

            Assert.StartsWith("== SignInActivity", screen);
            lock (Routes.DriverStore.Gate) Assert.False(Routes.DriverStore.Tokens.ContainsKey(token));
        }
    }
}

using System.Text.Json.Nodes;
using AndroidHost;
using MeltaVo.Droid;
using MeltaVo.Droid.Fragments;
using MeltaVo.Droid.Helper;
using MeltaVo.Models;
using MeltaVo.Server;
using Microsoft.AspNet.SignalR.Client;
using Xunit;

namespace MeltaVo.Tests
{
    /// <summary>
    /// Live tracking on Bob's will-call leg 1102 (R-1001, in three days), which Eric drives and Grace follows.
    /// Only one app runs in this process (its statics), so while the member's or the provider's device tracks, the
    /// driver's side is a SignalR 2 client that posts to the hub what the driver's app posts.
    /// </summary>
    [Collection("app")]
    public class TrackingTests : IDisposable
    {
        const int Leg = 1102;
        const string Bob = "bob.brown@meltavo.example", Eric = "eric.fox@meltavo.example";
        /// <summary>
        /// Posted positions are compared as the exact strings given here, so these must stay in the
        /// same text form.
        /// </summary>
        const string NearPickUp = "39.795", NearPickUpLng = "-89.64", PickUp = "39.78962", PickUpLng = "-89.64722";
        const string NearDropOff = "39.782", NearDropOffLng = "-89.671";
        readonly ServerFixture server;
        readonly List<(JsonObject Trip, string Status)> statuses;

        public TrackingTests(ServerFixture server)
        {
            this.server = server;
            // Timers left running by an earlier test could post for this leg while the snapshot is
            // taken.
            DeviceSteps.StopTripTimers();
            lock (server.Store.Gate)
            {
                // This snapshots the leg's status in all three lists, so Dispose can put each one
                // back.
                statuses = new[] { "memberTrips", "driverTrips", "providerTripLegs" }
                    .SelectMany(list => server.Store.Where(list, t => t.Int("TripLegId") == Leg))
                    .Select(t => (t, t.Str("Status"))).ToList();
                // The matches are taken first, so the removals do not change the list being
                // enumerated.
                foreach (var stored in server.Store.Where("driverLocations", l => l.Int("TripLegId") == Leg).ToList())
                    server.Store.List("driverLocations").Remove(stored);
            }
        }

        /// <summary>The leg goes back to the statuses it had, so the member's activation test still finds it as before.</summary>
        public void Dispose()
        {
            DeviceSteps.StopTripTimers();
            lock (server.Store.Gate)
                foreach (var (trip, status) in statuses) trip["Status"] = status;
        }

        List<string> Posted()
        {
            lock (server.Store.Gate)
                return server.Store.Where("driverLocations", l => l.Int("TripLegId") == Leg).Select(l => l.Str("Lat") + "," + l.Str("Long") + " " + l.Str("DriverStatus")).ToList();
        }

        /// <summary>Runs the device until <paramref name="done"/> holds (hub messages arrive on their own time); returns the screen.</summary>
        static string Until(AndroidDevice device, Func<string, bool> done)
        {
            var screen = device.Execute("screen");
            // This waits at most 40 × 0.25 s = 10 s of device time. If the condition never holds,
            // it returns the last screen so the failing assertion shows it.
            for (var i = 0; i < 40 && !done(screen); i++) screen = device.Execute("wait 0.25");
            return screen;
        }

        /// <summary>Eric on the pick-up info page of leg 1102, with the 20-second upload timer made quick.</summary>
        AndroidDevice EricOnTheLeg()
        {
            var device = server.NewDevice(out _);
            // The location is set before sign-in, so the first upload carries NearPickUp.
            device.Execute("location " + NearPickUp + " " + NearPickUpLng);
            device.SignIn(Eric, "Driver#Ready3");
            device.Execute("select spinnerVehicle 1");
            device.Execute("tap txtDateValue");
            // The leg is scheduled three days ahead, so the date picked must match for it to be
            // listed.
            device.Execute("pick " + DateTime.Today.AddDays(3).ToString("yyyy-MM-dd"));
            Assert.Contains("[txtHeading] TextView \"PICK UP INFO\"", device.Execute("tap btnActive"));
            // Activation has started the timer. A 300 ms interval lets a test see several uploads
            // within a few waits.
            PickupDropInfoFragment.timerForSignalR.Interval = 300;
            return device;
        }

        /// <summary>The driver's app posting one position of the leg (Utility.InsertGeocodesAsync's PostLocation).</summary>
        async Task DriverPosts(string lat, string lng, string status)
        {
            string token;
            // Each post carries a token issued to Eric, as a signed-in driver's app would send.
            lock (server.Store.Gate) token = server.Store.IssueToken(server.Store.FindUser(Eric));
            using var hub = new HubConnection(server.Url + "/", new Dictionary<string, string> { { "UserName", Eric } });
            var proxy = hub.CreateHubProxy("MainClass");
            await hub.Start();
            await proxy.Invoke("PostLocation", new DriverLocationDetailsSignalR
            {
                TriplegId = Leg, DriverId = 203, DriverStatus = status, username = Eric, Token = token, MemberUsername = Bob,
                driverLocationsDetails = { new DriverLocationSignalR { Lat = lat, Long = lng, CurrentTime = DateTime.Now } },
            });
        }

        void WaitForHubClient(string userName)
        {
            // Posts sent before the tracking screen's hub client has started would not reach it.
            for (var i = 0; i < 40 && !Routes.Hub.Clients.Any(c => c.UserName == userName && c.Started); i++) Thread.Sleep(250);
        }

        [Fact]
        public void DriverPosition_EachTick_StoredInSQLiteThenSentToTheHubAndRemoved()
        {
            var device = EricOnTheLeg();

            Until(device, _ => Posted().Count > 0);
            PickupDropInfoFragment.timerForSignalR.Stop();
            // This gives the last upload time to finish and delete its rows before the local table
            // is checked for emptiness.
            device.Execute("wait 0.5");

            Assert.Contains("39.795,-89.64 Activated", Posted());
            Assert.Empty(new SQLHelper().SelectTableLocationHistory());
        }

        [Fact]
        public void DriverPosition_Offline_KeptInSQLiteAndSentAfterTheNextSignIn()
        {
            var device = EricOnTheLeg();
            device.Execute("network off");
            // While offline, every tick stores the current position again. That is why the kept
            // rows are compared after Distinct.
            device.Execute("wait 0.7");
            device.Execute("location " + PickUp + " " + PickUpLng);
            device.Execute("wait 0.7");
            PickupDropInfoFragment.timerForSignalR.Stop();
            var kept = new SQLHelper().SelectTableLocationHistory(1).Select(r => r.Lat + "," + r.Long + " Activated").Distinct().ToList();
            Assert.Empty(Posted());

            // Starting again from the same data folder signs in from the saved token, and that
            // sends the rows kept offline.
            var again = MeltaVo.Device.Program.Boot(server.Url, device.DataFolder);
            again.Start();
            Until(again, _ => Posted().Distinct().Count() == kept.Count);

            Assert.Equal(new[] { "39.795,-89.64 Activated", "39.78962,-89.64722 Activated" }, kept);
            Assert.Equal(kept, Posted().Distinct());
            Assert.Empty(new SQLHelper().SelectTableLocationHistory());
        }

        [Fact]
        public async Task MemberTracksDriver_CarMovesStatusAndTimesFollow_RatingOpensAtTheEnd()
        {
            var device = server.NewDevice(out _);
            device.SignIn(Bob, "Member#Pass1");
            // Row 2 of the member's list is leg 1102.
            device.Execute("tap lstTrips 2");
            device.Execute("tap btnActivateTrip");
            var track = device.Execute("tap btnTrackDriver");
            WaitForHubClient(Bob);

            await DriverPosts(NearPickUp, NearPickUpLng, "Driver En Route");
            // Each post is waited for before the next, so the screen shows the statuses in the
            // order sent.
            var enRoute = Until(device, s => s.Contains("Driver is "));
            await DriverPosts(PickUp, PickUpLng, "Pickup Arrive");
            var pickedUp = Until(device, s => s.Contains("ETA is "));
            await DriverPosts(NearDropOff, NearDropOffLng, "DropOffArrive");
            Until(device, s => s.Contains("marker " + NearDropOff + "," + NearDropOffLng));
            // The Complete event goes straight into the store, as the driver's app would record
            // it. The member's screen reacts by opening the rating.
            lock (server.Store.Gate)
                server.Store.AddTripEvent(server.Store.DriverTrip(Leg.ToString()), server.Store.FindUser(Eric), "Complete", "", NearDropOff, NearDropOffLng, "31", "online");
            var rating = Until(device, s => s.Contains("Rate Your Ride"));

            Assert.Contains("[txtHeading] TextView \"Track Driver\"", track);
            Assert.Contains("[txtDriverName] TextView \"Eric Fox\"", track);
            Assert.Contains("[txtStatusName] TextView \"Activated\"", track);
            Assert.Contains("[txtStatusName] TextView \"Driver En Route\"", enRoute);
            Assert.Matches("\\[txtStatusValue\\] TextView \"Driver is \\d+ mins? away.\"", enRoute);
            Assert.Contains("marker 39.795,-89.64 \"\"", enRoute);
            Assert.Contains("[txtDO] TextView \"DO:\"", pickedUp);
            Assert.Contains("[txtDOAddress] TextView \"1420 Maple Avenue, Springfield, IL, 62704\"", pickedUp);
            Assert.Matches("\\[txtStatusValue\\] TextView \"ETA is \\d+ mins?\"", pickedUp);
            Assert.Contains("marker 39.78962,-89.64722 \"\"", pickedUp);
            // A new position moves the driver's marker instead of adding a second one.
            Assert.DoesNotContain("marker 39.795,-89.64 \"\"", pickedUp);
            Assert.Contains("[txtHeading] TextView \"Rate Your Ride\"", rating);
            Assert.Contains("[tripIdValue] TextView \"R-1001\"", rating);
        }

        [Fact]
        public async Task ProviderTracksDriver_SendLocationMovesTheMarker()
        {
            var device = server.NewDevice(out _);
            device.SignIn("grace.hill@meltavo.example", "Provider#5");
            // The row is found by its pick-up address rather than by index, and its button is
            // clicked on the UI thread through the view itself.
            device.Ui.Invoke(() =>
            {
                var trips = (Android.Widget.ListView)device.Top.FindViewById(Resource.Id.listview);
                var leg = Enumerable.Range(0, trips.ChildCount).Select(trips.GetChildAt)
                    .First(item => ((Android.Widget.TextView)item.FindViewById(Resource.Id.txtPuValue)).Text.Contains("1025 SOUTH 6TH STREET"));
                leg.FindViewById(Resource.Id.btnActive).PerformClick();
            });
            device.Execute("screen");
            var track = device.Execute("tap btnTrackAssigendDriver");
            WaitForHubClient("grace.hill@meltavo.example");

            await DriverPosts(NearPickUp, NearPickUpLng, "Driver En Route");
            var moved = Until(device, s => s.Contains("marker 39.795,-89.64"));

            Assert.Contains("[txtHeading] TextView \"Track Assigned Driver\"", track);
            Assert.Contains("[txtDriverName] TextView \"Eric Fox\"", track);
            Assert.Contains("[txtCarModel] TextView \"Ford Transit\"", track);
            Assert.Contains("[txtCarNumber] TextView \"MLT-3031\"", track);
            Assert.Contains("marker 39.795,-89.64 \"39.795,-89.64\"", moved);
        }
    }
}

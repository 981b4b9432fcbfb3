using System.Globalization;
using System.Text.Json.Nodes;
using AndroidHost;
using MeltaVo.Server;
using Xunit;

namespace MeltaVo.Tests
{
    /// <summary>The member's trip request, from the drawer's REQUEST TRIP to the submitted request.</summary>
    [Collection("app")]
    public class RequestTripTests
    {
        const string Bob = "bob.brown@meltavo.example", BobPassword = "Member#Pass1";
        const string CallCentre = "8005550100";
        const string Hospital = "Springfield General Hospital, 800 E Carpenter St, Springfield, IL 62769, USA";
        readonly ServerFixture server;

        /// <summary>The appointment day the requests use (three days ahead, inside the picker's range).</summary>
        static readonly DateTime Day = DateTime.Today.AddDays(3);

        public RequestTripTests(ServerFixture server)
        {
            this.server = server;
        }

        // ---- steps ----

        /// <summary>Signs Bob in and taps REQUEST TRIP in the drawer.</summary>
        AndroidDevice StartRequest(out string screen)
        {
            var device = server.NewDevice(out _);
            device.SignIn(Bob, BobPassword);
            device.Execute("tap imgHamburger");
            screen = device.Execute("tap left_drawer 2");
            return device;
        }

        /// <summary>From the re-confirmation screen through the questionnaire to member information ("Ambulatory Door to Door").</summary>
        static string ToMemberInformation(AndroidDevice device)
        {
            foreach (var step in new[] { "tap btnNO", "tap btnNext", "tap btnYES", "tap btnYES" }) device.Execute(step);
            return device.Execute("tap \"YES\"");
        }

        /// <summary>Member information → appointment (Day, time, first reason) → the route screen.</summary>
        static string ToRoute(AndroidDevice device, string time = "10:30")
        {
            device.Execute("tap btnNext");
            device.Execute("tap edittxtappointmentDate");
            device.Execute("pick " + Day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            device.Execute("tap edittxtappointmentTime");
            device.Execute("pick " + time);
            device.Execute("tap \"YES\"");
            device.Execute("select spinnerreasonforappointment 1");
            return device.Execute("tap buttonNext");
        }

        /// <summary>Types a drop-off and takes its first suggestion.</summary>
        static string ChooseDropOff(AndroidDevice device, string typed)
        {
            device.Execute("type dropOffAddressSearchBox " + typed);
            return device.Execute("tap dropOffAddressSearchBox 0");
        }

        /// <summary>A first leg to the hospital at 10:30, on to the "more appointments" question.</summary>
        static string FirstLegToHospital(AndroidDevice device)
        {
            ToRoute(ToMemberInformationOf(device));
            ChooseDropOff(device, "general");
            device.Execute("tap btnNext");
            device.Execute("tap btnNext");
            return device.Execute("tap btnNext");
        }

        static AndroidDevice ToMemberInformationOf(AndroidDevice device)
        {
            ToMemberInformation(device);
            return device;
        }

        /// <summary>No more appointments, no return trip: the review.</summary>
        static string ToReview(AndroidDevice device)
        {
            device.Execute("tap btnNO");
            return device.Execute("tap btnNO");
        }

        /// <summary>The hospital leg, then one on to Capitol Physical Therapy with no appointment time and a 13:00 pick-up: the review.</summary>
        static string TwoLegsToReview(AndroidDevice device)
        {
            FirstLegToHospital(device);
            device.Execute("tap btnYES");
            device.Execute("check checkBoxAppointmentTime");
            device.Execute("select spinnerreasonforappointment 2");
            device.Execute("tap buttonNext");
            ChooseDropOff(device, "capitol");
            device.Execute("tap btnNext");
            device.Execute("tap btnNext");
            device.Execute("tap txPickUpTime");
            device.Execute("pick 13:00");
            device.Execute("tap \"YES\"");
            device.Execute("tap btnNext");
            return ToReview(device);
        }

        // ---- server data ----

        static T WithStore<T>(Func<Store, T> read)
        {
            var store = Routes.RequestTripStore;
            lock (store.Gate) return read(store);
        }

        /// <summary>Changes one field of Bob's request data for the length of a test.</summary>
        static IDisposable ArrangeBob(string field, JsonNode value)
        {
            var old = WithStore(s => Bob102(s)[field]?.DeepClone());
            WithStore(s => Bob102(s)[field] = value);
            return new Restore(() => WithStore(s => Bob102(s)[field] = old));
        }

        static JsonObject Bob102(Store store) => store.Where("requestTripMembers", m => m.Int("MemberId") == 102).First();

        sealed class Restore : IDisposable
        {
            readonly Action undo;
            public Restore(Action undo) { this.undo = undo; }
            public void Dispose() => undo();
        }

        static JsonObject LastRequest() =>
            WithStore(s => (JsonObject)s.Where(Routes.RequestedTrips, r => r.Int("MemberId") == 102).OrderBy(r => r.Int("TripId")).Last().DeepClone());

        static int RequestCount() => WithStore(s => s.Where(Routes.RequestedTrips, r => r.Int("MemberId") == 102).Count());

        static JsonObject Place(string placeId) =>
            WithStore(s => (JsonObject)s.Where("addressBook", p => p.Str("PlaceId") == placeId).First().DeepClone());

        /// <summary>The pick-up the wizard works out: the appointment less the drive (at the server's speed) and the level's delay.</summary>
        static string EstimatedPickup(string fromPlace, string toPlace, string appointment, int delayMinutes)
        {
            JsonObject from = Place(fromPlace), to = Place(toPlace);
            var metres = Routes.Metres((double)from["Latitude"], (double)from["Longitude"], (double)to["Latitude"], (double)to["Longitude"]);
            var minutes = (int)Math.Round(Math.Round(metres / Routes.TravelSpeed) / 60.0);
            return DateTime.Parse(appointment, CultureInfo.InvariantCulture).AddMinutes(-(minutes + delayMinutes)).ToString("hh:mm tt", CultureInfo.InvariantCulture);
        }

        // ---- the jobs ----

        [Fact]
        public void Start_PreviousLevelOfService_ChoosesConfirmationOrQuestionnaire()
        {
            using (ArrangeBob("PreviousLevelOfServiceId", null))
            {
                StartRequest(out var screen);
                Assert.Contains("[txtHeading] TextView \"REQUEST TRIP\"", screen);
                Assert.Contains("we will need to ask you a few questions to determine your level of service.", screen);
            }
            using (ArrangeBob("PreviousLevelOfServiceId", 3))
            {
                StartRequest(out var screen);
                Assert.Contains("We previously determined that you would need Wheelchair service. With this service, you may remain seated", screen);
                Assert.Contains("[btnYES] Button \"YES\"", screen);
            }
        }

        [Fact]
        public void Questionnaire_ProposesEachLevel_GurneyCallsTheCallCentre()
        {
            var device = StartRequest(out _);
            device.Execute("tap btnNO");
            Assert.Contains("\"Are you able to walk?\"", device.Execute("tap btnNext"));

            device.Execute("tap btnYES");
            Assert.Contains("It appears you will need Ambulatory Curb to Curb service.", device.Execute("tap btnNO"));
            device.Execute("tap \"NO\"");
            device.Execute("back");
            device.Execute("tap btnNO");
            var gurney = device.Execute("tap btnNO");
            Assert.Contains("It appears you will need Gurney or Ambulance service, which cannot be scheduled in the app. To schedule your transportation, please call in at " + CallCentre, gurney);
            Assert.Contains("intent: android.intent.action.DIAL tel:" + CallCentre, device.Execute("tap \"CALL\""));

            Assert.Contains("It appears you will need Wheelchair service.", device.Execute("tap btnYES"));
            var memberInformation = device.Execute("tap \"YES\"");
            Assert.Contains("[txtLevelofSerivceValue] TextView \"Wheelchair\"", memberInformation);
        }

        [Fact]
        public void MemberInformation_TagsAndTenDigitPhone_UpdateThePrimaryContact()
        {
            using var arranged = ArrangeBob("PrimaryContact", "2175550187");
            var device = StartRequest(out _);
            var screen = ToMemberInformation(device);
            Assert.Contains("[txtLevelofSerivceValue] TextView \"Ambulatory Door to Door\"", screen);
            Assert.Contains("[txtMemberPhoneValue] EditText \"(217) 555-0187\"", screen);

            device.Execute("tap ddlSpecification");
            device.Execute("tap listViewSpinner 1");
            device.Execute("tap listViewSpinner 3");
            Assert.Contains("[ddlSpecification] Button \"Oxygen, Escort Needed\"", device.Execute("tap btnPopUpOk"));

            Assert.DoesNotContain("error:", device.Execute("type txtMemberPhoneValue (21)7555019"));
            device.Execute("type txtMemberPhoneValue 21755501");
            var refused = device.Execute("tap btnNext");
            Assert.Contains("title: Incorrect Phone Number", refused);
            Assert.Contains("[txtMemberPhoneValue] EditText hint", refused);
            device.Execute("tap \"OK\"");

            Assert.Contains("\"(217) 555-0199\"", device.Execute("type txtMemberPhoneValue 2175550199"));
            Assert.Contains("[txtLevelofSerivce] TextView \"Appointment information\"", device.Execute("tap btnNext"));
            Assert.Equal("2175550199", WithStore(s => Bob102(s).Str("PrimaryContact")));
        }

        [Fact]
        public void MemberInformation_LevelNotCovered_OffersTheCallCentre()
        {
            using var arranged = ArrangeBob("CoveredLevelOfServiceIds", new JsonArray(1, 2));
            var device = StartRequest(out _);
            foreach (var step in new[] { "tap btnNO", "tap btnNext", "tap btnNO", "tap btnYES", "tap \"YES\"" }) device.Execute(step);

            var screen = device.Execute("tap btnNext");

            Assert.Contains("[txtPopUpMessageHeader] TextView \"Service Not Covered\"", screen);
            Assert.Contains("not covered by your health plan. if you believe you are receiving this in error,please call us at " + CallCentre, screen);
            Assert.Contains("intent: android.intent.action.DIAL tel:" + CallCentre, device.Execute("tap \"CALL\""));
        }

        [Fact]
        public void Appointment_DateWithinAMonth_TimeAndReasonRequired()
        {
            var device = StartRequest(out _);
            ToMemberInformation(device);
            device.Execute("tap btnNext");

            var picker = device.Execute("tap edittxtappointmentDate");
            var first = DateTime.Now.Hour >= 18 ? DateTime.Today.AddDays(2) : DateTime.Today.AddDays(1);
            Assert.Contains("date: " + first.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), picker);
            var last = DateTime.Today.AddDays(DateTime.Now.Hour >= 18 ? 29 : 30);
            var clamped = device.Execute("pick " + DateTime.Today.AddDays(45).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            Assert.Contains("[edittxtappointmentDate] EditText \"" + last.ToString("ddd, MMMM dd, yyyy", CultureInfo.InvariantCulture) + "\"", clamped);

            device.Execute("tap edittxtappointmentTime");
            device.Execute("pick 10:30");
            Assert.Contains("[edittxtappointmentTime] EditText \"10:30 AM\"", device.Execute("tap \"YES\""));
            Assert.Contains("toast: Please select reason for appointment.", device.Execute("tap buttonNext"));
            device.Execute("select spinnerreasonforappointment 2");
            Assert.Contains("[txtambulatory] TextView \"Confirm appointment route\"", device.Execute("tap buttonNext"));
        }

        [Fact]
        public void Appointment_NewRequest_PickerStartsAfreshNotOnTheLastRequestsDate()
        {
            var device = StartRequest(out _);
            ToMemberInformation(device);
            device.Execute("tap btnNext");
            device.Execute("tap edittxtappointmentDate");
            device.Execute("pick " + Day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            device.Execute("tap edittxtappointmentDate");
            device.Execute("tap \"Cancel\"");

            device.Execute("tap imgHamburger");
            device.Execute("tap left_drawer 2");
            ToMemberInformation(device);
            device.Execute("tap btnNext");
            var picker = device.Execute("tap edittxtappointmentDate");

            var first = DateTime.Now.Hour >= 18 ? DateTime.Today.AddDays(2) : DateTime.Today.AddDays(1);
            Assert.Contains("date: " + first.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), picker);
        }

        [Fact]
        public void Appointment_DateChangedAfterBack_TheRequestKeepsTheNewDate()
        {
            var device = StartRequest(out _);
            ToRoute(ToMemberInformationOf(device));
            device.Execute("back");
            device.Execute("tap edittxtappointmentDate");
            device.Execute("pick " + Day.AddDays(2).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
            device.Execute("tap edittxtappointmentTime");
            device.Execute("pick 10:30");
            device.Execute("tap \"YES\"");
            device.Execute("tap buttonNext");
            ChooseDropOff(device, "general");
            foreach (var step in new[] { "tap btnNext", "tap btnNext", "tap btnNext" }) device.Execute(step);
            ToReview(device);
            device.Execute("tap btnReviewTripNEXT");

            Assert.Equal(5, LastRequest().Int("DaysFromToday"));
        }

        [Fact]
        public void Route_HomeAndTypedDropOff_MapAndEstimatedPickup()
        {
            var device = StartRequest(out _);
            var route = ToRoute(ToMemberInformationOf(device));
            Assert.Contains("[pickupAddressSearchBox] AutoCompleteTextView \"1420 Maple Ave, Springfield, IL 62704, USA\"", route);

            var suggestions = device.Execute("type dropOffAddressSearchBox dialysis");
            Assert.Contains("item 0 \"Lakeside Dialysis Center, 2100 Stevenson Dr, Springfield, IL 62703, USA\"", suggestions);
            var map = device.Execute("tap dropOffAddressSearchBox 0");
            Assert.Contains("marker 39.78174,-89.67312 \"PU\"", map);
            Assert.Contains("marker 39.7628,-89.6259 \"DO\"", map);
            Assert.Contains("route of 9 points", map);

            device.Execute("tap btnNext");
            var pickup = device.Execute("tap btnNext");
            var expected = EstimatedPickup("place-1420-maple-ave", "place-lakeside-dialysis", "10:30 AM", 15);
            Assert.Contains("[txPickUpTime] EditText \" " + expected + "\"", pickup);
        }

        [Fact]
        public void Route_NoDropOffChosen_AsksForTheDropOff()
        {
            MeltaVo.Constants.latlngDO = null; // a freshly started app: no drop-off chosen yet
            var device = StartRequest(out _);
            ToRoute(ToMemberInformationOf(device));

            var screen = device.Execute("tap btnNext");

            Assert.Contains("toast: Please enter a valid drop-off address.", screen);
        }

        [Fact]
        public void Route_PickupChosenAfterDropOff_KeepsTheFacilityName()
        {
            var device = StartRequest(out _);
            ToRoute(ToMemberInformationOf(device));
            ChooseDropOff(device, "general");
            device.Execute("type pickupAddressSearchBox westside");
            device.Execute("tap pickupAddressSearchBox 0");

            var facility = device.Execute("tap btnNext");

            Assert.Contains("[edittxtDropOffAddress] EditText \"Springfield General Hospital\"", facility);
        }

        [Fact]
        public void Route_FailedRouteLookup_DoesNotCrashTheMap()
        {
            var device = StartRequest(out _);
            ToRoute(ToMemberInformationOf(device));
            device.Execute("type dropOffAddressSearchBox general");
            WithStore(s =>
            {
                foreach (var token in s.Tokens.Where(t => t.Value == Bob).Select(t => t.Key).ToList()) s.Tokens.Remove(token);
                return 0;
            });

            var screen = device.Execute("tap dropOffAddressSearchBox 0");

            Assert.DoesNotContain("crash:", screen);
            Assert.Contains("toast: The service is not available right now.", screen);
            Assert.DoesNotContain("route of", screen);
        }

        [Fact]
        public void Facility_NameAndPhoneChecks()
        {
            var device = StartRequest(out _);
            ToRoute(ToMemberInformationOf(device));
            ChooseDropOff(device, "general");
            Assert.Contains("[edittxtBusinessphonevalue] EditText \"(217) 555-0142\"", device.Execute("tap btnNext"));

            Assert.DoesNotContain("error:", device.Execute("type edittxtBusinessphonevalue (21)7555014"));
            device.Execute("type edittxtBusinessphonevalue 21755");
            var shortPhone = device.Execute("tap btnNext");
            Assert.Contains("message: Please enter a valid 10-digit phone number.", shortPhone);
            device.Execute("tap \"OK\"");
            device.Execute("type edittxtBusinessphonevalue 2175550142");
            device.Execute("type edittxtDropOffAddress SG");
            Assert.Contains("toast: Facility name must be at least 3 characters in length.", device.Execute("tap btnNext"));
            device.Execute("type edittxtDropOffAddress General Hospital");
            Assert.Contains("[txtLevelofSerivce] TextView \"Confirm pickup time\"", device.Execute("tap btnNext"));
        }

        [Fact]
        public void PickupTime_NotAfterTheEstimate()
        {
            var device = StartRequest(out _);
            ToRoute(ToMemberInformationOf(device));
            ChooseDropOff(device, "general");
            device.Execute("tap btnNext");
            var estimate = EstimatedPickup("place-1420-maple-ave", "place-springfield-general", "10:30 AM", 15);
            Assert.Contains("[txPickUpTime] EditText \" " + estimate + "\"", device.Execute("tap btnNext"));

            device.Execute("tap txPickUpTime");
            device.Execute("pick 10:25");
            var late = device.Execute("tap \"YES\"");
            Assert.Contains("toast: Pickup time must be less than default system pickup time.", late);
            Assert.Contains("[txPickUpTime] EditText \" " + estimate + "\"", late);

            device.Execute("tap txPickUpTime");
            device.Execute("pick 09:45");
            Assert.Contains("[txPickUpTime] EditText \" 09:45\"", device.Execute("tap \"YES\""));
            Assert.Contains("[txt_levelofservice] TextView \"Additional appointments\"", device.Execute("tap btnNext"));
        }

        [Fact]
        public void MoreAppointments_SecondLegAndWillCallReturnHome()
        {
            var device = StartRequest(out _);
            FirstLegToHospital(device);

            var second = device.Execute("tap btnYES");
            Assert.Contains("[edittxtappointmentDate] EditText \"" + Day.ToString("ddd, MMMM dd, yyyy", CultureInfo.InvariantCulture) + "\" (disabled)", second);
            device.Execute("check checkBoxAppointmentTime");
            device.Execute("select spinnerreasonforappointment 2");
            Assert.Contains("[pickupAddressSearchBox] AutoCompleteTextView \"" + Hospital + "\" (disabled)", device.Execute("tap buttonNext"));
            ChooseDropOff(device, "capitol");
            device.Execute("tap btnNext");
            device.Execute("tap btnNext");
            device.Execute("tap txPickUpTime");
            device.Execute("pick 13:00");
            device.Execute("tap \"YES\"");
            var legs = device.Execute("tap btnNext");
            Assert.Contains("[txt_triptcount] TextView \"2\"", legs);
            Assert.Contains("[lbl_BusinessName] TextView \"Capitol Physical Therapy\"", legs);

            device.Execute("tap btnNO");
            var ret = device.Execute("tap btnYES");
            Assert.Contains("[txtambulatory] TextView \"Your return trip\"", ret);
            Assert.Contains("[dropOffAddressSearchBox] AutoCompleteTextView \"1420 Maple Ave, Springfield, IL 62704, USA\" (disabled)", ret);
            device.Execute("tap btnNext");
            device.Execute("check checkBoxWillCall");
            var review = device.Execute("tap btnNext");
            Assert.Contains("[txttripCount] TextView \"3\"", review);
            Assert.Contains("[txtPUTime] TextView \"WCall\"", review);
            Assert.Contains("[txtBusinessName] TextView \"Return Home\"", review);
        }

        [Fact]
        public void Review_Submit_StoresTheRequestAndShowsItPending()
        {
            var device = StartRequest(out _);
            FirstLegToHospital(device);
            var review = ToReview(device);
            Assert.Contains("[txtLevelofSerivce] TextView \"Review your trip\"", review);
            var before = RequestCount();

            var home = device.Execute("tap btnReviewTripNEXT");

            Assert.Contains("tab 2 \"Pending\" (selected)", home);
            Assert.Contains("10:30 at Springfield General Hospital", home);
            Assert.Equal(before + 1, RequestCount());
            var request = LastRequest();
            Assert.Equal("Ambulatory Door to Door", request.Str("LOS"));
            Assert.Equal(3, request.Int("DaysFromToday"));
            var leg = (JsonObject)request["legs"][0];
            Assert.Equal("1420 Maple Avenue", leg.Str("PickupAddress"));
            Assert.Equal("Springfield General Hospital", leg.Str("DropName"));
            Assert.Equal("10:30", leg.Str("DropOffTime"));
            Assert.DoesNotContain("Leave?", device.Execute("back"));
        }

        [Fact]
        public void Review_EditLeg_ComesBackWithTheChange()
        {
            var device = StartRequest(out _);
            FirstLegToHospital(device);
            ToReview(device);

            Assert.Contains("[txtPopUpHeader] TextView \"Edit Trip\"", device.Execute("tap lnrReviewTripList 0"));
            Assert.Contains("[edittxtappointmentTime] EditText \"10:30 AM\"", device.Execute("tap \"YES\""));
            device.Execute("tap edittxtappointmentTime");
            device.Execute("pick 11:00");
            device.Execute("tap \"YES\"");
            foreach (var step in new[] { "tap buttonNext", "tap btnNext", "tap btnNext" }) device.Execute(step);
            var review = device.Execute("tap btnNext");

            Assert.Contains("[txtLevelofSerivce] TextView \"Review your trip\"", review);
            Assert.Contains("[txtDOTime] TextView \"11:00 AM\"", review);
            Assert.Contains("[txtPUTime] TextView \"" + EstimatedPickup("place-1420-maple-ave", "place-springfield-general", "11:00 AM", 15) + "\"", review);
        }

        [Fact]
        public void Review_EditedDropOff_MovesTheNextLegsPickup()
        {
            var device = StartRequest(out _);
            TwoLegsToReview(device);

            device.Execute("tap lnrReviewTripList 0");
            device.Execute("tap \"YES\"");
            device.Execute("tap buttonNext");
            ChooseDropOff(device, "westside");
            foreach (var step in new[] { "tap btnNext", "tap btnNext" }) device.Execute(step);
            var review = device.Execute("tap btnNext");
            Assert.Contains("[txtPUAddress] TextView \"3000 West Wabash Avenue\"", review);
            device.Execute("tap btnReviewTripNEXT");

            var legs = LastRequest()["legs"];
            var second = (JsonObject)legs[1];
            Assert.Equal("3000 West Wabash Avenue", second.Str("PickupAddress"));
            Assert.Equal("Westside Family Clinic", second.Str("PickupName"));
            Assert.Equal(((JsonObject)legs[0]).Str("DropPhone"), second.Str("PickupPhone"));
            Assert.Equal(39.7669, double.Parse(second.Str("PickUpLatitude"), CultureInfo.InvariantCulture), 4);
            Assert.Equal(-89.7004, double.Parse(second.Str("PickUpLongitude"), CultureInfo.InvariantCulture), 4);
        }

        [Fact]
        public void Review_EditedLegWhoseEstimateFails_PickupIsLeftToChoose()
        {
            var device = StartRequest(out _);
            TwoLegsToReview(device);

            device.Execute("tap lnrReviewTripList 1");
            device.Execute("tap \"YES\"");
            // Off, on (no appointment time: the pick-up is cleared) and off again.
            foreach (var step in new[] { "check checkBoxAppointmentTime", "check checkBoxAppointmentTime", "check checkBoxAppointmentTime" }) device.Execute(step);
            device.Execute("tap edittxtappointmentTime");
            device.Execute("pick 14:00");
            device.Execute("tap \"YES\"");
            server.ExecuteUnreachable(device, "tap buttonNext"); // the pick-up estimate cannot be fetched
            device.Execute("tap btnNext");
            var pickup = device.Execute("tap btnNext");
            Assert.DoesNotContain("crash:", pickup);
            Assert.Contains("[txtDropOffTime] EditText \" 2:00 PM\" (disabled)", pickup);

            device.Execute("tap txPickUpTime");
            device.Execute("pick 13:15");
            device.Execute("tap \"YES\"");
            Assert.Contains("[txtLevelofSerivce] TextView \"Review your trip\"", device.Execute("tap btnNext"));
        }

        [Fact]
        public void Review_Tags_ChangedFromTheReview()
        {
            var device = StartRequest(out _);
            ToMemberInformation(device);
            device.Execute("tap ddlSpecification");
            device.Execute("tap listViewSpinner 2");
            device.Execute("tap btnPopUpOk");
            ToRoute(device);
            ChooseDropOff(device, "general");
            foreach (var step in new[] { "tap btnNext", "tap btnNext", "tap btnNext" }) device.Execute(step);
            Assert.Contains("[txtAdditionalSpecificationValue] TextView \"Walker\"", ToReview(device));

            Assert.Contains("[txtPopUpHeader] TextView \"Additional Specifications\"", device.Execute("tap txtAdditionalSpecificationValue"));
            var tags = device.Execute("tap \"YES\"");
            Assert.Contains("[txtComposeTo] TextView \"Walker\"\n      [checkBox] CheckBox (checked)", tags.Replace("\r", ""));
            device.Execute("tap listViewSpinner 0");
            Assert.Contains("[txtAdditionalSpecificationValue] TextView \"Service Animal, Walker\"", device.Execute("tap btnPopUpRight"));

            device.Execute("tap btnReviewTripNEXT");
            var request = LastRequest();
            Assert.Equal("Service Animal, Walker", request.Str("Tag"));
            Assert.Equal(new[] { 1, 3 }, request["Tags"].AsArray().Select(t => (int)t).ToArray());
        }

        [Fact]
        public void Review_BackAsks_YesReturnsHomeUnsent()
        {
            var device = StartRequest(out _);
            FirstLegToHospital(device);
            ToReview(device);
            var before = RequestCount();

            var ask = device.Execute("back");
            Assert.Contains("[txtTitle] TextView \"Leave?\"", ask);
            Assert.Contains("[txtMessage] TextView \"Do you want to leave the trip request?\"", ask);
            var home = device.Execute("tap \"YES\"");

            Assert.Contains("[txtHeading] TextView \"My Reservations\"", home);
            Assert.DoesNotContain("-- dialog", home);
            Assert.Equal(before, RequestCount());
        }

        [Fact]
        public void Estimate_ShortHop_MilesFromMetres()
        {
            var device = StartRequest(out _);
            ToRoute(ToMemberInformationOf(device));
            ChooseDropOff(device, "maple avenue family");
            foreach (var step in new[] { "tap btnNext", "tap btnNext", "tap btnNext" }) device.Execute(step);
            ToReview(device);
            device.Execute("tap btnReviewTripNEXT");

            JsonObject from = Place("place-1420-maple-ave"), to = Place("place-maple-practice");
            var metres = Routes.Metres((double)from["Latitude"], (double)from["Longitude"], (double)to["Latitude"], (double)to["Longitude"]);
            var miles = double.Parse(((JsonObject)LastRequest()["legs"][0]).Str("EstMiles"), CultureInfo.InvariantCulture);
            Assert.Equal(metres / 1609.344, miles, 2);
        }
    }
}

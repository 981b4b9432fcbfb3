using System.Net.Http;
using System.Text;
using System.Text.Json.Nodes;
using AndroidHost;
using Xunit;

namespace MeltaVo.Tests
{
    /// <summary>
    /// The provider's jobs, signed in as the seeded provider (Grace Hill, Id 301). Each test touches its own seeded trips
    /// (server data lives for the whole run): Alice's trips today (follow), Bob's trip tomorrow (refresh), Henry's trips
    /// tomorrow (second follow), Nora's authorization code (sign-up).
    /// </summary>
    [Collection("app")]
    public class ProviderTests
    {
        const string Email = "grace.hill@meltavo.example", Password = "Provider#5";
        readonly ServerFixture server;

        public ProviderTests(ServerFixture server)
        {
            this.server = server;
        }

        static string Day(int offset) => DateTime.Today.AddDays(offset).ToString("yyyy-MM-dd");

        AndroidDevice SignedIn(out string screen)
        {
            var device = server.NewDevice(out _);
            screen = device.SignIn(Email, Password);
            return device;
        }

        static string Menu(AndroidDevice device, int entry)
        {
            device.Execute("tap imgHamburger");
            return device.Execute("tap left_drawer " + entry);
        }

        static string Search(AndroidDevice device, string memberId, string dateOfBirth, string zip, string dateOfService)
        {
            Menu(device, 2);
            device.Execute("type editInsuranceID " + memberId);
            device.Execute("tap editDOB");
            device.Execute("pick " + dateOfBirth);
            device.Execute("type editZip " + zip);
            device.Execute("tap editDOS");
            device.Execute("pick " + dateOfService);
            return device.Execute("tap btnSearch");
        }

        [Fact]
        public void Home_SignIn_ShowsHomeAndTheMenuOpensEachScreenAndSignsOut()
        {
            var device = SignedIn(out var screen);

            Assert.StartsWith("== ProviderHomeActivity", screen);
            Assert.Contains("[txtHeading] TextView \"Home\"", screen);
            Assert.Contains("tab 0 \"Today\" (selected)", screen);
            Assert.Contains("[txtHeading] TextView \"Follow New Trip\"", Menu(device, 2));
            Assert.Contains("[txtHeading] TextView \"Edit Profile\"", Menu(device, 3));
            Assert.Contains("[tab_layout] TabLayout", Menu(device, 1));
            Assert.StartsWith("== SignInActivity", Menu(device, 4));
        }

        [Fact]
        public async Task TripLists_CurrentAndPastTabs_PullToRefreshLoadsNewTrips()
        {
            var device = SignedIn(out var screen);

            Assert.Contains("09:30 AM, 120 OAK STREET", screen);
            Assert.DoesNotContain("08:00 AM, 120 OAK STREET", screen);
            screen = device.Execute("tap tab_layout 1");
            Assert.Contains("08:00 AM, 120 OAK STREET", screen);
            Assert.Contains("10:30 AM, 77 ELM AVENUE", screen);
            Assert.DoesNotContain("09:30 AM", screen);

            Assert.DoesNotContain("07:45 AM", device.Execute("tap tab_layout 0"));
            await FollowThroughTheServer("7007");
            Assert.Contains("07:45 AM, 120 OAK STREET", device.Execute("tap swiperefresh"));
        }

        [Fact]
        public void TripView_ViewButton_ShowsDetailsStatusMarkersAndDialsTheCallCentre()
        {
            var device = SignedIn(out _);

            var screen = device.Execute("tap btnActive");

            Assert.Contains("[txtHeading] TextView \"PROVIDER-TRIP VIEW\"", screen);
            Assert.Contains("[txtStatusValue] TextView \"Scheduled\"", screen);
            Assert.Contains("[txtPuValue] TextView \"09:30 AM, 120 Oak Street, Atlanta, GA, 30303\"", screen);
            Assert.Contains("marker 33.7537,-84.3901 \"120 Oak Street\"", screen);
            Assert.Contains("marker 33.769,-84.3863 \"550 Peachtree Street\"", screen);
            Assert.Contains("intent: android.intent.action.DIAL tel:8005550142", device.Execute("tap btnCallCenter"));
        }

        [Fact]
        public void FollowTrip_SearchAddDone_TripShowsInTheProvidersList()
        {
            var device = SignedIn(out var screen);
            Assert.DoesNotContain("11:00 AM, 77 ELM AVENUE", screen);

            screen = Search(device, "MV10001", "1962-09-30", "30305", Day(0));
            Assert.Contains("11:00 AM, 77 ELM AVENUE", screen);
            Assert.Contains("[btnAdd] Button \"Remove\"", device.Execute("tap \"Add\""));
            screen = device.Execute("tap btnDone");

            Assert.Contains("toast: The trips have been added.", screen);
            Assert.Contains("11:00 AM, 77 ELM AVENUE", screen);
        }

        [Fact]
        public void FollowTrip_SecondSearchInTheSameSession_AddsAgain()
        {
            var device = SignedIn(out _);
            Search(device, "MV10003", "1949-11-02", "30310", Day(1));
            device.Execute("tap \"Add\"");
            Assert.Contains("toast: The trips have been added.", device.Execute("tap btnDone"));

            var screen = Search(device, "MV10003", "1949-11-02", "30310", Day(1));
            Assert.DoesNotContain("09:00 AM, 15 CEDAR LANE", screen);
            device.Execute("tap \"Add\"");
            screen = device.Execute("tap btnDone");

            Assert.DoesNotContain("crash:", screen);
            Assert.Contains("09:00 AM, 15 CEDAR LANE", screen);
            Assert.Contains("12:30 PM, 80 JESSE HILL JR DRIVE", screen);
        }

        [Fact]
        public void UpdateProfileAndAddTrips_ServerUnreachable_OverlayClosesOnTheSameScreen()
        {
            var device = SignedIn(out _);
            Menu(device, 3);
            var update = server.ExecuteUnreachable(device, "tap btnCreateAccount");
            Search(device, "MV10001", "1962-09-30", "30305", Day(0));
            device.Execute("tap \"Add\"");
            var add = server.ExecuteUnreachable(device, "tap btnDone");

            Assert.DoesNotContain("crash:", update);
            Assert.StartsWith("== ProviderHomeActivity", update);
            Assert.Contains("[txtHeading] TextView \"Edit Profile\"", update);
            Assert.DoesNotContain("crash:", add);
            Assert.StartsWith("== ProviderHomeActivity", add);
            Assert.Contains("[btnDone] Button \"Done\"", add);
        }

        [Fact]
        public void FollowTrip_DetailsOfNoMember_SaysNoTripsFound()
        {
            var device = SignedIn(out _);

            var screen = Search(device, "MV10001", "1962-09-30", "99999", Day(0));

            Assert.Contains("toast: No trips found.", screen);
            Assert.Contains("[btnSearch]", screen);
        }

        [Fact]
        public void EditProfile_ChangeAndUpdate_IsShownOnTheNextOpen()
        {
            var device = SignedIn(out _);
            var screen = Menu(device, 3);
            Assert.Contains("[editCompany] EditText \"Hill Care Clinic\"", screen);
            Assert.Contains("[editState] EditText \"Georgia\"", screen);

            device.Execute("type editCity Sacramento");
            device.Execute("tap editState");
            device.Execute("tap lvState 4");
            device.Execute("type editZip 95814");
            Assert.Contains("toast: Your profile has been updated.", device.Execute("tap btnCreateAccount"));

            screen = Menu(device, 3);
            Assert.Contains("[editCity] EditText \"Sacramento\"", screen);
            Assert.Contains("[editState] EditText \"California\"", screen);
            Assert.Contains("[editZip] EditText \"95814\"", screen);
        }

        [Fact]
        public void EditProfile_InvalidLastNameAndZip_ShowTheirOwnMessagesAndNothingIsSaved()
        {
            var device = SignedIn(out _);
            Menu(device, 3);
            device.Execute("type editLastName Hill2");
            device.Execute("type editZip 123");

            var screen = device.Execute("tap btnCreateAccount");

            Assert.Contains("[txtInputLayoutLastname] TextInputLayout error: Please enter a valid last name.", screen);
            Assert.Contains("[txtInputLayoutZip] TextInputLayout error: Please enter a valid zip code.", screen);
            Assert.DoesNotContain("toast:", screen);
            Assert.Contains("[editLastName] EditText \"Hill\"", Menu(device, 3));
        }

        [Fact]
        public void SignUp_CodeThenDetails_NewProviderSignsIn()
        {
            var device = server.NewDevice(out _);
            device.Execute("tap btnCreateAccount");
            device.Execute("tap btnProvider");
            device.Execute("type editEmail nora.king@meltavo.example");
            device.Execute("type editAuthorizationCode PRV-4821");
            Assert.StartsWith("== ProviderAccountSetupDetailsActivity", device.Execute("tap btnContinue"));
            foreach (var field in new[] { "editFirstName Nora", "editLastName King", "editCompany King Therapy", "editAddress 12 Pine Street",
                                          "editSuite Unit 4", "editCity Atlanta", "editZip 30306", "editPassword Provider#9", "editConfirmPassword Provider#9" })
            {
                device.Execute("type " + field);
            }
            Assert.Contains("[editMobile] EditText \"(404)555-0188\"", device.Execute("type editMobile 4045550188"));
            device.Execute("tap editState");
            Assert.Contains("[editState] EditText \"Georgia\"", device.Execute("tap lvState 9"));

            var screen = device.Execute("tap btnCreateAccount");
            Assert.StartsWith("== SignInActivity", screen);
            Assert.Contains("toast: Your account has been created.", screen);

            screen = device.SignIn("nora.king@meltavo.example", "Provider#9");
            Assert.StartsWith("== ProviderHomeActivity", screen);
            Assert.Contains("[txtNoHistory] TextView \"Trips are not available.", screen);
        }

        [Fact]
        public void SignUp_WrongAuthorizationCode_StaysWithAnError()
        {
            var device = server.NewDevice(out _);
            device.Execute("tap btnCreateAccount");
            device.Execute("tap btnProvider");
            device.Execute("type editEmail nora.king@meltavo.example");
            device.Execute("type editAuthorizationCode PRV-0000");

            var screen = device.Execute("tap btnContinue");

            Assert.StartsWith("== ProviderAccountSetupActivity", screen);
            Assert.Contains("[txtInputLayoutAuthorizationCode] TextInputLayout error: The validation code is not valid.", screen);
        }

        /// <summary>The provider follows trip legs through the server's own API (as from another device).</summary>
        async Task FollowThroughTheServer(string tripLegIds)
        {
            using var http = new HttpClient { BaseAddress = new Uri(server.Url + "/api/") };
            var signIn = await http.PostAsync("user/Authentication",
                new StringContent($"{{\"username\":\"{Email}\",\"password\":\"{Password}\",\"grant_type\":\"password\"}}", Encoding.ASCII, "application/json"));
            var token = (string)JsonNode.Parse(await signIn.Content.ReadAsStringAsync())["result"]["access_token"];
            using var add = new HttpRequestMessage(HttpMethod.Post, "AddProviderTrips")
            {
                Content = new StringContent($"{{\"TripLegIds\":\"{tripLegIds}\"}}", Encoding.ASCII, "application/json"),
            };
            add.Headers.TryAddWithoutValidation("Authorization", "bearer " + token);
            var reply = JsonNode.Parse(await (await http.SendAsync(add)).Content.ReadAsStringAsync());
            Assert.Equal(0, (int)reply["HasError"]);
        }
    }
}

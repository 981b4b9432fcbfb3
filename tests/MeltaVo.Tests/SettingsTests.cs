using System.Text.Json.Nodes;
using Android.Widget;
using AndroidHost;
using MeltaVo.Droid;
using MeltaVo.Enums;
using MeltaVo.Server;
using Xunit;

namespace MeltaVo.Tests
{
    /// <summary>
    /// The member's settings, edit profile, change password and profile photo. Tests that change an account
    /// work on a copy of a seeded member under a new e-mail address and a new Id (with a copy of its profile).
    /// </summary>
    [Collection("app")]
    public class SettingsTests
    {
        /// <summary>
        /// A seeded member. Tests that change an account work on a copy made by CopyOfMember; the
        /// others only read this one, or check that it stayed unchanged.
        /// </summary>
        const string Bob = "bob.brown@meltavo.example", BobPassword = "Member#Pass1";
        readonly ServerFixture server;

        public SettingsTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>A copy of a seeded member (and of its profile) under a new e-mail address and a new Id.</summary>
        string CopyOfMember(string email)
        {
            var store = server.Store;
            // Holding Gate makes reading the highest Id and adding the copy one step for anyone
            // else who also locks Gate, so two copies cannot get the same Id.
            lock (store.Gate)
            {
                var user = store.FindUser(email);
                var copy = user.DeepClone().AsObject();
                // The new Id is one above the current maximum. Max throws on an empty list, so
                // this relies on the store holding seeded users.
                var id = store.Users.OfType<JsonObject>().Max(u => u.Int("Id")) + 1;
                copy["Id"] = id;
                // "t", then the first 8 hex digits of a fresh Guid, a dot, and the seeded address.
                // Each call gives a distinct user name, and FindUser finds the copy by it.
                copy["UserName"] = "t" + Guid.NewGuid().ToString("N").Substring(0, 8) + "." + email;
                store.Users.Add(copy);
                // ToList takes a snapshot first, because the loop adds copies to the same
                // "memberProfiles" list it is reading.
                foreach (var profile in store.Where("memberProfiles", p => p.Int("MemberId") == user.Int("Id")).ToList())
                {
                    var profileCopy = profile.DeepClone().AsObject();
                    profileCopy["MemberId"] = id;
                    store.List("memberProfiles").Add(profileCopy);
                }
                return copy.Str("UserName");
            }
        }

        JsonObject User(string email)
        {
            lock (server.Store.Gate) return server.Store.FindUser(email);
        }

        JsonObject Profile(string email)
        {
            // Returns null when the member has no profile. FindUser must find the member, or Int
            // is called on its result.
            lock (server.Store.Gate) return server.Store.Where("memberProfiles", p => p.Int("MemberId") == server.Store.FindUser(email).Int("Id")).FirstOrDefault();
        }

        AndroidDevice SignedIn(string email, string password = BobPassword)
        {
            var device = server.NewDevice(out _);
            device.SignIn(email, password);
            return device;
        }

        /// <summary>Opens drawer row <paramref name="row"/> (0 profile, 3 settings, 4 password, 5 sign out).</summary>
        static string Menu(AndroidDevice device, int row)
        {
            device.Execute("tap imgHamburger");
            return device.Execute("tap left_drawer " + row);
        }

        /// <summary>
        /// Reads from the device's Top, so it reflects whatever screen the last command left
        /// showing.
        /// </summary>
        static T View<T>(AndroidDevice device, int id) where T : Android.Views.View => device.Top.FindViewById<T>(id);

        static string TempImage(byte[] bytes)
        {
            // A fresh Guid in each file name keeps pictures from different tests and runs apart.
            // The files are not deleted.
            var path = Path.Combine(Path.GetTempPath(), "meltavo-settings-" + Guid.NewGuid().ToString("N") + ".img");
            File.WriteAllBytes(path, bytes);
            return path;
        }

        /// <summary>
        /// Small pictures whose exact bytes are compared with what the server stores and what the
        /// views show.
        /// </summary>
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");
        static readonly byte[] Gif = { (byte)'G', (byte)'I', (byte)'F', (byte)'8', (byte)'9', (byte)'a', 2, 0, 2, 0, 0, 0, 0, (byte)';' };

        static string DataUri(string type, byte[] bytes) => "data:" + type + ";base64," + Convert.ToBase64String(bytes);

        // ---- the jobs ----

        [Fact]
        public void Settings_AfterAcceptingTerms_ShowTheDevicesState()
        {
            // This member signs in with a different password and first lands on the terms. A copy
            // is used because accepting them changes the account.
            var device = SignedIn(CopyOfMember("alice.walker@meltavo.example"), "Welcome#2024");

            var screen = device.Execute("tap btnAccept");

            Assert.Contains("[txtHeading] TextView \"SETTINGS\"", screen);
            Assert.Contains("[switchLocations] SwitchCompat (checked)", screen);
            Assert.Contains("[switchPush] SwitchCompat (checked)", screen);
            Assert.Contains("[switchFingerPrint] SwitchCompat (unchecked)", screen);
            // After the terms the settings screen has no save button; only the screen reached
            // through btnOpenConfig has one.
            Assert.DoesNotContain("btnSaveSettings", screen);
        }

        [Fact]
        public void Settings_FontSize_IsSavedAndApplied()
        {
            var device = SignedIn(Bob);
            Menu(device, 3);

            device.Execute("tap txtFontSizeValue");
            // Spinner row 1 is the size shown as "Large".
            device.Execute("select spinner 1");
            var chosen = device.Execute("tap btnSubmit");
            device.Execute("back");
            var reopened = Menu(device, 3);

            Assert.Contains("[txtFontSizeValue] TextView \"Large\"", chosen);
            Assert.Equal(ConstantValues.largeHeaderText15, ConstantValues.defaultHeaderText15);
            Assert.Contains("[txtFontSizeValue] TextView \"Large\"", reopened);
        }

        [Fact]
        public void SettingsActivity_Save_IsStoredAndReportedAtTheNextSignIn()
        {
            var email = CopyOfMember(Bob);
            var device = SignedIn(email);
            Menu(device, 0);
            device.Execute("tap btnOpenConfig");

            // The switch starts on, and "check" flips it, so IsLocationServiceOn is stored as
            // false.
            device.Execute("check switchLocations");
            var saved = device.Execute("tap btnSaveSettings");
            // A second device reads the settings back from the server, not from the first device's
            // memory.
            var again = SignedIn(email);
            Menu(again, 0);
            var shown = again.Execute("tap btnOpenConfig");

            Assert.StartsWith("== MemberHomeActivity", saved);
            Assert.False(User(email).Bool("IsLocationServiceOn"));
            Assert.True(User(email).Bool("IsPushNotificationOn"));
            Assert.Contains("[switchLocations] SwitchCompat (unchecked)", shown);
            Assert.Contains("[switchPush] SwitchCompat (checked)", shown);
        }

        [Fact]
        public void EditProfile_StationAndPhoto_ShownOnTheNextOpenAndInTheHeader()
        {
            var email = CopyOfMember(Bob);
            var device = SignedIn(email);
            var page = Menu(device, 0);

            device.Execute("type editFavRadioStation WQNA 88.3");
            device.Execute("tap btnPickImage");
            device.Execute("image " + TempImage(Gif));
            // On this page the save tap goes through btnReceivedValidationCode.
            var saved = device.Execute("tap btnReceivedValidationCode");
            var header = device.Execute("tap imgHamburger");
            var reopened = device.Execute("tap left_drawer 0");

            Assert.Contains("[txtHeading] TextView \"Edit Profile\"", page);
            Assert.Contains("[editFavRadioStation] EditText \"WUIS 91.9\"", page);
            Assert.Contains("toast: Your profile has been updated.", saved);
            Assert.Equal("WQNA 88.3", Profile(email).Str("FavRadioStation"));
            // The picture is stored as a data URI whose type follows the picked bytes.
            Assert.Equal(DataUri("image/gif", Gif), Profile(email).Str("Image"));
            Assert.Contains("[txtUserName] TextView \"Hello, Bob\"", header);
            Assert.Contains("[editFavRadioStation] EditText \"WQNA 88.3\"", reopened);
            // Both the page's picture and the drawer header must show the exact picked bytes.
            Assert.Equal(Gif, View<ImageView>(device, Resource.Id.imgProfile).ImageBitmap.Data);
            Assert.Equal(Gif, View<ImageView>(device, Resource.Id.profileImage).ImageBitmap.Data);
        }

        [Fact]
        public void ChangePassword_NewPasswordSignsInAndTheOldOneNoLonger()
        {
            var email = CopyOfMember(Bob);
            var device = SignedIn(email);
            Menu(device, 4);

            device.Execute("type editNewPassword Moved@2026");
            device.Execute("type editConfirmPassword Moved@2026");
            var updated = device.Execute("tap btnUpdatePassword");
            // The update leaves the device on sign-in, so both attempts run on the same device.
            var old = device.SignIn(email, BobPassword);
            var renewed = device.SignIn(email, "Moved@2026");

            Assert.StartsWith("== SignInActivity", updated);
            Assert.Contains("toast: This account is not active or the password is incorrect.", old);
            Assert.StartsWith("== MemberHomeActivity", renewed);
        }

        [Fact]
        public void ProfilePhoto_GalleryPick_IsOnTheServerAndInTheHeader()
        {
            var email = CopyOfMember(Bob);
            var device = SignedIn(email);
            device.Execute("tap imgHamburger");
            device.Execute("tap profileImage");

            device.Execute("tap btnChooseFile");
            var screen = device.Execute("image " + TempImage(Png));

            Assert.Contains("toast: Your profile picture has been updated.", screen);
            Assert.Equal(DataUri("image/png", Png), Profile(email).Str("Image"));
            // The header is read on a newly signed-in device, so the picture must come from the
            // server.
            Assert.Equal(Png, Header(SignedIn(email)));
        }

        // ---- the rules and error paths the jobs rest on ----

        [Fact]
        public void Settings_LocationSwitch_OpensAppDetailsAndFollowsTheDevice()
        {
            var device = SignedIn(Bob);
            Menu(device, 3);

            var screen = device.Execute("check switchLocations");

            // Only the prefix is checked, because the package name follows it.
            Assert.Contains("intent: android.settings.APPLICATION_DETAILS_SETTINGS package:", screen);
            Assert.Contains("[switchLocations] SwitchCompat (checked)", screen);
        }

        [Fact]
        public void SettingsActivity_Back_AsksThenLeavesWithoutSaving()
        {
            var email = CopyOfMember(Bob);
            var device = SignedIn(email);
            Menu(device, 0);
            device.Execute("tap btnOpenConfig");
            device.Execute("check switchPush");

            var asked = device.Execute("tap btnBack");
            var left = device.Execute("tap \"Confirm\"");

            Assert.Contains("message: Leave without saving your settings?", asked);
            Assert.StartsWith("== MemberHomeActivity", left);
            // Leaving through the dialog does not save, so push stays on even though its switch
            // was flipped.
            Assert.True(User(email).Bool("IsPushNotificationOn"));
        }

        [Fact]
        public void ChangePassword_UnmetRule_IsRefusedOnTheDevice()
        {
            var device = SignedIn(Bob);
            Menu(device, 4);

            // A lower-case first letter leaves the upper-case rule unmet. Both fields match, so
            // the confirm rule is met.
            device.Execute("type editNewPassword moved@2026");
            device.Execute("type editConfirmPassword moved@2026");
            var screen = device.Execute("tap btnUpdatePassword");

            // A Tag of 1 marks a met rule and 0 an unmet one.
            Assert.Equal(0, Convert.ToInt32(View<TextView>(device, Resource.Id.txtUppercase).Tag));
            Assert.Equal(1, Convert.ToInt32(View<TextView>(device, Resource.Id.txtConfirmPassword).Tag));
            Assert.Contains("toast: The password does not meet all the requirements.", screen);
            // The seeded member is used unchanged, because the refusal happens on the device
            // before anything is sent.
            Assert.Equal(BobPassword, User(Bob).Str("Password"));
        }

        [Fact]
        public void ChangePassword_ServerRuleRefused_StaysSignedInOnThePage()
        {
            var email = CopyOfMember(Bob);
            var device = SignedIn(email);
            Menu(device, 4);

            // This password passes every rule on the device but is refused by the server. The page
            // stays and the stored password is unchanged.
            device.Execute("type editNewPassword Bobby@2026");
            device.Execute("type editConfirmPassword Bobby@2026");
            var screen = device.Execute("tap btnUpdatePassword");

            Assert.Contains("[btnUpdatePassword] Button \"Update\"", screen);
            Assert.Equal(BobPassword, User(email).Str("Password"));
        }

        [Fact]
        public void ProfilePhoto_CameraAfterGalleryPick_UploadsTheCameraPhoto()
        {
            var email = CopyOfMember(Bob);
            var device = SignedIn(email);
            device.Execute("tap imgHamburger");
            device.Execute("tap profileImage");
            device.Execute("tap btnChooseFile");
            device.Execute("image " + TempImage(Png));

            device.Execute("tap profileImage");
            device.Execute("tap btnTakePicture");
            device.Execute("image " + TempImage(Gif));

            Assert.Equal(DataUri("image/gif", Gif), Profile(email).Str("Image"));
        }

        [Fact]
        public void ProfilePhoto_LargerThanOneMegabyte_IsNotUploaded()
        {
            var email = CopyOfMember(Bob);
            var device = SignedIn(email);
            device.Execute("tap imgHamburger");
            device.Execute("tap profileImage");
            device.Execute("tap btnChooseFile");

            // The Png bytes followed by 1,048,576 zero bytes, so the file is just over 1 MB (by
            // Png.Length bytes) and still starts as a picture.
            var screen = device.Execute("image " + TempImage(Png.Concat(new byte[1048576]).ToArray()));

            Assert.Contains("toast: The picture is larger than 1 MB and was not uploaded.", screen);
            Assert.Null(Profile(email).Str("Image"));
        }

        [Fact]
        public void ProfilePhoto_FileThatIsNotAPicture_IsRefused()
        {
            var email = CopyOfMember(Bob);
            var device = SignedIn(email);
            device.Execute("tap imgHamburger");
            device.Execute("tap profileImage");
            device.Execute("tap btnChooseFile");

            // Four bytes with no picture header. The upload must be refused with a toast and must
            // not crash.
            var screen = device.Execute("image " + TempImage(new byte[] { 1, 2, 3, 4 }));

            Assert.Contains("toast: The file is not a picture.", screen);
            Assert.DoesNotContain("crash:", screen);
            Assert.Null(Profile(email).Str("Image"));
        }

        /// <summary>The picture in the drawer's header of a signed-in device.</summary>
        static byte[] Header(AndroidDevice device)
        {
            device.Execute("tap imgHamburger");
            // Null when the header shows no picture.
            return View<ImageView>(device, Resource.Id.profileImage).ImageBitmap?.Data;
        }
    }
}

using System.Text.Json.Nodes;
using AndroidHost;
using MeltaVo.Droid.Activities;
using MeltaVo.Server;
using Xunit;

namespace MeltaVo.Tests
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel. The app keeps its state in statics
    /// (SplashActivity.sharedPreferences, Constants.hubURL), so two devices must not run at once.
    /// </summary>
    [Collection("app")]
    public class StartTests
    {
        readonly ServerFixture server;

        public StartTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>A copy of a seeded user under a new e-mail address, so that a test may change it.</summary>
        string CopyOfUser(string email)
        {
            // The server answers requests on other threads, so every read or write of the store
            // takes Gate.
            lock (server.Store.Gate)
            {
                var copy = server.Store.FindUser(email).DeepClone().AsObject();
                copy["UserName"] = "t" + Guid.NewGuid().ToString("N").Substring(0, 8) + "." + email;
                server.Store.Users.Add(copy);
                return copy.Str("UserName");
            }
        }

        JsonObject User(string email)
        {
            // This is the stored object itself, not a copy, so assertions see what the server
            // wrote.
            lock (server.Store.Gate) return server.Store.FindUser(email);
        }

        /// <summary>The app started again on the same device (same data folder).</summary>
        AndroidDevice Relaunch(AndroidDevice device, out string screen)
        {
            // The same data folder carries the saved token and local data across, as a restart on
            // a real device would.
            var again = MeltaVo.Device.Program.Boot(server.Url, device.DataFolder);
            screen = again.Start();
            return again;
        }

        [Fact]
        public void Launch_FreshDevice_ShowsSignIn()
        {
            server.NewDevice(out var screen);

            Assert.StartsWith("== SignInActivity", screen);
        }

        [Fact]
        public void Launch_SignedInBefore_OpensHomeWithoutSignIn()
        {
            var device = server.NewDevice(out _);
            device.SignIn("bob.brown@meltavo.example", "Member#Pass1");

            Relaunch(device, out var screen);

            Assert.StartsWith("== MemberHomeActivity", screen);
        }

        /// <summary>
        /// These seeded users are signed in but never changed here. Tests that accept terms or
        /// change a password work on CopyOfUser instead.
        /// </summary>
        [Theory]
        [InlineData("bob.brown@meltavo.example", "Member#Pass1", "MemberHomeActivity")]
        [InlineData("alice.walker@meltavo.example", "Welcome#2024", "TermsConditionsActivity")]
        [InlineData("carl.diaz@meltavo.example", "Driver#Temp1", "TermsConditionsActivity")]
        [InlineData("dana.evans@meltavo.example", "Driver#Temp2", "ResetPasswordActivity")]
        [InlineData("eric.fox@meltavo.example", "Driver#Ready3", "DriverHomeActivity")]
        [InlineData("fiona.green@meltavo.example", "SubDriver#4", "DriverHomeActivity")]
        [InlineData("grace.hill@meltavo.example", "Provider#5", "ProviderHomeActivity")]
        public void SignIn_OpensTheScreenOfRoleAndState(string email, string password, string activity)
        {
            var device = server.NewDevice(out _);

            var screen = device.SignIn(email, password);

            Assert.StartsWith("== " + activity, screen);
        }

        [Fact]
        public void SignIn_EmptyOrMalformedFields_ShowTheirMessages()
        {
            var device = server.NewDevice(out _);

            // Tapping with both fields empty must show both field errors at once.
            var empty = device.Execute("tap btnSignin");
            // "bob.brown" has no domain, so only the e-mail message is checked.
            var malformed = device.SignIn("bob.brown", "x");

            Assert.Contains("[txtInputLayoutEmail] TextInputLayout error: Please enter your e-mail address.", empty);
            Assert.Contains("[txtInputLayoutPassword] TextInputLayout error: Please enter your password.", empty);
            Assert.Contains("[txtInputLayoutEmail] TextInputLayout error: Please enter a valid e-mail address.", malformed);
        }

        [Fact]
        public void SignIn_WrongPassword_ToastsAndStaysOnSignIn()
        {
            var device = server.NewDevice(out _);

            var screen = device.SignIn("bob.brown@meltavo.example", "Member#Wrong1");

            Assert.StartsWith("== SignInActivity", screen);
            Assert.Contains("toast: This account is not active or the password is incorrect.", screen);
        }

        [Fact]
        public void ForgotPassword_ToastsAndServerRecordsTheAddress()
        {
            var device = server.NewDevice(out _);
            device.Execute("type editEmail eric.fox@meltavo.example");

            var screen = device.Execute("tap txtForgotpassword");

            Assert.Contains("toast: A password reset link has been sent to your e-mail address.", screen);
            lock (server.Store.Gate)
            {
                Assert.Contains(server.Store.List("forgotPasswordRequests"), r => r["Email"].GetValue<string>() == "eric.fox@meltavo.example");
            }
        }

        [Fact]
        public void Terms_DriverAccepts_GoesToResetPasswordAndIsNotAskedAgain()
        {
            var email = CopyOfUser("carl.diaz@meltavo.example");
            var device = server.NewDevice(out _);
            device.SignIn(email, "Driver#Temp1");

            var accepted = device.Execute("tap btnAccept");
            // A second, fresh device proves that the acceptance was stored on the server, not only
            // on the first device.
            var again = server.NewDevice(out _).SignIn(email, "Driver#Temp1");

            Assert.StartsWith("== ResetPasswordActivity", accepted);
            Assert.True(User(email).Bool("IsTermAndCondition"));
            Assert.StartsWith("== ResetPasswordActivity", again);
        }

        [Fact]
        public void Terms_MemberAccepts_OpensHomeAndServerEndsFirstSignIn()
        {
            var email = CopyOfUser("alice.walker@meltavo.example");
            var device = server.NewDevice(out _);
            device.SignIn(email, "Welcome#2024");

            var screen = device.Execute("tap btnAccept");

            Assert.StartsWith("== MemberHomeActivity", screen);
            Assert.Equal(0, User(email).Int("IsFirstTimeLogin"));
        }

        [Fact]
        public void Terms_Reject_ReturnsToSignInAndServerKeepsTermsOpen()
        {
            var email = CopyOfUser("alice.walker@meltavo.example");
            var device = server.NewDevice(out _);
            device.SignIn(email, "Welcome#2024");

            var screen = device.Execute("tap btnReject");

            Assert.StartsWith("== SignInActivity", screen);
            Assert.Contains("toast: The terms and conditions were not accepted.", screen);
            Assert.Equal(1, User(email).Int("IsFirstTimeLogin"));
        }

        [Fact]
        public void ResetPassword_NewPasswordReplacesTheOld()
        {
            var email = CopyOfUser("dana.evans@meltavo.example");
            var device = server.NewDevice(out _);
            device.SignIn(email, "Driver#Temp2");

            var typed = device.Execute("type editNewPassword Moved@2025");
            device.Execute("type editConfirmPassword Moved@2025");
            var updated = device.Execute("tap btnUpdatePassword");
            var old = device.SignIn(email, "Driver#Temp2");
            var renewed = device.SignIn(email, "Moved@2025");

            // Only the new password is filled in so far, so it meets the upper-case rule but does
            // not yet match the confirmation.
            Assert.Contains("[chkUpperCase] ImageView image EditSelector", typed);
            Assert.Contains("[chkNewAndConfirm] ImageView image etCloseIcon", typed);
            Assert.StartsWith("== SignInActivity", updated);
            Assert.Contains("toast: This account is not active or the password is incorrect.", old);
            Assert.StartsWith("== DriverHomeActivity", renewed);
        }

        [Fact]
        public void ResetPassword_ServerRulesMarkTheirIndicatorsAndBlockUpdate()
        {
            var email = CopyOfUser("dana.evans@meltavo.example");
            var device = server.NewDevice(out _);
            device.SignIn(email, "Driver#Temp2");

            device.Execute("type editNewPassword Dana@12345");
            device.Execute("type editConfirmPassword Dana@12345");
            var screen = device.Execute("tap btnUpdatePassword");

            // The password contains the user's first name, so the server-side rule fails its
            // indicator, no update is sent, and the stored password stays.
            Assert.Contains("[chkFirstLastName] ImageView image etCloseIcon", screen);
            Assert.Contains("toast: The passwords do not match.", screen);
            Assert.Equal("Driver#Temp2", User(email).Str("Password"));
        }

        [Fact]
        public void ResetPassword_RefusedValidation_LeavesServerRulesUnmet()
        {
            var email = CopyOfUser("dana.evans@meltavo.example");
            var device = server.NewDevice(out _);
            device.SignIn(email, "Driver#Temp2");
            // Once the token is revoked, the server-backed checks (last five passwords, user name)
            // cannot pass, so their indicators must not turn to EditSelector.
            lock (server.Store.Gate) server.Store.RevokeToken(SplashActivity.sharedPreferences.GetString("token", null));

            device.Execute("type editNewPassword Moved@2025");
            var screen = device.Execute("type editConfirmPassword Moved@2025");

            Assert.DoesNotContain("[chkLastFivePsd] ImageView image EditSelector", screen);
            Assert.DoesNotContain("[chkUserName] ImageView image EditSelector", screen);
        }

        [Fact]
        public void SignOut_FromMemberMenu_ShowsSignInAndRefusesTheOldToken()
        {
            var device = server.NewDevice(out _);
            device.SignIn("bob.brown@meltavo.example", "Member#Pass1");
            // The token is read while signed in, so the server's refusal of that exact token can
            // be checked after signing out.
            var token = SplashActivity.sharedPreferences.GetString("token", null);

            device.Execute("tap imgHamburger");
            // Drawer index 5 is the sign-out entry of the member menu, and index 3 opens the
            // screen holding switchFingerPrint. These tests depend on that menu order.
            var screen = device.Execute("tap left_drawer 5");
            Relaunch(device, out var next);

            Assert.StartsWith("== SignInActivity", screen);
            Assert.StartsWith("== SignInActivity", next);
            lock (server.Store.Gate) Assert.Null(server.Store.UserForAuthorization(token));
        }

        [Fact]
        public void Fingerprint_FailToastsAndOkSignsInWithStoredCredentials()
        {
            var device = server.NewDevice(out _);
            device.SignIn("bob.brown@meltavo.example", "Member#Pass1");
            device.Execute("tap imgHamburger");
            device.Execute("tap left_drawer 3");
            device.Execute("check switchFingerPrint");
            device.Execute("tap imgHamburger");
            device.Execute("tap left_drawer 5");

            var failed = device.Execute("fingerprint fail");
            var signedIn = device.Execute("fingerprint ok");

            Assert.StartsWith("== SignInActivity", failed);
            Assert.Contains("toast: Fingerprint Authentication failed!", failed);
            Assert.StartsWith("== MemberHomeActivity", signedIn);
        }

        [Fact]
        public void SignIn_DriverWithUnreachableHub_StillOpensHomePromptly()
        {
            var device = server.NewDevice(out _);
            // Nothing answers on port 9 of the loopback address, so the hub connection fails.
            Constants.hubURL = "http://127.0.0.1:9/";
            var started = DateTime.UtcNow;

            var screen = device.SignIn("eric.fox@meltavo.example", "Driver#Ready3");

            Assert.StartsWith("== DriverHomeActivity", screen);
            // A failing hub connection must not hold up navigation to the home screen.
            Assert.True(DateTime.UtcNow - started < TimeSpan.FromSeconds(10));
        }
    }
}

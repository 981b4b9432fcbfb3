using System.Text.Json.Nodes;
using Android.Widget;
using AndroidHost;
using MeltaVo.Droid;
using MeltaVo.Droid.Activities;
using MeltaVo.Server;
using Xunit;

namespace MeltaVo.Tests
{
    /// <summary>Member sign-up: account type, identity check, account details, e-mailed code, first sign-in.</summary>
    [Collection("app")]
    public class SignUpTests
    {
        readonly ServerFixture server;

        public SignUpTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>From sign-in's link through the identity check of an insured member (seed "insuredMembers").</summary>
        AndroidDevice Identify(string insuranceId, string dateOfBirth, string zipCode, out string screen)
        {
            var device = server.NewDevice(out _);
            device.Execute("tap btnCreateAccount");
            device.Execute("tap btnMember");
            device.Execute("type editInsuranceId " + insuranceId);
            device.Execute("tap editDateofBirth");
            device.Execute("pick " + dateOfBirth);
            device.Execute("type editHomeZipCode " + zipCode);
            screen = device.Execute("tap btnConfirm");
            return device;
        }

        /// <summary>Account details typed in and the code asked for.</summary>
        static string AskForCode(AndroidDevice device, string email, string password)
        {
            device.Execute("type editEmail " + email);
            device.Execute("type editPassword " + password);
            device.Execute("type editConfirmPassword " + password);
            return device.Execute("tap btnReceivedValidationCode");
        }

        static string IssuedCode(string email)
        {
            // Sign-up uses its own static store, Routes.SignUpStore, not server.Store, so it is
            // locked through its own Gate.
            lock (Routes.SignUpStore.Gate)
            {
                // Single throws unless exactly one code was issued for the address, so each test
                // asks for a code under its own e-mail address.
                return Routes.SignUpStore.Where("verificationCodes", c => c.Str("Email") == email).Single().Str("Code");
            }
        }

        static JsonObject User(string email)
        {
            lock (Routes.SignUpStore.Gate)
            {
                // Null until the sign-up completes; the wrong-code test relies on this.
                return Routes.SignUpStore.FindUser(email);
            }
        }

        static T View<T>(AndroidDevice device, int id) where T : Android.Views.View => device.Top.FindViewById<T>(id);

        static string TempImage(byte[] bytes)
        {
            var path = Path.Combine(Path.GetTempPath(), "meltavo-signup-" + Guid.NewGuid().ToString("N") + ".img");
            File.WriteAllBytes(path, bytes);
            return path;
        }

        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");
        static readonly byte[] Gif = { (byte)'G', (byte)'I', (byte)'F', (byte)'8', (byte)'9', (byte)'a', 2, 0, 2, 0, 0, 0, 0, (byte)';' };

        [Fact]
        public void AccountType_DriverIsComingSoon_BackReturnsToSignIn()
        {
            var device = server.NewDevice(out _);
            device.Execute("tap btnCreateAccount");

            var driver = device.Execute("tap btnDriver");
            device.Execute("tap \"OK\"");
            var back = device.Execute("tap btnBack");

            Assert.Contains("message: Driver sign-up is coming soon.", driver);
            Assert.StartsWith("== SignInActivity", back);
        }

        [Fact]
        public void AccountType_TakePicture_ShowsTheCameraPhoto()
        {
            var device = server.NewDevice(out _);
            device.Execute("tap btnCreateAccount");

            device.Execute("tap btnTakePicture");
            var screen = device.Execute("image " + TempImage(Gif));

            Assert.DoesNotContain("crash", screen);
            Assert.Equal(Gif, View<ImageView>(device, Resource.Id.imageView).ImageBitmap.Data);
        }

        [Fact]
        public void Identity_KnownMember_GoesToDetailsWithMemberIdKept()
        {
            var device = Identify("INS5001", "1956-04-18", "90012", out var screen);

            Assert.StartsWith("== MemberAccountSetupDetailsActivity", screen);
            Assert.Contains("toast: Your identity has been confirmed.", screen);
            // The member Id is kept in the static SplashActivity.sharedPreferences, so the last
            // successful identity check sets it.
            Assert.Equal("M5001", SplashActivity.sharedPreferences.GetString("MemberId", null));
        }

        [Fact]
        public void Identity_EmptyOrInvalidFields_ShowErrorsWithoutSearching()
        {
            var device = server.NewDevice(out _);
            device.Execute("tap btnCreateAccount");
            device.Execute("tap btnMember");

            var empty = device.Execute("tap btnConfirm");
            // The hyphen makes the ID invalid, while the date and zip code stay empty.
            device.Execute("type editInsuranceId INS-5001");
            var invalid = device.Execute("tap btnConfirm");

            Assert.Contains("[txtInputLayoutDateofBirth] TextInputLayout error: Please enter your date of birth.", empty);
            Assert.Contains("[txtInputLayoutHomeZipCode] TextInputLayout error: Please enter your home zip code.", empty);
            Assert.Contains("[txtInputLayoutInsuranceId] TextInputLayout error: Please enter a valid insurance ID.", invalid);
            // After the invalid-ID error the device stays on the identity screen.
            Assert.StartsWith("== MemberAccountSetupidentityActivity", invalid);
        }

        [Fact]
        public void Identity_UnknownMember_DialogThenNotIdentifiedScreenWhoseButtonDials()
        {
            var device = Identify("INS9999", "1956-04-18", "90012", out var screen);

            // Cancel on the dialog leads to the not-identified screen. Its button then dials the
            // same number the dialog offers.
            var notIdentified = device.Execute("tap \"Cancel\"");
            var call = device.Execute("tap btnCallMe");

            Assert.Contains("message: We could not set up an account with these details. Do you want to call us?", screen);
            Assert.Contains("button \"Yes\"", screen);
            Assert.StartsWith("== MemberAccountSetupNotIdentifyActivity", notIdentified);
            Assert.Contains("intent: android.intent.action.DIAL tel:8005550100", call);
        }

        [Fact]
        public void Identity_MemberWithAccount_YesDialsTheCallCentre()
        {
            var device = Identify("INS1002", "1970-02-09", "90015", out var screen);

            var call = device.Execute("tap \"Yes\"");

            // A member who already has an account gets a dialog, and the device stays on the
            // identity screen.
            Assert.StartsWith("== MemberAccountSetupidentityActivity", screen);
            Assert.Contains("-- dialog AlertDialog", screen);
            Assert.Contains("intent: android.intent.action.DIAL tel:8005550100", call);
        }

        [Fact]
        public void Identity_InactiveMembership_ToastsTheServerText()
        {
            Identify("INS5003", "1949-07-22", "90026", out var screen);

            Assert.StartsWith("== MemberAccountSetupidentityActivity", screen);
            Assert.Contains("toast: Your membership is not active. Please call 8005550100.", screen);
        }

        [Fact]
        public void Details_RuleLabelsFollowTheTypedPassword()
        {
            var device = Identify("INS5001", "1956-04-18", "90012", out _);
            var rules = new[] { Resource.Id.txtUppercase, Resource.Id.txtLowercase, Resource.Id.txtNumber, Resource.Id.txtSpecialCharacter, Resource.Id.txtSymbols, Resource.Id.txtCharacterLength, Resource.Id.txtConfirmPassword };
            // Reads the seven rule labels in the order of rules; 1 marks a met rule and 0 an unmet
            // one.
            int[] Tags() => rules.Select(id => Convert.ToInt32(View<TextView>(device, id).Tag)).ToArray();

            device.Execute("type editPassword abc");
            var weak = Tags();
            var weakColour = View<TextView>(device, Resource.Id.txtUppercase).CurrentTextColor;
            device.Execute("type editPassword Abcdef1$");
            var strong = Tags();
            device.Execute("type editConfirmPassword Abcdef1$");
            var matched = Tags();

            // "abc" meets only the lower-case rule. Confirm is unmet because the confirm field is
            // still empty.
            Assert.Equal(new[] { 0, 1, 0, 0, 0, 0, 0 }, weak);
            // "Abcdef1$" meets all six password rules. Confirm stays 0 until the same text is
            // typed a second time.
            Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 0 }, strong);
            Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 1 }, matched);
            Assert.Equal(Android.Graphics.Color.Red, weakColour);
            Assert.Equal(MeltaVo.Enums.ConstantValues.greenColor, View<TextView>(device, Resource.Id.txtConfirmPassword).CurrentTextColor);
        }

        [Fact]
        public void Details_TapOnThePasswordIcon_ShowsThenHidesIt()
        {
            var device = Identify("INS5001", "1956-04-18", "90012", out _);
            var password = View<EditText>(device, Resource.Id.editPassword);

            device.Execute("tap editPassword");
            // GetCompoundDrawables returns left, top, right and bottom, so index 2 is the icon on
            // the right.
            var shown = (password.InputType, password.GetCompoundDrawables()[2].ResourceId);
            device.Execute("tap editPassword");
            var hidden = (password.InputType, password.GetCompoundDrawables()[2].ResourceId);

            Assert.Equal((Android.Text.InputTypes.TextVariationPassword, Resource.Drawable.unShow), shown);
            Assert.Equal((Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextVariationPassword, Resource.Drawable.hide), hidden);
        }

        [Fact]
        public void Details_WithTheIssuedCode_CreatesTheMemberWhoSignsInToTheTerms()
        {
            var device = Identify("INS5002", "1962-11-03", "90017", out _);
            var dialog = AskForCode(device, "jack.kim@signup.example", "Jack$2026x");

            device.Execute("type editValidationCode " + IssuedCode("jack.kim@signup.example"));
            var created = device.Execute("tap btnOk");
            var signedIn = device.SignIn("jack.kim@signup.example", "Jack$2026x");

            Assert.Contains("[editValidationCode] EditText", dialog);
            // A created account sends the device back to sign-in, and the first sign-in opens the
            // terms.
            Assert.StartsWith("== SignInActivity", created);
            Assert.Contains("toast: Your account has been created.", created);
            Assert.StartsWith("== TermsConditionsActivity", signedIn);
            var user = User("jack.kim@signup.example");
            Assert.Equal(("Member", "M5002", "Jack"), (user.Str("role"), user.Str("MemberId"), user.Str("FirstName")));
        }

        [Fact]
        public void Details_WrongCode_ToastsAndOpensTheDialogAgain()
        {
            var device = Identify("INS5001", "1956-04-18", "90012", out _);
            AskForCode(device, "irene.wrong@signup.example", "Irene$2026");
            var right = IssuedCode("irene.wrong@signup.example");

            // Picks a code that cannot equal the issued one: 654321 when the issued code is
            // 123456, otherwise 123456.
            device.Execute("type editValidationCode " + (right == "123456" ? "654321" : "123456"));
            var screen = device.Execute("tap btnOk");

            Assert.Contains("toast: The validation code is not valid.", screen);
            // The dialog opens again with an empty code field, which shows only its hint.
            Assert.Contains("[editValidationCode] EditText hint", screen);
            Assert.Null(User("irene.wrong@signup.example"));
        }

        [Fact]
        public void Details_TakenEmail_ToastsTheServerMessage()
        {
            var device = Identify("INS5001", "1956-04-18", "90012", out _);

            // An address the seeded store already holds. The server refuses it before any code
            // dialog opens.
            var screen = AskForCode(device, "bob.brown@meltavo.example", "Irene$2026");

            Assert.Contains("toast: This e-mail address is already in use.", screen);
            Assert.DoesNotContain("editValidationCode", screen);
        }

        [Fact]
        public void Details_CameraPhotoAfterGalleryPick_UploadsTheCameraPhoto()
        {
            var device = Identify("INS5004", "1975-09-30", "90031", out _);
            device.Execute("tap btnPickImage");
            device.Execute("tap btnChooseFromExisting");
            device.Execute("image " + TempImage(Png));
            device.Execute("tap btnPickImage");
            device.Execute("tap btnTakeFromCamera");
            device.Execute("image " + TempImage(Gif));
            AskForCode(device, "irene.photo@signup.example", "Irene$2026");

            device.Execute("type editValidationCode " + IssuedCode("irene.photo@signup.example"));
            var screen = device.Execute("tap btnOk");

            Assert.DoesNotContain("crash", screen);
            // The camera photo (the Gif bytes) replaces the earlier gallery pick in the stored
            // image.
            Assert.Equal("data:image/png;base64," + Convert.ToBase64String(Gif), User("irene.photo@signup.example").Str("Image"));
        }

        [Fact]
        public void Details_GalleryPhoto_IsStoredWithTheAccount()
        {
            var device = Identify("INS5005", "1981-01-12", "90033", out _);
            device.Execute("tap btnPickImage");
            device.Execute("tap btnChooseFromExisting");
            device.Execute("image " + TempImage(Png));
            AskForCode(device, "irene.gallery@signup.example", "Irene$2026");

            device.Execute("type editValidationCode " + IssuedCode("irene.gallery@signup.example"));
            device.Execute("tap btnOk");

            Assert.Equal("data:image/png;base64," + Convert.ToBase64String(Png), User("irene.gallery@signup.example").Str("Image"));
        }
    }
}

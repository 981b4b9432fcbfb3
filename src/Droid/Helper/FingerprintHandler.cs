/*
 * Starts fingerprint authentication for an activity and reacts to the outcome: a failed match
 * shows a long toast, and a successful match sends the sign-in request through Utility.
 */
namespace MeltaVo.Droid.Helper
{
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.Hardware.Fingerprints;
    using Android.OS;
    using Android.Runtime;
    using Android.Util;
    using Android.Widget;
    using AndroidX.Core.App;
    using AndroidX.Core.Content;
    

    class FingerprintHandler : FingerprintManager.AuthenticationCallback
    {
        public Activity context;
        public FingerprintHandler(Activity context)
        {
            this.context = context;
        }


        /// <summary>
        /// Authentication begins only when the fingerprint permission is granted; otherwise the
        /// method returns silently and no callback on this handler ever fires.
        /// </summary>
        internal void StartAuthentication(FingerprintManager fingerprintManager, FingerprintManager.CryptoObject cryptoObject)
        {
            var cancellationSignal = new CancellationSignal();

            if (ContextCompat.CheckSelfPermission(context, Android.Manifest.Permission.UseFingerprint) != Permission.Granted)
            {
                return;
            }
            fingerprintManager.Authenticate(cryptoObject, cancellationSignal, 0, this, null);
        }

        public override void OnAuthenticationFailed()
        {
            Toast.MakeText(context, "Fingerprint Authentication failed!", ToastLength.Long).Show();        
        }

        public override void OnAuthenticationSucceeded(FingerprintManager.AuthenticationResult result)
        {
            // The Utility is created with the same activity and disposed as soon as the using
            // block exits.
            using (Utility utility = new Utility(context))
            {
                utility.HitSignInAPI(context);
            }
        }
    }
}

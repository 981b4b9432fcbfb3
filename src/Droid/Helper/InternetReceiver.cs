/*
 * Listens for connectivity-change broadcasts and, when the receiving context is an activity and
 * the internet is reachable, starts the offline data sync.
 */
namespace MeltaVo.Droid.Helper
{
    using Android.Content;
    using Android.App;
    using System;

    [BroadcastReceiver]
    public class InternetReceiver:BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {


            // Other broadcast actions return at once.
            if (intent.Action != "android.net.conn.CONNECTIVITY_CHANGE")
            {
                return;
            }

            // Any other context type is ignored, since Utility is built from an activity.
            Activity activity = context as Activity;
            if (activity != null)
            {
                using (Utility utility = new Utility(activity))
                {
                
                    //To Check If Internet Connected
                    var internetConnected = utility.CheckInternetConnection();

                    if(internetConnected)
                    {
                        utility.OfflineDataSync();
                    }
                }
            }
        }
    }
}

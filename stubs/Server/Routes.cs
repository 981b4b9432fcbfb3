// Replacement backend: the routes the app calls.
namespace MeltaVo.Server
{
    /// <summary>
    /// The app's REST API lives under /api (Constants.baseURL is the server + "/api"); each area's routes are in a
    /// partial file Routes.&lt;Area&gt;.cs with a Map&lt;Area&gt; method called from here. Routes.Common.cs has the
    /// reply envelope, body parsing and bearer-token check they share.
    /// </summary>
    public static partial class Routes
    {
        public static void Map(WebApplication app, Store store)
        {
            MapCommon(app);
            var api = app.MapGroup("/api");
            MapAccount(app, api, store);
            MapMember(app, store);
            MapProvider(app, store);
            MapSignUp(app, store);
            MapSettings(app, store);
            MapRequestTrip(app, store);
            MapDriver(app, api, store);
        }
    }
}

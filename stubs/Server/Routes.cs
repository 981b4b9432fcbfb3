// Replacement backend: the routes the app calls.
namespace MeltaVo.Server
{
    public static partial class Routes
    {
        public static void Map(WebApplication app, Store store)
        {
        }
    }
}

// Replacement backend for the app's REST API, SignalR hub and Google web APIs, on this machine only.
// Start: dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
using MeltaVo.Server;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
var app = builder.Build();
var store = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
Routes.Map(app, store);
app.Run();

namespace MeltaVo.Server
{
    public partial class ServerEntry
    {
        /// <summary>Starts the server in-process (tests) on the given loopback URL; returns the running app.</summary>
        public static async Task<WebApplication> StartAsync(string url)
        {
            var builder = WebApplication.CreateBuilder();
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls(url);
            var store = Store.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            // Tests read and change the data through app.Services (GetRequiredService<Store>()).
            builder.Services.AddSingleton(store);
            var app = builder.Build();
            Routes.Map(app, store);
            await app.StartAsync();
            return app;
        }
    }
}

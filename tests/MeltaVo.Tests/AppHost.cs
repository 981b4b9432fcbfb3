using Xunit;
using System.Net;
using System.Net.Sockets;
using AndroidHost;
using MeltaVo.Server;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MeltaVo.Tests
{
    /// <summary>The replacement server, started in-process on a free loopback port, once for all tests.</summary>
    public sealed class ServerFixture : IAsyncLifetime
    {
        public WebApplication App { get; private set; }
        public string Url { get; private set; }
        /// <summary>The server's data (take Store.Gate while reading or changing it).</summary>
        public Store Store => App.Services.GetRequiredService<Store>();

        public async Task InitializeAsync()
        {
            Url = FreeLoopbackUrl();
            App = await ServerEntry.StartAsync(Url);
        }

        /// <summary>An address on this machine that nothing listens on (yet).</summary>
        public static string FreeLoopbackUrl()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return "http://127.0.0.1:" + port;
        }

        /// <summary>Runs one command while every call of the app fails to connect, then points it at this server again.</summary>
        public string ExecuteUnreachable(AndroidDevice device, string command)
        {
            MeltaVo.Device.Program.UseServer(FreeLoopbackUrl());
            try { return device.Execute(command); }
            finally { MeltaVo.Device.Program.UseServer(Url); }
        }

        public async Task DisposeAsync() => await App.StopAsync();

        /// <summary>A freshly installed app on a new device pointed at this server; the launcher is started.</summary>
        public AndroidDevice NewDevice(out string screen)
        {
            var data = Path.Combine(Path.GetTempPath(), "meltavo-test-" + Guid.NewGuid().ToString("N"));
            var device = MeltaVo.Device.Program.Boot(Url, data);
            screen = device.Start();
            return device;
        }
    }

    public static class DeviceSteps
    {
        /// <summary>The app's static trip timers outlive a device; a test's leftovers must not tick into the next.</summary>
        public static void StopTripTimers()
        {
            MeltaVo.Droid.Fragments.PickupDropInfoFragment.timerForSignalR?.Stop();
            MeltaVo.Droid.Fragments.PickupDropInfoFragment.timerForSignalR = null;
            MeltaVo.Droid.Fragments.PickupDropInfoFragment.timerForDropoffArrival?.Stop();
            MeltaVo.Droid.Fragments.PickupDropInfoFragment.timerForDropoffArrival = null;
            MeltaVo.Droid.Fragments.PickupDropInfoFragment.timerForDOStartRide?.Stop();
            MeltaVo.Droid.Fragments.PickupDropInfoFragment.timerForDOStartRide = null;
            MeltaVo.Droid.Fragments.DriverLocationFragment.timerPickUpArrived?.Stop();
            MeltaVo.Droid.Fragments.DriverLocationFragment.timerPickUpArrived = null;
            MeltaVo.Droid.Fragments.MemberTrackDriverFragment.timerCompleteTrip.Stop();
            MeltaVo.Droid.Fragments.MemberTrackDriverFragment.timerCompleteTrip = new System.Timers.Timer();
            MeltaVo.Droid.Activities.DriverHomeActivity.currentGeoCodes = null;
        }

        /// <summary>Signs in on the sign-in screen with typed commands; returns the screen after it.</summary>
        public static string SignIn(this AndroidDevice device, string email, string password)
        {
            device.Execute("type editEmail " + email);
            device.Execute("type editPassword " + password);
            return device.Execute("tap btnSignin");
        }
    }

    [CollectionDefinition("app")]
    public sealed class AppCollection : ICollectionFixture<ServerFixture> { }
}

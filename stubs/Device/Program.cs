// The host's part of the device: points the app at this machine, starts its launcher activity and reads typed commands.
// Start: dotnet run --project stubs/Device   (MELTAVO_SERVER, default http://127.0.0.1:5080; MELTAVO_DATA, the data folder)
using System;
using System.IO;
using AndroidHost;

namespace MeltaVo.Device
{
    public static class Program
    {
        /// <summary>Points the app's settings at the replacement server.</summary>
        public static void UseServer(string server)
        {
            server = server.TrimEnd('/');
            Constants.baseURL = server + "/api";
            Constants.hubURL = server + "/";
            Constants.ForgotPasswordUrl = server + "/Account/ForgotPasswordApi";
            Constants.strGoogleMapsHost = server;
            Constants.strGoogleDirectionUrl = Constants.strGoogleDirectionUrl.Replace("https://maps.googleapis.com", server);
            Constants.strGoogleDistancematrixUrl = Constants.strGoogleDistancematrixUrl.Replace("https://maps.googleapis.com", server);
            Constants.strGoogleDirectionUrlPolyLine = Constants.strGoogleDirectionUrlPolyLine.Replace("https://maps.googleapis.com", server);
        }

        public static AndroidDevice Boot(string server, string data)
        {
            UseServer(server);
            return new AndroidDevice(typeof(Constants).Assembly, data);
        }

        public static void Main()
        {
            var server = Environment.GetEnvironmentVariable("MELTAVO_SERVER") ?? "http://127.0.0.1:5080";
            var data = Environment.GetEnvironmentVariable("MELTAVO_DATA") ?? Path.Combine(Path.GetTempPath(), "meltavo-device");
            var device = Boot(server, data);
            Console.Write(device.Start());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.Write(device.Execute(line));
            }
        }
    }
}

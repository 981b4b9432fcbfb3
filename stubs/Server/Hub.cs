// Replacement backend: the SignalR 2 hub "MainClass" (the protocol Microsoft.AspNet.SignalR.Client 2.4.2 speaks, over long
// polling: negotiate, connect, start, poll/reconnect, send, ping, abort). A driver's PostLocation is stored and sent on to
// the trip's member as BroadcastLocation and to the providers who follow the trip as SendLocation.
using System.Collections.Concurrent;
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json.Nodes;

namespace MeltaVo.Server
{
    public static partial class Routes
    {
        /// <summary>The hub of the server last started (tests can look at its connections).</summary>
        public static HubServer Hub { get; private set; }

        static void MapHub(WebApplication app, Store store)
        {
            var hub = new HubServer(store, app.Lifetime.ApplicationStopping);
            Hub = hub;
            var signalr = app.MapGroup("/signalr");
            // The async handlers are given as Func<..., Task<IResult>>: as a method group they would bind to the
            // RequestDelegate overload, which drops the result they return.
            signalr.MapGet("negotiate", hub.Negotiate);
            signalr.MapMethods("connect", new[] { "GET", "POST" }, hub.Connect);
            signalr.MapGet("start", hub.Start);
            signalr.MapMethods("poll", new[] { "GET", "POST" }, (Func<HttpContext, Task<IResult>>)hub.Poll);
            signalr.MapMethods("reconnect", new[] { "GET", "POST" }, (Func<HttpContext, Task<IResult>>)hub.Poll);
            signalr.MapPost("send", (Func<HttpContext, Task<IResult>>)hub.Send);
            signalr.MapGet("ping", () => Results.Json(new JsonObject { ["Response"] = "pong" }));
            signalr.MapPost("abort", hub.Abort);
        }
    }

    /// <summary>The connections of the hub and what they are waiting to receive.</summary>
    public sealed class HubServer
    {
        public const string HubName = "MainClass";
        public const string ProtocolVersion = "2.1";

        /// <summary>How long a poll waits for a message before it answers with none.</summary>
        public static TimeSpan PollTimeout { get; set; } = TimeSpan.FromSeconds(20);

        readonly Store store;
        readonly CancellationToken stopping;
        readonly ConcurrentDictionary<string, HubClient> clients = new ConcurrentDictionary<string, HubClient>();

        public HubServer(Store store, CancellationToken stopping)
        {
            this.store = store;
            this.stopping = stopping;
        }

        /// <summary>The connections open now.</summary>
        public IReadOnlyCollection<HubClient> Clients => clients.Values.ToList();

        public sealed class HubClient
        {
            public string ConnectionId { get; init; }
            public string Token { get; init; }
            public string UserName { get; init; }
            public bool Started { get; set; }
            internal readonly Queue<JsonObject> Pending = new Queue<JsonObject>();
            internal TaskCompletionSource Signal = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            internal long Cursor;
            internal bool Aborted;
        }

        static bool NamesHub(string connectionData)
        {
            try
            {
                return JsonNode.Parse(connectionData ?? "") is JsonArray hubs
                    && hubs.OfType<JsonObject>().Any(h => string.Equals(h.Str("Name") ?? h.Str("name"), HubName, StringComparison.OrdinalIgnoreCase));
            }
            catch (System.Text.Json.JsonException)
            {
                return false;
            }
        }

        HubClient ClientOf(HttpRequest request)
        {
            var token = request.Query["connectionToken"].ToString();
            return token.Length > 0 && clients.TryGetValue(token, out var client) && !client.Aborted ? client : null;
        }

        public IResult Negotiate(HttpContext context)
        {
            var query = context.Request.Query;
            if (!NamesHub(query["connectionData"])) return Results.Text("'" + query["connectionData"] + "' names no hub of this server.", statusCode: 400);
            var id = Guid.NewGuid().ToString();
            var token = id + ":" + Convert.ToHexString(RandomNumberGenerator.GetBytes(8));
            clients[token] = new HubClient
            {
                ConnectionId = id,
                Token = token,
                UserName = query["UserName"].ToString(),
            };
            return Results.Json(new JsonObject
            {
                ["Url"] = "/signalr",
                ["ConnectionToken"] = token,
                ["ConnectionId"] = id,
                ["KeepAliveTimeout"] = null,
                ["DisconnectTimeout"] = 30.0,
                ["ConnectionTimeout"] = PollTimeout.TotalSeconds,
                ["TryWebSockets"] = false,
                ["ProtocolVersion"] = ProtocolVersion,
                ["TransportConnectTimeout"] = 5.0,
                ["LongPollDelay"] = 0.0,
            });
        }

        public IResult Connect(HttpContext context)
        {
            if (context.Request.Query["transport"] != "longPolling") return Results.Text("Protocol error: Unknown transport.", statusCode: 400);
            var client = ClientOf(context.Request);
            if (client == null) return Results.Text("Unrecognized connection token.", statusCode: 403);
            lock (client) return Results.Json(new JsonObject { ["C"] = client.Cursor.ToString(CultureInfo.InvariantCulture), ["S"] = 1, ["M"] = new JsonArray() });
        }

        public IResult Start(HttpContext context)
        {
            var client = ClientOf(context.Request);
            if (client == null) return Results.Text("Unrecognized connection token.", statusCode: 403);
            client.Started = true;
            return Results.Json(new JsonObject { ["Response"] = "started" });
        }

        /// <summary>Answers at once with what is waiting, or waits for the next message (or the poll timeout).</summary>
        public async Task<IResult> Poll(HttpContext context)
        {
            var client = ClientOf(context.Request);
            if (client == null) return Results.Text("Unrecognized connection token.", statusCode: 403);
            Task signal;
            lock (client)
            {
                if (client.Pending.Count == 0) client.Signal = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
                signal = client.Signal.Task;
            }
            if (!signal.IsCompleted)
            {
                using var cancel = CancellationTokenSource.CreateLinkedTokenSource(context.RequestAborted, stopping);
                await Task.WhenAny(signal, Task.Delay(PollTimeout, cancel.Token));
            }
            var messages = new JsonArray();
            lock (client)
            {
                while (client.Pending.Count > 0) messages.Add(client.Pending.Dequeue());
                if (messages.Count > 0) client.Cursor++;
                return Results.Json(new JsonObject { ["C"] = client.Cursor.ToString(CultureInfo.InvariantCulture), ["M"] = messages });
            }
        }

        /// <summary>A hub method call: form field data = {"H": hub, "M": method, "A": [args], "I": id}.</summary>
        public async Task<IResult> Send(HttpContext context)
        {
            var client = ClientOf(context.Request);
            if (client == null) return Results.Text("Unrecognized connection token.", statusCode: 403);
            // The client posts "data=<url-encoded JSON>" without a Content-Type, so the body is read as a form whatever it says.
            using var reader = new StreamReader(context.Request.Body);
            var body = await reader.ReadToEndAsync();
            var data = body.Split('&').Select(p => p.Split('=', 2)).FirstOrDefault(p => p.Length == 2 && p[0] == "data")?[1];
            JsonObject call;
            try
            {
                call = JsonNode.Parse(System.Net.WebUtility.UrlDecode(data ?? "")) as JsonObject;
            }
            catch (System.Text.Json.JsonException)
            {
                call = null;
            }
            if (call == null) return Results.Text("The call is not JSON.", statusCode: 400);
            var id = call.Str("I");
            if (!string.Equals(call.Str("H"), HubName, StringComparison.OrdinalIgnoreCase))
                return Results.Json(new JsonObject { ["I"] = id, ["E"] = "'" + call.Str("H") + "' Hub could not be resolved." });
            var args = call["A"] as JsonArray ?? new JsonArray();
            string error = call.Str("M") switch
            {
                var m when string.Equals(m, "PostLocation", StringComparison.OrdinalIgnoreCase) => PostLocation(args.Count > 0 ? args[0] as JsonObject : null),
                var m => "'" + m + "' method could not be resolved.",
            };
            if (error != null) Console.Error.WriteLine("server: hub " + call.Str("M") + " refused: " + error);
            return Results.Json(error == null ? new JsonObject { ["I"] = id } : new JsonObject { ["I"] = id, ["E"] = error });
        }

        public IResult Abort(HttpContext context)
        {
            var client = ClientOf(context.Request);
            if (client != null)
            {
                lock (client)
                {
                    client.Aborted = true;
                    client.Signal.TrySetResult();
                }
                clients.TryRemove(client.Token, out _);
            }
            return Results.Text("");
        }

        /// <summary>
        /// The driver's positions (DriverLocationDetailsSignalR): stored under "driverLocations" when the token is the
        /// driver's and the trip leg his; each is then sent as MyLocation {Lat, Long, DriverStatus}. Returns the error, or null.
        /// </summary>
        string PostLocation(JsonObject details)
        {
            if (details == null) return "PostLocation takes the driver's location details.";
            var positions = new List<JsonObject>();
            string memberUserName;
            string tripLegId;
            lock (store.Gate)
            {
                var driver = store.UserForAuthorization(details.Str("Token"));
                if (driver == null) return "Authorization has been denied for this request.";
                var trip = store.DriverTrip(details.Str("TriplegId"));
                if (trip == null || trip.Int("DriverId") != driver.Int("Id")) return "No such trip leg of this driver.";
                tripLegId = trip.Int("TripLegId").ToString(CultureInfo.InvariantCulture);
                memberUserName = store.FindUserById(trip.Int("MemberId"))?.Str("UserName") ?? details.Str("MemberUsername");
                foreach (var point in (details["driverLocationsDetails"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                {
                    var stored = new JsonObject
                    {
                        ["TripLegId"] = trip.Int("TripLegId"),
                        ["DriverId"] = driver.Int("Id"),
                        ["Lat"] = point.Str("Lat"),
                        ["Long"] = point.Str("Long"),
                        ["CurrentTime"] = point.Str("CurrentTime"),
                        ["DriverStatus"] = details.Str("DriverStatus"),
                        ["ReceivedAt"] = DateTime.Now.ToString("o", CultureInfo.InvariantCulture),
                    };
                    store.List("driverLocations").Add(stored);
                    positions.Add(stored);
                }
            }
            foreach (var position in positions)
            {
                var location = new JsonObject { ["Lat"] = position.Str("Lat"), ["Long"] = position.Str("Long"), ["DriverStatus"] = position.Str("DriverStatus") };
                foreach (var client in clients.Values.Where(c => c.Started))
                {
                    if (string.Equals(client.UserName, memberUserName, StringComparison.OrdinalIgnoreCase))
                    {
                        Deliver(client, "BroadcastLocation", location);
                    }
                    else if (FollowsTrip(client.UserName, tripLegId))
                    {
                        Deliver(client, "SendLocation", location);
                    }
                }
            }
            return null;
        }

        /// <summary>Whether the user is a provider who follows the trip leg (list "providerFollowedTrips").</summary>
        bool FollowsTrip(string userName, string tripLegId)
        {
            lock (store.Gate)
            {
                var provider = store.FindUser(userName);
                return provider?.Str("role") == "Provider"
                    && store.Where("providerFollowedTrips", f => f.Int("ProviderId") == provider.Int("Id") && f.Str("TripLegId") == tripLegId).Any();
            }
        }

        static void Deliver(HubClient client, string method, JsonObject argument)
        {
            lock (client)
            {
                client.Pending.Enqueue(new JsonObject { ["H"] = HubName, ["M"] = method, ["A"] = new JsonArray(argument.DeepClone()) });
                client.Signal.TrySetResult();
            }
        }
    }
}

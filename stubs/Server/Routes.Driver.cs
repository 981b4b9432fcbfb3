// Replacement backend: the driver's trips (by date, by reservation), the member details of a trip, trip events (online
// and from the offline queue), driver notes and the route polyline of the trip map.
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;

namespace MeltaVo.Server
{
    public static partial class Routes
    {
        /// <summary>The store of the server last started (tests read what the driver's calls stored).</summary>
        public static Store DriverStore { get; private set; }

        /// <summary>The trip events the app sends (Constants.lstEvents), in the order a trip goes through them.</summary>
        public static readonly string[] DriverEvents =
        {
            "Activated", "Driver En Route", "Pickup Arrive", "In Transit", "Complete", "Scheduled", "DropOffArrive",
        };

        static void MapDriver(WebApplication app, RouteGroupBuilder api, Store store)
        {
            DriverStore = store;
            MapHub(app, store);

            // A driver's open trips of one day. Headers DriverId, TripDate (yyyy-MM-dd); the app sends no token here.
            api.MapGet("GetDriverTripsByDate", (HttpContext context) =>
            {
                var headers = context.Request.Headers;
                lock (store.Gate)
                {
                    var driver = DriverOf(store, headers["DriverId"].ToString(), out var refusal);
                    if (driver == null) return refusal;
                    if (!DateTime.TryParseExact(headers["TripDate"].ToString().Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var day))
                        return Failure(BadRequest, "TripDate must be a date (yyyy-MM-dd).");
                    var trips = store.OpenTripsOf(driver.Int("Id")).Where(t => Store.TripDay(t) == day.Date);
                    return Success("Trips of " + day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), DriverTripsReply(store, driver, trips));
                }
            });

            // A driver's open trips by reservation number. Headers DriverId, FullReservationId ("-" = every open trip).
            api.MapGet("GetDriverTripsByReservation", (HttpContext context) =>
            {
                var headers = context.Request.Headers;
                lock (store.Gate)
                {
                    var driver = DriverOf(store, headers["DriverId"].ToString(), out var refusal);
                    if (driver == null) return refusal;
                    var number = headers["FullReservationId"].ToString().Trim();
                    if (number.Length == 0) return Failure(BadRequest, "FullReservationId is required.");
                    var trips = store.OpenTripsOf(driver.Int("Id"));
                    if (number != "-")
                    {
                        trips = trips.Where(t => (t.Str("FullReservationId") ?? "").Contains(number, StringComparison.OrdinalIgnoreCase)
                                              || (t.Str("ReservationId") ?? "").Contains(number, StringComparison.OrdinalIgnoreCase));
                    }
                    return Success("Trips for " + number, DriverTripsReply(store, driver, trips));
                }
            });

            // The member and driver details of a trip leg. Header TripLegId (the app's MemberId header is empty); the
            // Authorization header, when sent (Utility.GetMemberInfo), must be valid. A signed-in member (the trip view,
            // rating and cancellation screens opened from a notification) gets its own leg of "memberTrips" and is
            // refused another member's; everyone else a leg of "driverTrips".
            api.MapGet("GetMemberDetailsForDriver", (HttpContext context) =>
            {
                lock (store.Gate)
                {
                    var caller = Caller(context, store);
                    if (!string.IsNullOrWhiteSpace(context.Request.Headers.Authorization.ToString()) && caller == null) return Denied();
                    if (caller?.Str("role") == "Member")
                    {
                        var leg = CallersTrip(context, store, out var refusal);
                        if (leg == null) return refusal;
                        return Success("Member details", new JsonObject { ["MemberDriverDetail"] = MemberLegDetail(store, caller, leg) });
                    }
                    var trip = store.DriverTrip(context.Request.Headers["TripLegId"].ToString());
                    if (trip == null) return Failure(NotFound, "No such trip leg.");
                    return Success("Member details", new JsonObject { ["MemberDriverDetail"] = MemberDriverDetail(store, trip) });
                }
            });

            // One trip event. Header Authorization; form body TripId, DriverId, MemberId, VehicleId, EventType,
            // EventOcuurTime, Longitude, Latitude (sent as typed, not URL-encoded).
            api.MapPost("InsertDriverTripsStatus", async (HttpContext context) =>
            {
                var body = await ReadBody(context.Request);
                lock (store.Gate)
                {
                    var driver = Caller(context, store);
                    if (driver == null) return Denied();
                    var trip = store.DriverTrip(body.Str("TripId"));
                    var refusal = CheckTripEvent(store, driver, trip, body.Str("EventType"), body.Str("VehicleId"));
                    if (refusal != null) return refusal;
                    store.AddTripEvent(trip, driver, body.Str("EventType"), body.Str("EventOcuurTime"), body.Str("Latitude"), body.Str("Longitude"),
                        body.Str("VehicleId"), "online");
                    return Success("The event is stored.", new JsonObject { ["TripLegId"] = trip.Int("TripLegId"), ["TripStatus"] = trip.Str("Status") });
                }
            });

            // The offline queue of one trip. Header Authorization; JSON OffLineDataSync {trackDriverList [{SequesnceId,
            // EventType, EventTime, Longitude, Latitude}], DriverNote, TripLegId, DriverId, vehicleId, MemberId}.
            // All or nothing: a queue with any event the server can't take is refused whole.
            api.MapPost("OffLine", async (HttpContext context) =>
            {
                var body = await ReadBody(context.Request);
                lock (store.Gate)
                {
                    var driver = Caller(context, store);
                    if (driver == null) return Denied();
                    var trip = store.DriverTrip(body.Str("TripLegId"));
                    var events = (body["trackDriverList"] as JsonArray ?? new JsonArray()).OfType<JsonObject>().ToList();
                    var note = body.Str("DriverNote");
                    if (events.Count == 0 && string.IsNullOrWhiteSpace(note)) return Failure(BadRequest, "The queue holds no event and no note.");
                    var vehicle = body.Str("vehicleId");
                    foreach (var e in events)
                    {
                        var refusal = CheckTripEvent(store, driver, trip, e.Str("EventType"), vehicle);
                        if (refusal != null) return refusal;
                    }
                    if (trip == null || trip.Int("DriverId") != driver.Int("Id")) return Failure(NotFound, "No such trip leg of this driver.");
                    foreach (var e in events)
                    {
                        store.AddTripEvent(trip, driver, e.Str("EventType"), e.Str("EventTime"), e.Str("Latitude"), e.Str("Longitude"), vehicle, "offline");
                    }
                    if (!string.IsNullOrWhiteSpace(note)) store.AddDriverNote(trip, driver, note);
                    return Success("The queue is stored.", new JsonObject { ["TripLegId"] = trip.Int("TripLegId"), ["Stored"] = events.Count });
                }
            });

            // The driver's note on a completed trip. Header Authorization; JSON {"DriverNote": "...", "TripLegId": "<id>"}.
            api.MapPost("AddDriverNote", async (HttpContext context) =>
            {
                var body = await ReadBody(context.Request);
                lock (store.Gate)
                {
                    var driver = Caller(context, store);
                    if (driver == null) return Denied();
                    var trip = store.DriverTrip(body.Str("TripLegId"));
                    if (trip == null || trip.Int("DriverId") != driver.Int("Id")) return Failure(NotFound, "No such trip leg of this driver.");
                    var note = body.Str("DriverNote");
                    if (string.IsNullOrWhiteSpace(note)) return Failure(BadRequest, "The note is empty.");
                    store.AddDriverNote(trip, driver, note);
                    return Success("The note is saved.", new JsonObject { ["TripLegId"] = trip.Int("TripLegId") });
                }
            });
        }

        /// <summary>The driver a DriverId header names (role Driver or SubContractorDriver), or null and the refusal.</summary>
        static JsonObject DriverOf(Store store, string driverId, out IResult refusal)
        {
            refusal = null;
            var driver = int.TryParse(driverId?.Trim(), out var id) ? store.FindUserById(id) : null;
            if (driver == null || !IsDriver(driver))
            {
                refusal = Failure(NotFound, "No such driver.");
                return null;
            }
            return driver;
        }

        static bool IsDriver(JsonObject user) => user.Str("role") == "Driver" || user.Str("role") == "SubContractorDriver";

        /// <summary>Why an event can't be taken (null if it can): not a driver, not the driver's trip, an unknown event, a vehicle not the driver's.</summary>
        static IResult CheckTripEvent(Store store, JsonObject driver, JsonObject trip, string eventType, string vehicleId)
        {
            if (!IsDriver(driver)) return Failure(Forbidden, "Only a driver reports trip events.");
            if (trip == null || trip.Int("DriverId") != driver.Int("Id")) return Failure(NotFound, "No such trip leg of this driver.");
            if (!DriverEvents.Contains(eventType)) return Failure(BadRequest, "Unknown trip event: " + eventType);
            var vehicle = int.TryParse(vehicleId, out var v) ? v : 0;
            if (vehicle != 0 && !store.VehiclesOf(driver.Int("Id")).Any(x => x.Int("VehicleId") == vehicle))
                return Failure(BadRequest, "The vehicle is not one of this driver's.");
            return null;
        }

        /// <summary>The reply of both trip lists: DriverTripResponse {Vehicle, DriverTrips [DriverTrip]}.</summary>
        static JsonObject DriverTripsReply(Store store, JsonObject driver, IEnumerable<JsonObject> trips)
        {
            var list = new JsonArray();
            foreach (var trip in trips.OrderBy(Store.TripDay).ThenBy(t => t["PickUp"]?.AsObject().Str("Time")))
            {
                list.Add(DriverTripOf(store, trip));
            }
            var vehicle = store.VehiclesOf(driver.Int("Id")).FirstOrDefault();
            return new JsonObject
            {
                ["DriverTripResponse"] = new JsonObject
                {
                    ["Vehicle"] = vehicle == null ? null : vehicle.Str("MakerName") + " " + vehicle.Str("ModalName"),
                    ["DriverTrips"] = list,
                },
            };
        }

        /// <summary>A trip under the names DriverTrip (DriverTrip.cs) reads; times are the trip day's date and time.</summary>
        static JsonObject DriverTripOf(Store store, JsonObject trip)
        {
            var member = store.FindUserById(trip.Int("MemberId"));
            return new JsonObject
            {
                ["TripLegId"] = trip.Int("TripLegId"),
                ["ReservationId"] = trip.Str("ReservationId"),
                ["FullReservationId"] = trip.Str("FullReservationId"),
                ["RiderNumber"] = trip.Str("RiderNumber"),
                ["DispatchNumber"] = trip.Str("DispatchNumber"),
                ["Rider"] = member == null ? "" : member.Str("FirstName") + " " + member.Str("LastName"),
                ["Vehicle"] = trip.Str("Vehicle"),
                ["WillCall"] = trip.Bool("WillCall"),
                ["LOS"] = trip.Str("LOS"),
                ["Status"] = trip.Str("Status"),
                ["PickUP"] = new JsonArray(StopOf(trip, "PickUp", "PickUpPhoneNumber")),
                ["DropOff"] = new JsonArray(StopOf(trip, "DropOff", "DropOffPhoneNumber")),
            };
        }

        static JsonObject StopOf(JsonObject trip, string key, string phoneField)
        {
            var stop = trip[key]?.AsObject();
            var time = TimeSpan.TryParse(stop.Str("Time"), CultureInfo.InvariantCulture, out var t) ? t : TimeSpan.Zero;
            return new JsonObject
            {
                ["Address"] = stop.Str("Address"),
                ["City"] = stop.Str("City"),
                ["State"] = stop.Str("State"),
                ["ZipCode"] = stop.Str("ZipCode"),
                ["Time"] = Store.TripDay(trip).Add(time).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture),
                ["Type"] = stop.Str("Type"),
                [phoneField] = stop.Str("Phone"),
                ["latitude"] = stop.Str("Latitude"),
                ["longitude"] = stop.Str("Longitude"),
            };
        }

        /// <summary>MemberDriverDetail {DriverDetail, MemberDetail} of a trip (ProviderModel.cs).</summary>
        static JsonObject MemberDriverDetail(Store store, JsonObject trip)
        {
            var driver = store.FindUserById(trip.Int("DriverId"));
            var lastVehicle = store.Where("driverTripEvents", e => e.Int("TripLegId") == trip.Int("TripLegId") && e.Int("VehicleId") != 0)
                .Select(e => e.Int("VehicleId")).LastOrDefault();
            var vehicle = store.VehiclesOf(trip.Int("DriverId")).FirstOrDefault(v => lastVehicle == 0 || v.Int("VehicleId") == lastVehicle);
            var pickUp = trip["PickUp"]?.AsObject();
            var dropOff = trip["DropOff"]?.AsObject();
            return MemberDriverDetail(store, trip.Int("MemberId"),
                driver == null ? "" : driver.Str("FirstName") + " " + driver.Str("LastName"),
                vehicle?.Str("NumberPlate"),
                vehicle == null ? null : vehicle.Str("MakerName") + " " + vehicle.Str("ModalName"),
                trip.Int("DriverId").ToString(CultureInfo.InvariantCulture),
                Store.TripDay(trip),
                new JsonObject
                {
                    ["TripLegId"] = trip.Int("TripLegId"),
                    ["ReservationId"] = trip.Str("ReservationId"),
                    ["PUNotes"] = trip.Str("PUNotes"),
                    ["DONotes"] = trip.Str("DONotes"),
                    ["Tags"] = trip.Str("Tags"),
                    ["LOS"] = trip.Str("LOS"),
                    ["Status"] = trip.Str("Status"),
                    ["PickupAddress"] = pickUp.Str("Address"),
                    ["PickUpCity"] = pickUp.Str("City"),
                    ["PickupSate"] = pickUp.Str("State"),
                    ["PickUpZipcode"] = pickUp.Str("ZipCode"),
                    ["PickUpLatitude"] = pickUp.Str("Latitude"),
                    ["PickUPLongitude"] = pickUp.Str("Longitude"),
                    ["DropoffAddress"] = dropOff.Str("Address"),
                    ["DropOffCity"] = dropOff.Str("City"),
                    ["DropOffState"] = dropOff.Str("State"),
                    ["DroppOffZipcode"] = dropOff.Str("ZipCode"),
                    ["DropOffLatitude"] = dropOff.Str("Latitude"),
                    ["DropOffLongitude"] = dropOff.Str("Longitude"),
                });
        }

        /// <summary>
        /// MemberDriverDetail {DriverDetail, MemberDetail} of a driver trip or a member's trip leg: the driver's part,
        /// the member's own details (user, "driverTripMembers") and the day, added to the trip's fields.
        /// </summary>
        static JsonObject MemberDriverDetail(Store store, int memberId, string driverName, string numberPlate, string vehicle, string driverId,
            DateTime day, JsonObject tripFields)
        {
            var member = store.FindUserById(memberId);
            var details = store.Where("driverTripMembers", m => m.Int("MemberId") == memberId).FirstOrDefault();
            tripFields["Rider"] = member == null ? "" : member.Str("FirstName") + " " + member.Str("LastName");
            tripFields["MemberId"] = memberId.ToString(CultureInfo.InvariantCulture);
            tripFields["userName"] = member?.Str("UserName");
            tripFields["FavMusicStation"] = details?.Str("FavMusicStation");
            tripFields["MemberContact"] = details?.Str("MemberContact");
            tripFields["Photo"] = details?.Str("Photo") ?? "";
            tripFields["DateOfService"] = day.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            return new JsonObject
            {
                ["DriverDetail"] = new JsonObject
                {
                    ["DriverName"] = driverName,
                    ["NumberPlate"] = numberPlate,
                    ["Vehicle"] = vehicle,
                    ["DriverId"] = driverId,
                },
                ["MemberDetail"] = tripFields,
            };
        }
    }

    public partial class Store
    {
        /// <summary>A driver trip by its TripLegId (list "driverTrips"); null if none.</summary>
        public JsonObject DriverTrip(string tripLegId) =>
            int.TryParse(tripLegId?.Trim(), out var id) ? Where("driverTrips", t => t.Int("TripLegId") == id).FirstOrDefault() : null;

        /// <summary>A driver's trips that are not complete.</summary>
        public IEnumerable<JsonObject> OpenTripsOf(int driverId) =>
            Where("driverTrips", t => t.Int("DriverId") == driverId && t.Str("Status") != "Complete");

        /// <summary>The trip's day: the server's today plus the trip's DayOffset.</summary>
        public static DateTime TripDay(JsonObject trip) => DateTime.Today.AddDays(trip.Int("DayOffset"));

        /// <summary>The events stored for a trip, in the order they arrived (list "driverTripEvents").</summary>
        public IEnumerable<JsonObject> TripEvents(int tripLegId) => Where("driverTripEvents", e => e.Int("TripLegId") == tripLegId);

        /// <summary>Stores one trip event and makes it the trip's status, also on the member's and provider's side of the leg (what GetTripStatus answers).</summary>
        public void AddTripEvent(JsonObject trip, JsonObject driver, string eventType, string eventTime, string latitude, string longitude, string vehicleId, string source)
        {
            List("driverTripEvents").Add(new JsonObject
            {
                ["TripLegId"] = trip.Int("TripLegId"),
                ["DriverId"] = driver.Int("Id"),
                ["MemberId"] = trip.Int("MemberId"),
                ["VehicleId"] = int.TryParse(vehicleId, out var v) ? v : 0,
                ["EventType"] = eventType,
                ["EventTime"] = eventTime ?? "",
                ["Latitude"] = latitude,
                ["Longitude"] = longitude,
                ["Source"] = source,
                ["ReceivedAt"] = DateTime.Now.ToString("o", CultureInfo.InvariantCulture),
            });
            trip["Status"] = eventType;
            // The same trip leg as the member and the provider see it goes through the same statuses.
            foreach (var same in Where("memberTrips", t => t.Int("TripLegId") == trip.Int("TripLegId"))
                         .Concat(Where("providerTripLegs", t => t.Int("TripLegId") == trip.Int("TripLegId")))) same["Status"] = eventType;
        }

        public void AddDriverNote(JsonObject trip, JsonObject driver, string note)
        {
            List("driverNotes").Add(new JsonObject
            {
                ["TripLegId"] = trip.Int("TripLegId"),
                ["DriverId"] = driver.Int("Id"),
                ["DriverNote"] = note,
                ["ReceivedAt"] = DateTime.Now.ToString("o", CultureInfo.InvariantCulture),
            });
            trip["DriverNote"] = note;
        }
    }
}

// Replacement backend: the member's trip-request wizard (level of service, tags, contact phone, treatment types, home
// address, the level-of-service delay, the call-centre number and the submitted request). Data: the users list plus
// this area's seed lists "levelsOfService", "memberTags", "treatmentTypes", "requestTripMembers" (per member: primary
// contact, home place in "addressBook", covered levels of service, the level last determined); the number is the
// member pages' "memberCallCenterNumber", and a submitted request joins their "memberPendingTrips" (the Pending tab and
// ReservationOrderDetails read it). Google's web APIs and GetPolyLineData are in Routes.Maps.cs.
using System.Globalization;
using System.Text.Json.Nodes;

namespace MeltaVo.Server
{
    public static partial class Routes
    {
        /// <summary>The store the request routes were last mapped on (tests read and arrange it).</summary>
        public static Store RequestTripStore { get; private set; }

        /// <summary>The first TripId and TripLegId given to a submitted request (above any seeded trip).</summary>
        public const int FirstRequestTripId = 5001, FirstRequestTripLegId = 50001;

        /// <summary>Where submitted requests are kept (the member pages' list of requested trips).</summary>
        public const string RequestedTrips = "memberPendingTrips";

        static void MapRequestTrip(WebApplication app, Store store)
        {
            RequestTripStore = store;
            MapMaps(app, store);
            var api = app.MapGroup("/api");

            // The level of service determined for the member earlier (the last request's, else the seeded one);
            // PreviousLosDetails null when there is none, which starts the questionnaire.
            api.MapGet("PreviousLosDetails", (HttpContext context) => WithMember(context, store, (user, member) =>
            {
                var los = LevelOfService(store, member.Int("PreviousLevelOfServiceId"));
                return Success(los == null ? "No level of service was determined before." : "Previous level of service.", new JsonObject
                {
                    ["PreviousLosDetails"] = los == null ? null : new JsonObject
                    {
                        ["LevelOfServiceId"] = los.Int("LevelOfServiceId"),
                        ["LevelOfServiceName"] = los.Str("LevelOfServiceName"),
                        ["LevelOfServiceDescription"] = los.Str("LevelOfServiceDescription"),
                    },
                });
            }));

            // The levels of service the member's plan covers (the wizard looks the chosen name up here).
            api.MapGet("LOSForMember", (HttpContext context) => WithMember(context, store, (user, member) =>
            {
                var list = new JsonArray();
                foreach (var los in CoveredLevels(store, member))
                {
                    list.Add(new JsonObject
                    {
                        ["ClientId"] = member.Int("ClientId"),
                        ["LevelOfServiceId"] = los.Int("LevelOfServiceId"),
                        ["LevelOfServiceName"] = los.Str("LevelOfServiceName"),
                        ["ServiceArrangementTime"] = los.Int("ServiceArrangementTime"),
                        ["CreatedBy"] = null,
                        ["ModifiedBy"] = null,
                        ["IsActive"] = 1,
                        ["Status"] = true,
                    });
                }
                return Success("Levels of service.", new JsonObject { ["MemberLOS"] = list });
            }));

            // The tags a request can carry; Action (the app's checked flag) starts false.
            api.MapGet("TagNameForMember", (HttpContext context) => WithMember(context, store, (user, member) =>
            {
                var list = new JsonArray();
                foreach (var tag in store.Where("memberTags", t => true))
                    list.Add(new JsonObject { ["TagId"] = tag.Int("TagId"), ["TagName"] = tag.Str("TagName"), ["Action"] = false });
                return Success("Tags.", new JsonObject { ["MemberTag"] = list });
            }));

            api.MapGet("TreatmentTypeForMember", (HttpContext context) => WithMember(context, store, (user, member) =>
            {
                var list = new JsonArray();
                foreach (var type in store.Where("treatmentTypes", t => true))
                    list.Add(new JsonObject { ["TreatmentTypeId"] = type.Int("TreatmentTypeId"), ["TreatmentTypeName"] = type.Str("TreatmentTypeName") });
                return Success("Treatment types.", new JsonObject { ["MemberTreatmentType"] = list });
            }));

            api.MapGet("MemberPrimaryContact", (HttpContext context) => WithMember(context, store, (user, member) =>
                Success("Primary contact.", new JsonObject { ["MemberDefaultPhoneNumber"] = member.Str("PrimaryContact") })));

            // Header PrimaryContact: the phone as typed ("(217) 555-0187"); its ten digits are stored.
            api.MapGet("UpdatePrimaryContact", (HttpContext context) => WithMember(context, store, (user, member) =>
            {
                var digits = new string(context.Request.Headers["PrimaryContact"].ToString().Where(char.IsDigit).ToArray());
                if (digits.Length != 10)
                    return Failure(BadRequest, "The primary contact must have ten digits.", new JsonObject { ["MemberDefaultPhoneNumber"] = false });
                member["PrimaryContact"] = digits;
                return Success("Primary contact updated.", new JsonObject { ["MemberDefaultPhoneNumber"] = true });
            }));

            // The member's home from the address book; MemberDefaultAddress null when none is known.
            api.MapGet("DefaultAddress", (HttpContext context) => WithMember(context, store, (user, member) =>
            {
                var home = Places(store).FirstOrDefault(p => p.Str("PlaceId") == member.Str("HomePlaceId"));
                return Success("Default address.", new JsonObject
                {
                    ["MemberDefaultAddress"] = home == null ? null : new JsonObject
                    {
                        ["AddressId"] = member.Int("MemberId"),
                        ["PickupAddress"] = FormattedAddress(home),
                        ["AddressLine1"] = StreetLine(home, false),
                        ["Apartment"] = member.Str("Apartment"),
                        ["City"] = home.Str("City"),
                        ["State"] = home.Str("State"),
                        ["ZipCode"] = home.Str("ZipCode"),
                        ["latitude"] = Lat(home).ToString(CultureInfo.InvariantCulture),
                        ["longitude"] = Lng(home).ToString(CultureInfo.InvariantCulture),
                    },
                });
            }));

            // The minutes a level of service adds before the pick-up (headers losname, username); an empty list for
            // a name the member's plan does not cover.
            api.MapGet("LosDelay", (HttpContext context) => WithMember(context, store, (user, member) =>
            {
                var userName = context.Request.Headers["username"].ToString();
                if (userName.Length > 0 && !string.Equals(userName, user.Str("UserName"), StringComparison.OrdinalIgnoreCase))
                    return Failure(Forbidden, "The user name does not match the signed-in user.", new JsonObject { ["LosDelay"] = new JsonArray() });
                var name = context.Request.Headers["losname"].ToString();
                var list = new JsonArray();
                foreach (var los in CoveredLevels(store, member).Where(l => l.Str("LevelOfServiceName") == name))
                {
                    list.Add(new JsonObject
                    {
                        ["LevelOfServiceId"] = los.Int("LevelOfServiceId"),
                        ["LevelOfServiceName"] = los.Str("LevelOfServiceName"),
                        ["ServiceArrangementTime"] = los.Int("ServiceArrangementTime"),
                    });
                }
                return Success(list.Count > 0 ? "Level of service delay." : "The level of service is not covered.", new JsonObject { ["LosDelay"] = list });
            }));

            // The number members call for what the app cannot book (also shown on the member's trip view).
            api.MapGet("CallCenterNumberDetails", (HttpContext context) =>
            {
                lock (store.Gate)
                {
                    if (Caller(context, store) == null) return Denied();
                    return Success("Call centre number.", new JsonObject { ["CallCenterNumberDetails"] = CallCenterNumber(store) });
                }
            });

            // The submitted request: MemberTripModel {TripModel, TripLegModel[]} as the app serializes it. Stored with
            // the member's requested trips (pending, with new TripId and TripLegIds); its level of service becomes the
            // member's previously determined one. Reply TripId (0 with an error).
            api.MapPost("InsertTripDetails", async (HttpContext context) =>
            {
                var body = await ReadBody(context.Request);
                return WithMember(context, store, (user, member) =>
                {
                    var error = CheckRequest(store, user, member, body, out var request);
                    if (error != null) return Failure(BadRequest, error, new JsonObject { ["TripId"] = 0 });
                    store.List(RequestedTrips).Add(request);
                    member["PreviousLevelOfServiceId"] = request.Int("LevelOfServiceId");
                    return Success("The trip request was submitted.", new JsonObject { ["TripId"] = request.Int("TripId") });
                });
            });
        }

        /// <summary>Runs a route for the signed-in member (under the store's lock); denied without a valid token, not found for other roles.</summary>
        static IResult WithMember(HttpContext context, Store store, Func<JsonObject, JsonObject, IResult> route)
        {
            lock (store.Gate)
            {
                var user = Caller(context, store);
                if (user == null) return Denied();
                var member = store.Where("requestTripMembers", m => m.Int("MemberId") == user.Int("Id")).FirstOrDefault();
                if (user.Str("role") != "Member" || member == null) return Failure(NotFound, "The signed-in user is not a member.");
                return route(user, member);
            }
        }

        /// <summary>A time of day as the app sends it ("09:40 AM", "1:00 PM", "13:00") in 24-hour "HH:mm"; null if none.</summary>
        static string ClockTime(string text)
        {
            var formats = new[] { "hh:mm tt", "h:mm tt", "HH:mm", "H:mm" };
            return DateTime.TryParseExact((text ?? "").Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var time)
                ? time.ToString("HH:mm", CultureInfo.InvariantCulture) : null;
        }

        static JsonObject LevelOfService(Store store, int id) =>
            id == 0 ? null : store.Where("levelsOfService", l => l.Int("LevelOfServiceId") == id).FirstOrDefault();

        static IEnumerable<JsonObject> CoveredLevels(Store store, JsonObject member)
        {
            var ids = (member["CoveredLevelOfServiceIds"] as JsonArray)?.Select(n => (int)n).ToList() ?? new List<int>();
            return store.Where("levelsOfService", l => ids.Contains(l.Int("LevelOfServiceId")));
        }

        /// <summary>Checks a submitted MemberTripModel and builds the stored request; returns the error, or null.</summary>
        static string CheckRequest(Store store, JsonObject user, JsonObject member, JsonObject body, out JsonObject request)
        {
            request = null;
            if (body["TripModel"] is not JsonObject trip) return "The request has no TripModel.";
            if (body["TripLegModel"] is not JsonArray legs || legs.Count == 0) return "The request has no trip legs.";
            var userName = trip.Str("MemberUserName");
            if (!string.IsNullOrEmpty(userName) && !string.Equals(userName, user.Str("UserName"), StringComparison.OrdinalIgnoreCase))
                return "The request is for another member.";
            var los = CoveredLevels(store, member).FirstOrDefault(l => l.Int("LevelOfServiceId") == trip.Int("LevelOfServiceId"));
            if (los == null) return "The level of service is not covered by the member's plan.";
            if (!DateTime.TryParseExact(trip.Str("DateOfService"), "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                return "DateOfService must be a date (MM/dd/yyyy).";
            if (date.Date <= DateTime.Today) return "The date of service must be after today.";

            var tagIds = trip["Tags"] is JsonArray tags ? tags.Select(t => (int)t).ToList() : new List<int>();
            var tagNames = new List<string>();
            foreach (var id in tagIds)
            {
                var tag = store.Where("memberTags", t => t.Int("TagId") == id).FirstOrDefault();
                if (tag == null) return $"Tag {id} is unknown.";
                tagNames.Add(tag.Str("TagName"));
            }

            var nextTripId = Math.Max(FirstRequestTripId, store.Where(RequestedTrips, r => true).Select(r => r.Int("TripId") + 1).DefaultIfEmpty(0).Max());
            var nextLegId = Math.Max(FirstRequestTripLegId, store.Where(RequestedTrips, r => true)
                .SelectMany(r => (r["legs"] as JsonArray ?? new JsonArray()).OfType<JsonObject>()).Select(l => l.Int("TripLegId") + 1).DefaultIfEmpty(0).Max());
            var storedLegs = new JsonArray();
            var seq = 0;
            foreach (var node in legs)
            {
                seq++;
                if (node is not JsonObject leg) return $"Trip leg {seq} is not an object.";
                if (string.IsNullOrWhiteSpace(leg.Str("PickupAddress")) || string.IsNullOrWhiteSpace(leg.Str("DropOffAddress")))
                    return $"Trip leg {seq} needs a pick-up and a drop-off address.";
                if (!TryParseNumber(leg.Str("PickUpLatitude"), out _) || !TryParseNumber(leg.Str("PickUpLongitude"), out _)
                    || !TryParseNumber(leg.Str("DropOffLatitude"), out _) || !TryParseNumber(leg.Str("DropOffLongitude"), out _))
                    return $"Trip leg {seq} needs the coordinates of both addresses.";
                if (!leg.Bool("WillCall") && ClockTime(leg.Str("PickupTime")) == null)
                    return $"Trip leg {seq} needs a pick-up time or Will Call.";
                // The leg as the member pages read a requested trip's legs (PendingTrip2, ReservationOrderDetail).
                storedLegs.Add(new JsonObject
                {
                    ["TripLegId"] = nextLegId++,
                    ["legSeqNumber"] = seq,
                    ["PickupAddress"] = leg.Str("PickUpAddressLine1") ?? leg.Str("PickupAddress"),
                    ["PickUpCity"] = leg.Str("PickUpCity"),
                    ["PickupSate"] = leg.Str("PickUpState"),
                    ["PickUpZipcode"] = leg.Str("PickUpzipcode"),
                    ["PickUpLatitude"] = leg.Str("PickUpLatitude"),
                    ["PickUpLongitude"] = leg.Str("PickUpLongitude"),
                    ["DropoffAddress"] = leg.Str("DropAddressLine1") ?? leg.Str("DropOffAddress"),
                    ["DropOffCity"] = leg.Str("DropCity"),
                    ["DropOffState"] = leg.Str("DropState"),
                    ["DroppOffZipcode"] = leg.Str("DropZipcode"),
                    ["DropOffLatitude"] = leg.Str("DropOffLatitude"),
                    ["DropOffLongitude"] = leg.Str("DropOffLongitude"),
                    ["PickupName"] = leg.Str("PickUpName"),
                    ["DropName"] = leg.Str("BusinessName"),
                    ["TreatmentType"] = leg.Str("Treatment"),
                    ["PickupTime"] = leg.Bool("WillCall") ? null : ClockTime(leg.Str("PickupTime")),
                    ["DropOffTime"] = ClockTime(leg.Str("AppTime")),
                    ["Willcall"] = leg.Bool("WillCall"),
                    ["PendingStatus"] = 2,
                    ["EstMiles"] = leg.Str("EstMiles"),
                    ["PickUpType"] = leg.Int("PickUpType"),
                    ["DropType"] = leg.Int("DropType"),
                    ["PickupPhone"] = leg.Str("PickupPhone"),
                    ["DropPhone"] = leg.Str("DropPhone"),
                    ["IsReturn"] = leg.Int("IsReturn"),
                });
            }

            request = new JsonObject
            {
                ["TripId"] = nextTripId,
                ["MemberId"] = user.Int("Id"),
                ["PendingTripsStatus"] = 2,
                ["DaysFromToday"] = (date.Date - DateTime.UtcNow.Date).Days,
                ["LOS"] = los.Str("LevelOfServiceName"),
                ["Tag"] = tagNames.Count == 0 ? null : string.Join(", ", tagNames),
                ["Status"] = "Pending",
                ["Vendor"] = null,
                ["LevelOfServiceId"] = los.Int("LevelOfServiceId"),
                ["Tags"] = new JsonArray(tagIds.Select(i => (JsonNode)i).ToArray()),
                ["MemberPhoneNumber"] = trip.Str("MemberPhoneNumber"),
                ["legs"] = storedLegs,
            };
            return null;
        }
    }
}

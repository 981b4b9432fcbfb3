// Replacement backend: the member's screens (home header, reservations, trip view, will-call activation, cancellation,
// rating, order details; the call-centre number and the route on the trip map are in Routes.RequestTrip.cs and
// Routes.Maps.cs).
// Seed lists (all keyed by the member's user Id): "memberProfiles", "memberTrips" (one object a trip leg, under the field
// names of the app's ProviderMemberTripsEntity), "memberPendingTrips" (requested trips with their "legs"),
// "memberCancellationReasons", "memberTripRatings"; "memberCallCenterNumber" is a plain value. A trip's date is given as
// "DaysFromToday" and answered as DateOfService of the day the server runs. Stored at run time: "memberTripCancellations"
// and new "memberTripRatings"; activation and cancellation change the trip's Status.
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;

namespace MeltaVo.Server
{
    public static partial class Routes
    {
        /// <summary>Trip statuses (the app's Constants.lstEvents).</summary>
        const string Scheduled = "Scheduled", Activated = "Activated", Cancelled = "Cancelled", Complete = "Complete";

        /// <summary>Statuses after which a trip can no longer be cancelled (the trip view hides its cancel button for them).</summary>
        static readonly string[] NotCancellable = { Cancelled, "NoShow", "Missed", "Pickup Arrive", "In Transit", Complete, "DropOffArrive" };

        static void MapMember(WebApplication app, Store store)
        {
            var api = app.MapGroup("/api");

            // The member's profile for the drawer's header row (string resources memberget, w_API_GetMemberDetail,
            // memberProfile). Headers Authorization and MemberId (the signed-in account's id; optional).
            // Reply MemberDetail {FirstName, MiddleName, LastName, Image (data URI or null), FavRadioStation}.
            api.MapGet("GetMemberProfile", (HttpContext context) =>
            {
                lock (store.Gate)
                {
                    var member = SignedInMember(context, store, out var refusal);
                    if (member == null) return refusal;
                    var memberId = context.Request.Headers["MemberId"].ToString();
                    if (memberId.Length > 0 && memberId != member.Str("Id")) return Failure(Forbidden, "The member id does not match the signed-in user.");
                    var profile = store.Where("memberProfiles", p => p.Int("MemberId") == member.Int("Id")).FirstOrDefault();
                    return Success("Member details.", new JsonObject
                    {
                        ["MemberDetail"] = new JsonObject
                        {
                            ["MemberId"] = member.Int("Id"),
                            ["FirstName"] = member.Str("FirstName"),
                            ["MiddleName"] = profile.Str("MiddleName"),
                            ["LastName"] = member.Str("LastName"),
                            ["Image"] = profile.Str("Image"),
                            ["FavRadioStation"] = profile.Str("FavRadioStation"),
                        },
                    });
                }
            });

            // The member's trips. Header Authorization. Reply MemberTripResponse {CurrentTrips (from today on), PastTrips
            // (before today), PendingTrips (requested trips: legSeqNumber = number of legs, TripId, PendingTripsStatus,
            // DateOfService, PendingTrips = the legs)}.
            api.MapGet("MemberTrips", (HttpContext context) =>
            {
                lock (store.Gate)
                {
                    var member = SignedInMember(context, store, out var refusal);
                    if (member == null) return refusal;
                    var current = new JsonArray();
                    var past = new JsonArray();
                    foreach (var trip in TripsOf(store, member))
                    {
                        (DayOf(trip) >= DateTime.UtcNow.Date ? current : past).Add(TripReply(store, member, trip));
                    }
                    var pending = new JsonArray();
                    foreach (var request in store.Where("memberPendingTrips", r => r.Int("MemberId") == member.Int("Id")))
                    {
                        var legs = new JsonArray();
                        foreach (var leg in Legs(request)) legs.Add(LegReply(store, member, request, leg));
                        pending.Add(new JsonObject
                        {
                            ["legSeqNumber"] = legs.Count,
                            ["TripId"] = request.Int("TripId"),
                            ["PendingTripsStatus"] = request.Int("PendingTripsStatus"),
                            ["DateOfService"] = DateOfService(request),
                            ["PendingTrips"] = legs,
                        });
                    }
                    return Success("Member trips.", new JsonObject
                    {
                        ["MemberTripResponse"] = new JsonObject { ["CurrentTrips"] = current, ["PastTrips"] = past, ["PendingTrips"] = pending },
                    });
                }
            });

            // One requested trip with its legs. Headers Authorization, TripId. Reply ReservationOrderDetails (one a leg).
            api.MapGet("ReservationOrderDetails", (HttpContext context) =>
            {
                lock (store.Gate)
                {
                    var member = SignedInMember(context, store, out var refusal);
                    if (member == null) return refusal;
                    var tripId = context.Request.Headers["TripId"].ToString();
                    var request = store.Where("memberPendingTrips", r => r.Int("MemberId") == member.Int("Id") && r.Str("TripId") == tripId).FirstOrDefault();
                    if (request == null) return Failure(NotFound, "No requested trip " + tripId + ".");
                    var legs = new JsonArray();
                    foreach (var leg in Legs(request)) legs.Add(LegReply(store, member, request, leg));
                    return Success("Reservation order details.", new JsonObject { ["ReservationOrderDetails"] = legs });
                }
            });

            // A trip leg's status. Headers Authorization, TripLegId. Reply TripStatus (one of the app's trip events).
            api.MapGet("GetTripStatus", (HttpContext context) =>
            {
                lock (store.Gate)
                {
                    var trip = CallersTrip(context, store, out var refusal);
                    if (trip == null) return refusal;
                    return Success("Trip status.", new JsonObject { ["TripStatus"] = trip.Str("Status") });
                }
            });

            // The member asks for the will-call leg's ride. Headers Authorization, TripLegId; empty body.
            // Reply StatusActivated: true when the leg is (now) activated.
            api.MapPost("ActivateMemberTrips", (HttpContext context) =>
            {
                lock (store.Gate)
                {
                    var trip = CallersTrip(context, store, out var refusal);
                    if (trip == null) return refusal;
                    var no = new JsonObject { ["StatusActivated"] = false };
                    if (!trip.Bool("Willcall")) return Failure(BadRequest, "Only a will-call trip can be activated.", no);
                    if (trip.Str("Status") == Activated) return Success("The trip is already activated.", new JsonObject { ["StatusActivated"] = true });
                    if (trip.Str("Status") != Scheduled || DayOf(trip) < DateTime.UtcNow.Date) return Failure(BadRequest, "The trip can no longer be activated.", no);
                    trip["Status"] = Activated;
                    trip["WillCallActivationTime"] = DateTime.UtcNow.ToString("HH:mm", CultureInfo.InvariantCulture);
                    return Success("The trip is activated.", new JsonObject { ["StatusActivated"] = true });
                }
            });

            // Reasons for a cancellation (and feedback questions). Header Authorization.
            // Reply CancellationReasons [{QuestionId, Question, QuestionType}].
            api.MapGet("GetCancellationReason", (HttpContext context) =>
            {
                lock (store.Gate)
                {
                    if (Caller(context, store) == null) return Denied();
                    var reasons = new JsonArray();
                    foreach (var reason in store.Where("memberCancellationReasons", r => true)) reasons.Add(reason.DeepClone());
                    return Success("Cancellation reasons.", new JsonObject { ["CancellationReasons"] = reasons });
                }
            });

            // Cancels a trip leg. Body {TripLegId, Reason, Username, LegCancel} (the app sends them all as text); LegCancel
            // "True" also cancels the reservation's other legs that can still be cancelled.
            api.MapPost("CancelTrip", async (HttpContext context) =>
            {
                var body = await ReadBody(context.Request);
                lock (store.Gate)
                {
                    var member = SignedInMember(context, store, out var refusal);
                    if (member == null) return refusal;
                    if (!string.Equals(body.Str("Username")?.Trim(), member.Str("UserName"), StringComparison.OrdinalIgnoreCase))
                        return Failure(Forbidden, "The user name does not match the signed-in user.");
                    var reason = body.Str("Reason")?.Trim();
                    if (string.IsNullOrEmpty(reason)) return Failure(BadRequest, "A reason is required.");
                    var trip = TripsOf(store, member).FirstOrDefault(t => t.Str("TripLegId") == body.Str("TripLegId")?.Trim());
                    if (trip == null) return Failure(NotFound, "No trip " + body.Str("TripLegId") + ".");
                    if (!Cancellable(trip)) return Failure(BadRequest, "The trip can no longer be cancelled.");
                    var allLegs = body.Bool("LegCancel");
                    var legs = allLegs ? TripsOf(store, member).Where(t => t.Str("ReservationId") == trip.Str("ReservationId") && Cancellable(t)).ToList() : new List<JsonObject> { trip };
                    foreach (var leg in legs)
                    {
                        leg["Status"] = Cancelled;
                        store.List("memberTripCancellations").Add(new JsonObject
                        {
                            ["TripLegId"] = leg.Int("TripLegId"),
                            ["MemberId"] = member.Int("Id"),
                            ["Reason"] = reason,
                            ["LegCancel"] = allLegs,
                            ["Time"] = DateTime.UtcNow.ToString("o"),
                        });
                    }
                    return Success(legs.Count == 1 ? "Your trip has been cancelled." : "Your trip and its other legs have been cancelled.");
                }
            });

            // The member's rating of a finished ride. Body MemberCompleteTripEntity {TripLegId, Note, IsSupervisorCall,
            // Answers [{QuestionId 1-3, Rate 0-5}]}.
            api.MapPost("MemberCompleteTrip", async (HttpContext context) =>
            {
                var body = await ReadBody(context.Request);
                lock (store.Gate)
                {
                    var member = SignedInMember(context, store, out var refusal);
                    if (member == null) return refusal;
                    var trip = TripsOf(store, member).FirstOrDefault(t => t.Int("TripLegId") == body.Int("TripLegId", -1));
                    if (trip == null) return Failure(NotFound, "No trip " + body.Str("TripLegId") + ".");
                    if (trip.Str("Status") != Complete) return Failure(BadRequest, "Only a completed ride can be rated.");
                    if (IsRated(store, trip)) return Failure(BadRequest, "This ride has already been rated.");
                    var answers = new JsonArray();
                    foreach (var answer in (body["Answers"] as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                    {
                        int question = answer.Int("QuestionId"), rate = answer.Int("Rate", -1);
                        if (question < 1 || question > 3 || rate < 0 || rate > 5) return Failure(BadRequest, "Each answer rates question 1 to 3 with 0 to 5 stars.");
                        answers.Add(new JsonObject { ["QuestionId"] = question, ["Rate"] = rate });
                    }
                    store.List("memberTripRatings").Add(new JsonObject
                    {
                        ["TripLegId"] = trip.Int("TripLegId"),
                        ["MemberId"] = member.Int("Id"),
                        ["Note"] = body.Str("Note") ?? "",
                        ["IsSupervisorCall"] = body.Bool("IsSupervisorCall"),
                        ["Answers"] = answers,
                        ["Time"] = DateTime.UtcNow.ToString("o"),
                    });
                    return Success("Thank you for rating your ride.");
                }
            });

            // Whether the trip leg is rated. Headers Authorization, TripLegId. Reply result (bool).
            api.MapGet("CheckIsRatingOrNot", (HttpContext context) =>
            {
                lock (store.Gate)
                {
                    var trip = CallersTrip(context, store, out var refusal);
                    if (trip == null) return refusal;
                    return Success("Rating state.", new JsonObject { ["result"] = IsRated(store, trip) });
                }
            });
        }

        static string CallCenterNumber(Store store) => store.Data["memberCallCenterNumber"]?.ToString();

        /// <summary>The signed-in member of the request, or null with the refusal to send.</summary>
        static JsonObject SignedInMember(HttpContext context, Store store, out IResult refusal)
        {
            var user = Caller(context, store);
            refusal = user == null ? Denied() : user.Str("role") != "Member" ? Failure(Forbidden, "The signed-in user is not a member.") : null;
            return refusal == null ? user : null;
        }

        static IEnumerable<JsonObject> TripsOf(Store store, JsonObject member) =>
            store.Where("memberTrips", t => t.Int("MemberId") == member.Int("Id"));

        /// <summary>The trip leg named by the TripLegId header: a member's own, or any member's for the other roles.</summary>
        static JsonObject CallersTrip(HttpContext context, Store store, out IResult refusal)
        {
            refusal = null;
            var user = Caller(context, store);
            if (user == null)
            {
                refusal = Denied();
                return null;
            }
            var legId = context.Request.Headers["TripLegId"].ToString().Trim();
            var trip = store.Where("memberTrips", t => t.Str("TripLegId") == legId
                && (user.Str("role") != "Member" || t.Int("MemberId") == user.Int("Id"))).FirstOrDefault();
            if (trip == null) refusal = Failure(NotFound, "No trip " + legId + ".");
            return trip;
        }

        static bool Cancellable(JsonObject trip) => !NotCancellable.Contains(trip.Str("Status")) && DayOf(trip) >= DateTime.UtcNow.Date;

        static bool IsRated(Store store, JsonObject trip) =>
            store.Where("memberTripRatings", r => r.Int("TripLegId") == trip.Int("TripLegId")).Any();

        static DateTime DayOf(JsonObject dated) => DateTime.UtcNow.Date.AddDays(dated.Int("DaysFromToday"));

        static string DateOfService(JsonObject dated) => DayOf(dated).ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);

        /// <summary>A stored trip leg as the app reads it (ProviderMemberTripsEntity).</summary>
        static JsonObject TripReply(Store store, JsonObject member, JsonObject trip)
        {
            var reply = (JsonObject)trip.DeepClone();
            reply.Remove("MemberId");
            reply.Remove("DaysFromToday");
            reply["DateOfService"] = DateOfService(trip);
            reply["Rider"] = member.Str("FirstName") + " " + member.Str("LastName");
            reply["CallCenterNumber"] = trip.Str("CallCenterNumber") ?? CallCenterNumber(store);
            return reply;
        }

        /// <summary>
        /// MemberDriverDetail of a member's own trip leg (the trip view and rating screen opened from a notification read
        /// its MemberDetail), under MemberDetail's own spellings (vendor, PickUpTime, DropOffTme, PickUPLongitude); the
        /// driver's part is the leg's DriverName, NumberPlate and VehicleName.
        /// </summary>
        static JsonObject MemberLegDetail(Store store, JsonObject member, JsonObject leg) =>
            MemberDriverDetail(store, member.Int("Id"), leg.Str("DriverName"), leg.Str("NumberPlate"), leg.Str("VehicleName"), null, DayOf(leg),
                new JsonObject
                {
                    ["TripLegId"] = leg.Int("TripLegId"),
                    ["ReservationId"] = leg.Str("ReservationId"),
                    ["LOS"] = leg.Str("LOS"),
                    ["Status"] = leg.Str("Status"),
                    ["vendor"] = leg.Str("Vendor"),
                    ["CallCenterNumber"] = leg.Str("CallCenterNumber") ?? CallCenterNumber(store),
                    ["Willcall"] = leg.Bool("Willcall"),
                    ["PickUpTime"] = leg.Str("PickupTime"),
                    ["DropOffTme"] = leg.Str("DropOffTime"),
                    ["PickupAddress"] = leg.Str("PickupAddress"),
                    ["PickUpCity"] = leg.Str("PickUpCity"),
                    ["PickupSate"] = leg.Str("PickupSate"),
                    ["PickUpZipcode"] = leg.Str("PickUpZipcode"),
                    ["PickUpLatitude"] = leg.Str("PickUpLatitude"),
                    ["PickUPLongitude"] = leg.Str("PickUpLongitude"),
                    ["DropoffAddress"] = leg.Str("DropoffAddress"),
                    ["DropOffCity"] = leg.Str("DropOffCity"),
                    ["DropOffState"] = leg.Str("DropOffState"),
                    ["DroppOffZipcode"] = leg.Str("DroppOffZipcode"),
                    ["DropOffLatitude"] = leg.Str("DropOffLatitude"),
                    ["DropOffLongitude"] = leg.Str("DropOffLongitude"),
                });

        static IEnumerable<JsonObject> Legs(JsonObject request) => (request["legs"] as JsonArray ?? new JsonArray()).OfType<JsonObject>();

        /// <summary>A leg of a requested trip as the app reads it (PendingTrip2, ReservationOrderDetail).</summary>
        static JsonObject LegReply(Store store, JsonObject member, JsonObject request, JsonObject leg)
        {
            var reply = (JsonObject)leg.DeepClone();
            reply["TripId"] = request.Int("TripId");
            reply["DateOfService"] = DateOfService(request);
            reply["Rider"] = member.Str("FirstName") + " " + member.Str("LastName");
            reply["LOS"] = request.Str("LOS");
            reply["Tag"] = request.Str("Tag");
            reply["Status"] = request.Str("Status");
            reply["Vendor"] = request.Str("Vendor");
            reply["CallCenterNumber"] = CallCenterNumber(store);
            return reply;
        }
    }
}

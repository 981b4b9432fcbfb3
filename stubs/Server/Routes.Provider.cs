// Replacement backend: the provider's side (trip lists, following members' trips, profile, states, provider sign-up).
using System.Globalization;
using System.Text.Json.Nodes;

namespace MeltaVo.Server
{
    public static partial class Routes
    {
        /// <summary>
        /// Seed lists (seed.json): "usStates" {StateId, Name}; "providerProfiles" {ProviderId, Phone, Company, AddressLine1,
        /// AddressLine2, City, StateId, Zipcode} (the names are the user's); "providerAuthorizationCodes" {Email,
        /// AuthorizationCode, Used}; "providerMembers" {UserId, InsuranceId, DateOfBirth, ZipCode}; "providerTripLegs" (the
        /// members' trip legs under the app's ProviderMemberTripsEntity names, with MemberUserId and DayOffset, the date of
        /// service in days from today); "providerFollowedTrips" {ProviderId, TripLegId}.
        /// </summary>
        static void MapProvider(WebApplication app, Store store)
        {
            var api = app.MapGroup("/api");

            // The followed trips: CurrentTrips from today on, PastTrips before today. Header Authorization.
            api.MapGet("GetProviderTrips", (HttpContext context) =>
            {
                lock (store.Gate)
                {
                    var provider = ProviderCaller(context, store, out var refusal);
                    if (provider == null) return refusal;
                    var followed = FollowedTripLegIds(store, provider.Int("Id"));
                    var legs = store.Where("providerTripLegs", leg => followed.Contains(leg.Int("TripLegId"))).ToList();
                    var current = new JsonArray();
                    var past = new JsonArray();
                    foreach (var leg in legs.Where(l => ServiceDate(l) >= DateTime.Today).OrderBy(ServiceDate).ThenBy(PickupTimeOfDay))
                        current.Add(ProviderTrip(store, leg));
                    foreach (var leg in legs.Where(l => ServiceDate(l) < DateTime.Today).OrderByDescending(ServiceDate).ThenBy(PickupTimeOfDay))
                        past.Add(ProviderTrip(store, leg));
                    return Success("The provider's trips.", new JsonObject
                    {
                        ["ProviderTrips"] = new JsonObject { ["CurrentTrips"] = current, ["PastTrips"] = past },
                    });
                }
            });

            // A member's trips on a date of service that the provider does not follow yet. Headers Authorization,
            // MemberId (the insurance id), DateOfBirth, ZipCode, DateOfService (dates yyyy-MM-dd).
            api.MapGet("SearchTripsToFollow", (HttpContext context) =>
            {
                var headers = context.Request.Headers;
                lock (store.Gate)
                {
                    var provider = ProviderCaller(context, store, out var refusal);
                    if (provider == null) return refusal;
                    var insuranceId = headers["MemberId"].ToString().Trim();
                    var zipCode = headers["ZipCode"].ToString().Trim();
                    if (insuranceId.Length == 0 || zipCode.Length == 0
                        || !TryDate(headers["DateOfBirth"], out var dateOfBirth) || !TryDate(headers["DateOfService"], out var dateOfService))
                    {
                        return Failure(BadRequest, "The member id, date of birth, zip code and date of service are required.", new JsonObject { ["result"] = new JsonArray() });
                    }
                    var member = store.Where("providerMembers", m =>
                        string.Equals(m.Str("InsuranceId"), insuranceId, StringComparison.OrdinalIgnoreCase)
                        && TryDate(m.Str("DateOfBirth"), out var born) && born == dateOfBirth
                        && m.Str("ZipCode") == zipCode).FirstOrDefault();
                    if (member == null)
                    {
                        return Failure(NotFound, "No member matches these details.", new JsonObject { ["result"] = new JsonArray() });
                    }
                    var followed = FollowedTripLegIds(store, provider.Int("Id"));
                    var result = new JsonArray();
                    foreach (var leg in store.Where("providerTripLegs", l => l.Int("MemberUserId") == member.Int("UserId")
                                 && ServiceDate(l) == dateOfService && !followed.Contains(l.Int("TripLegId"))).OrderBy(PickupTimeOfDay))
                    {
                        result.Add(ProviderTrip(store, leg));
                    }
                    return Success(result.Count == 0 ? "The member has no other trips on that date." : "The member's trips.", new JsonObject { ["result"] = result });
                }
            });

            // The provider follows the given trip legs from now on. Header Authorization; body {"TripLegIds":"7005,7006"}.
            api.MapPost("AddProviderTrips", async (HttpContext context) =>
            {
                var body = await ReadBody(context.Request);
                lock (store.Gate)
                {
                    var provider = ProviderCaller(context, store, out var refusal);
                    if (provider == null) return refusal;
                    var ids = new List<int>();
                    foreach (var part in (body.Str("TripLegIds") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                    {
                        if (!int.TryParse(part, out var id) || !store.Where("providerTripLegs", l => l.Int("TripLegId") == id).Any())
                            return Failure(NotFound, "Trip " + part + " does not exist.");
                        ids.Add(id);
                    }
                    if (ids.Count == 0) return Failure(BadRequest, "Please add at least one trip.");
                    var followed = FollowedTripLegIds(store, provider.Int("Id"));
                    foreach (var id in ids.Distinct().Where(id => !followed.Contains(id)))
                    {
                        store.List("providerFollowedTrips").Add(new JsonObject { ["ProviderId"] = provider.Int("Id"), ["TripLegId"] = id });
                    }
                    return Success("The trips have been added.");
                }
            });

            // The states, ordered by id (Value = StateId). Authorization (profile) or ProviderId (sign-up) is not needed.
            api.MapGet("GetStates", () =>
            {
                lock (store.Gate)
                {
                    var states = new JsonArray();
                    foreach (var state in store.Where("usStates", _ => true).OrderBy(s => s.Int("StateId")))
                    {
                        states.Add(new JsonObject { ["Text"] = state.Str("Name"), ["Value"] = state.Int("StateId").ToString(CultureInfo.InvariantCulture) });
                    }
                    return Success("The states.", new JsonObject { ["states"] = states });
                }
            });

            // The signed-in provider's details. Header Authorization.
            api.MapGet("GetProviderProfile", (HttpContext context) =>
            {
                lock (store.Gate)
                {
                    var provider = ProviderCaller(context, store, out var refusal);
                    if (provider == null) return refusal;
                    var profile = ProfileOf(store, provider.Int("Id"));
                    return Success("The provider's details.", new JsonObject
                    {
                        ["ProviderDetail"] = new JsonObject
                        {
                            ["FirstName"] = provider.Str("FirstName"),
                            ["LastName"] = provider.Str("LastName"),
                            ["Phone"] = profile.Str("Phone"),
                            ["Company"] = profile.Str("Company"),
                            ["AddressLine1"] = profile.Str("AddressLine1"),
                            ["AddressLine2"] = profile.Str("AddressLine2"),
                            ["City"] = profile.Str("City"),
                            ["StateId"] = profile.Int("StateId"),
                            ["Zipcode"] = profile.Str("Zipcode"),
                        },
                    });
                }
            });

            // Changes the signed-in provider's details. Header Authorization; body ProviderAccountEntity (no e-mail or password).
            api.MapPost("UpdateProviderProfile", async (HttpContext context) =>
            {
                var body = await ReadBody(context.Request);
                lock (store.Gate)
                {
                    var provider = ProviderCaller(context, store, out var refusal);
                    if (provider == null) return refusal;
                    var problem = ProfileProblem(store, body);
                    if (problem != null) return Failure(BadRequest, problem);
                    provider["FirstName"] = body.Str("FirstName").Trim();
                    provider["LastName"] = body.Str("LastName").Trim();
                    SetProfile(ProfileOf(store, provider.Int("Id")), body);
                    return Success("The profile has been updated.");
                }
            });

            // Step 1 of the provider sign-up: is this the authorization code given to this e-mail address?
            // Headers Email, AuthorizationCode. IsValid 1 or 0.
            api.MapGet("CheckProviderAuthorizationCode", (HttpContext context) =>
            {
                lock (store.Gate)
                {
                    var code = OpenCode(store, context.Request.Headers["Email"], context.Request.Headers["AuthorizationCode"]);
                    return Success(code != null ? "The authorization code is valid." : "The authorization code is not valid.",
                        new JsonObject { ["IsValid"] = code != null ? 1 : 0 });
                }
            });

            // Step 2: creates the provider's account (it can sign in at once). Body ProviderAccountEntity with Email and
            // Password; the e-mail address must hold an unused authorization code. Reply {StatusCode, user{Succeeded, Errors}}.
            api.MapPost("CreateProviderAccount", async (HttpContext context) =>
            {
                var body = await ReadBody(context.Request);
                lock (store.Gate)
                {
                    var email = (body.Str("Email") ?? "").Trim();
                    var password = body.Str("Password") ?? "";
                    var problem = ProfileProblem(store, body)
                        ?? (password.Length == 0 ? "The password is required." : null)
                        ?? (store.FindUser(email) != null ? "An account with this e-mail address already exists." : null)
                        ?? (!store.Where("providerAuthorizationCodes", c => string.Equals(c.Str("Email"), email, StringComparison.OrdinalIgnoreCase) && !c.Bool("Used")).Any()
                            ? "This e-mail address has no authorization code." : null);
                    if (problem != null)
                    {
                        return Failure(BadRequest, problem, new JsonObject { ["user"] = new JsonObject { ["Succeeded"] = false, ["Errors"] = new JsonArray(problem) } });
                    }
                    foreach (var code in store.Where("providerAuthorizationCodes", c => string.Equals(c.Str("Email"), email, StringComparison.OrdinalIgnoreCase)))
                    {
                        code["Used"] = true;
                    }
                    var id = store.Users.OfType<JsonObject>().Select(u => u.Int("Id")).Where(i => i >= 300 && i < 400).DefaultIfEmpty(300).Max() + 1;
                    store.Users.Add(new JsonObject
                    {
                        ["Id"] = id, ["UserName"] = email, ["Password"] = password,
                        ["PasswordHistory"] = new JsonArray(password),
                        ["FirstName"] = body.Str("FirstName").Trim(), ["LastName"] = body.Str("LastName").Trim(),
                        ["role"] = "Provider", ["isActive"] = true,
                        ["IsFirstTimeLogin"] = 0, ["IsTermAndCondition"] = true, ["ispasswordchanged"] = true,
                        ["IsLocationServiceOn"] = false, ["IsPushNotificationOn"] = true,
                        ["TaskBarpicker"] = "60,20,90", ["Headerbuttonpicker"] = "80,40,120", ["AppLogo"] = "DefaultLogo",
                    });
                    var profile = new JsonObject { ["ProviderId"] = id };
                    SetProfile(profile, body);
                    store.List("providerProfiles").Add(profile);
                    return Success("The account has been created.", new JsonObject { ["user"] = new JsonObject { ["Succeeded"] = true, ["Errors"] = new JsonArray() } });
                }
            });
        }

        /// <summary>The caller when it is a signed-in provider; otherwise null with the refusal (401 no valid token, 403 another role).</summary>
        static JsonObject ProviderCaller(HttpContext context, Store store, out IResult refusal)
        {
            refusal = null;
            var user = Caller(context, store);
            if (user == null)
            {
                refusal = Denied();
                return null;
            }
            if (user.Str("role") != "Provider")
            {
                refusal = Failure(Forbidden, "Only a provider can do this.");
                return null;
            }
            return user;
        }

        static HashSet<int> FollowedTripLegIds(Store store, int providerId) =>
            store.Where("providerFollowedTrips", f => f.Int("ProviderId") == providerId).Select(f => f.Int("TripLegId")).ToHashSet();

        static DateTime ServiceDate(JsonObject leg) => DateTime.Today.AddDays(leg.Int("DayOffset"));

        static TimeSpan PickupTimeOfDay(JsonObject leg) =>
            DateTime.TryParse(leg.Str("PickupTime"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var at) ? at.TimeOfDay : TimeSpan.Zero;

        static bool TryDate(string text, out DateTime date) =>
            DateTime.TryParseExact((text ?? "").Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date);

        /// <summary>A trip leg under the names of the app's ProviderMemberTripsEntity, with its date and the member's name.</summary>
        static JsonObject ProviderTrip(Store store, JsonObject leg)
        {
            var trip = new JsonObject();
            foreach (var (key, value) in leg)
            {
                if (key != "MemberUserId" && key != "DayOffset") trip[key] = value?.DeepClone();
            }
            var member = store.FindUserById(leg.Int("MemberUserId"));
            trip["Rider"] = (member?.Str("FirstName") + " " + member?.Str("LastName")).Trim();
            trip["DateOfService"] = ServiceDate(leg).ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
            return trip;
        }

        /// <summary>The provider's profile record (created empty when the seed has none).</summary>
        static JsonObject ProfileOf(Store store, int providerId)
        {
            var profile = store.Where("providerProfiles", p => p.Int("ProviderId") == providerId).FirstOrDefault();
            if (profile == null)
            {
                profile = new JsonObject { ["ProviderId"] = providerId };
                store.List("providerProfiles").Add(profile);
            }
            return profile;
        }

        /// <summary>What is wrong with a profile body (ProviderAccountEntity), or null: the fields the app requires, a state that exists.</summary>
        static string ProfileProblem(Store store, JsonObject body)
        {
            foreach (var field in new[] { "FirstName", "LastName", "Phone", "Company", "AddressLine1", "City", "Zipcode" })
            {
                if (string.IsNullOrWhiteSpace(body.Str(field))) return "The field " + field + " is required.";
            }
            if (body.Str("Phone").Count(char.IsDigit) < 10) return "The phone number needs 10 digits.";
            var stateId = body.Int("StateId");
            if (!store.Where("usStates", s => s.Int("StateId") == stateId).Any()) return "The state is not valid.";
            return null;
        }

        /// <summary>Copies a profile body into a profile record; the phone number is kept as its digits.</summary>
        static void SetProfile(JsonObject profile, JsonObject body)
        {
            profile["Phone"] = new string(body.Str("Phone").Where(char.IsDigit).ToArray());
            foreach (var field in new[] { "Company", "AddressLine1", "AddressLine2", "City", "Zipcode" })
            {
                profile[field] = body.Str(field)?.Trim();
            }
            profile["StateId"] = body.Int("StateId");
        }

        /// <summary>The unused authorization code record for this e-mail address and code, or null.</summary>
        static JsonObject OpenCode(Store store, string email, string code) =>
            string.IsNullOrWhiteSpace(email) || string.IsNullOrWhiteSpace(code) ? null
            : store.Where("providerAuthorizationCodes", c => string.Equals(c.Str("Email"), email.Trim(), StringComparison.OrdinalIgnoreCase)
                && string.Equals(c.Str("AuthorizationCode"), code.Trim(), StringComparison.OrdinalIgnoreCase) && !c.Bool("Used")).FirstOrDefault();
    }
}

// Replacement backend: Google's web APIs as the app calls them (place autocomplete, geocoding, place details, distance
// matrix, directions) and the server's GetPolyLineData, computed from the address book of seed.json ("addressBook"):
// great-circle distance, a duration at a fixed speed, an encoded polyline through the end points.
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace MeltaVo.Server
{
    public static partial class Routes
    {
        /// <summary>The speed every duration is computed at: 30 mph, in metres a second.</summary>
        public const double TravelSpeed = 30 * 1609.344 / 3600;

        /// <summary>How far from the nearest known place a reverse geocode still answers.</summary>
        const double ReverseGeocodeRadius = 50000;

        /// <summary>Google's hosts become the server's root: the device points the app's Google URL settings here.</summary>
        static void MapMaps(WebApplication app, Store store)
        {
            // No key parameter is read on any of these routes. Google's web services answer
            // REQUEST_DENIED when the key is missing or not valid.
            app.MapGet("/maps/api/place/autocomplete/json", (HttpContext context) =>
            {
                var input = context.Request.Query["input"].ToString();
                if (input.Trim().Length == 0) return Google(new JsonObject { ["predictions"] = new JsonArray(), ["status"] = "INVALID_REQUEST" });
                lock (store.Gate)
                {
                    var predictions = new JsonArray();
                    foreach (var place in Places(store).Where(p => IsPrefixMatch(p, input)).Take(5))
                    {
                        var establishment = IsEstablishment(place);
                        var main = establishment ? place.Str("Name") : StreetLine(place, true);
                        var secondary = establishment ? FormattedAddress(place) : place.Str("City") + ", " + place.Str("State") + ", USA";
                        predictions.Add(new JsonObject
                        {
                            ["description"] = Description(place),
                            ["place_id"] = place.Str("PlaceId"),
                            ["structured_formatting"] = new JsonObject { ["main_text"] = main, ["secondary_text"] = secondary },
                            ["types"] = place.Copy("Types"),
                        });
                    }
                    return Google(new JsonObject { ["predictions"] = predictions, ["status"] = predictions.Count > 0 ? "OK" : "ZERO_RESULTS" });
                }
            });

            app.MapGet("/maps/api/geocode/json", (HttpContext context) =>
            {
                var address = context.Request.Query["address"].ToString();
                var latlng = context.Request.Query["latlng"].ToString();
                lock (store.Gate)
                {
                    List<JsonObject> found;
                    if (latlng.Length > 0)
                    {
                        if (!TryParseLatLng(latlng, out var lat, out var lng))
                            return Google(new JsonObject { ["results"] = new JsonArray(), ["status"] = "INVALID_REQUEST" });
                        // A reverse geocode here returns only address-book places within 50 km of
                        // the point, at most three and nearest first. Google's reverse geocoder
                        // isn't limited to a fixed list of places.
                        found = Places(store).Select(p => (place: p, metres: Metres(lat, lng, Lat(p), Lng(p))))
                            .Where(x => x.metres <= ReverseGeocodeRadius).OrderBy(x => x.metres).Select(x => x.place).Take(3).ToList();
                    }
                    else if (address.Trim().Length > 0)
                    {
                        found = Geocode(store, address);
                    }
                    else
                    {
                        return Google(new JsonObject { ["results"] = new JsonArray(), ["status"] = "INVALID_REQUEST" });
                    }
                    var results = new JsonArray();
                    foreach (var place in found) results.Add(GeocodeResult(place));
                    return Google(new JsonObject { ["results"] = results, ["status"] = results.Count > 0 ? "OK" : "ZERO_RESULTS" });
                }
            });

            app.MapGet("/maps/api/place/details/json", (HttpContext context) =>
            {
                var placeId = context.Request.Query["place_id"].ToString();
                lock (store.Gate)
                {
                    var place = Places(store).FirstOrDefault(p => p.Str("PlaceId") == placeId);
                    if (place == null) return Google(new JsonObject { ["html_attributions"] = new JsonArray(), ["status"] = placeId.Length == 0 ? "INVALID_REQUEST" : "NOT_FOUND" });
                    // The fields parameter is ignored, so the same set of fields always comes
                    // back. Google's Place Details returns only the fields that are asked for.
                    var result = new JsonObject
                    {
                        ["name"] = place.Str("Name"),
                        ["place_id"] = placeId,
                        ["formatted_address"] = FormattedAddress(place),
                        ["geometry"] = new JsonObject { ["location"] = Location(Lat(place), Lng(place)) },
                        ["types"] = place.Copy("Types"),
                    };
                    if (place.Str("Phone") != null) result["formatted_phone_number"] = place.Str("Phone");
                    if (place.Str("BusinessStatus") != null) result["business_status"] = place.Str("BusinessStatus");
                    return Google(new JsonObject { ["html_attributions"] = new JsonArray(), ["result"] = result, ["status"] = "OK" });
                }
            });

            app.MapGet("/maps/api/distancematrix/json", (HttpContext context) =>
            {
                var imperial = context.Request.Query["units"].ToString() == "imperial";
                lock (store.Gate)
                {
                    var origins = context.Request.Query["origins"].ToString().Split('|').Select(o => Resolve(store, o)).ToList();
                    var destinations = context.Request.Query["destinations"].ToString().Split('|').Select(d => Resolve(store, d)).ToList();
                    if (origins.Count == 0 || destinations.Count == 0 || context.Request.Query["origins"].ToString().Trim().Length == 0
                        || context.Request.Query["destinations"].ToString().Trim().Length == 0)
                        return Google(new JsonObject { ["rows"] = new JsonArray(), ["status"] = "INVALID_REQUEST" });
                    var rows = new JsonArray();
                    foreach (var origin in origins)
                    {
                        var elements = new JsonArray();
                        foreach (var destination in destinations)
                        {
                            if (origin == null || destination == null)
                            {
                                elements.Add(new JsonObject { ["status"] = "NOT_FOUND" });
                                continue;
                            }
                            // Distance is the straight great-circle line between the points, and
                            // duration is that distance at a fixed 30 mph. Google measures both
                            // along roads, including traffic where it is asked for.
                            var metres = Metres(origin.Value.lat, origin.Value.lng, destination.Value.lat, destination.Value.lng);
                            elements.Add(new JsonObject
                            {
                                ["distance"] = DistanceValue(metres, imperial),
                                ["duration"] = DurationValue(metres),
                                ["status"] = "OK",
                            });
                        }
                        rows.Add(new JsonObject { ["elements"] = elements });
                    }
                    return Google(new JsonObject
                    {
                        ["destination_addresses"] = new JsonArray(destinations.Select(d => (JsonNode)(d?.address ?? "")).ToArray()),
                        ["origin_addresses"] = new JsonArray(origins.Select(o => (JsonNode)(o?.address ?? "")).ToArray()),
                        ["rows"] = rows,
                        ["status"] = "OK",
                    });
                }
            });

            app.MapGet("/maps/api/directions/json", (HttpContext context) =>
            {
                lock (store.Gate)
                {
                    var origin = Resolve(store, context.Request.Query["origin"].ToString());
                    var destination = Resolve(store, context.Request.Query["destination"].ToString());
                    if (origin == null || destination == null)
                        return Google(new JsonObject { ["geocoded_waypoints"] = new JsonArray(), ["routes"] = new JsonArray(), ["status"] = "NOT_FOUND" });
                    var stops = new List<(double lat, double lng, string address)> { origin.Value };
                    foreach (var waypoint in context.Request.Query["waypoints"].ToString().Split('|', StringSplitOptions.RemoveEmptyEntries))
                    {
                        var stop = Resolve(store, waypoint.StartsWith("via:") ? waypoint.Substring(4) : waypoint);
                        if (stop == null) return Google(new JsonObject { ["geocoded_waypoints"] = new JsonArray(), ["routes"] = new JsonArray(), ["status"] = "NOT_FOUND" });
                        stops.Add(stop.Value);
                    }
                    stops.Add(destination.Value);
                    var legs = new JsonArray();
                    for (var i = 0; i + 1 < stops.Count; i++)
                    {
                        var metres = Metres(stops[i].lat, stops[i].lng, stops[i + 1].lat, stops[i + 1].lng);
                        // Each leg comes back with an empty steps array. Google fills steps with
                        // turn-by-turn instructions.
                        legs.Add(new JsonObject
                        {
                            ["distance"] = DistanceValue(metres, context.Request.Query["units"].ToString() == "imperial"),
                            ["duration"] = DurationValue(metres),
                            ["start_address"] = stops[i].address,
                            ["end_address"] = stops[i + 1].address,
                            ["start_location"] = Location(stops[i].lat, stops[i].lng),
                            ["end_location"] = Location(stops[i + 1].lat, stops[i + 1].lng),
                            ["steps"] = new JsonArray(),
                        });
                    }
                    var route = RouteObject(stops.Select(s => (s.lat, s.lng)).ToList());
                    route["legs"] = legs;
                    return Google(new JsonObject { ["routes"] = new JsonArray(route), ["status"] = "OK" });
                }
            });

            // The route between two points as the app's maps draw it (Utility.GetPolyLineAPI): body PolyLineRequest
            // {SourceLat, SourceLong, DestinationLat, DestinationLong} as text; reply polyLineResponse.Result in the
            // shape of a Directions reply (routes[0].overview_polyline.points).
            app.MapPost("/api/GetPolyLineData", async (HttpContext context) =>
            {
                var body = await ReadBody(context.Request);
                lock (store.Gate)
                {
                    if (Caller(context, store) == null) return Denied();
                }
                if (!TryParseNumber(body.Str("SourceLat"), out var fromLat) || !TryParseNumber(body.Str("SourceLong"), out var fromLng)
                    || !TryParseNumber(body.Str("DestinationLat"), out var toLat) || !TryParseNumber(body.Str("DestinationLong"), out var toLng)
                    || Math.Abs(fromLat) > 90 || Math.Abs(toLat) > 90 || Math.Abs(fromLng) > 180 || Math.Abs(toLng) > 180)
                {
                    return Failure(BadRequest, "SourceLat, SourceLong, DestinationLat and DestinationLong must be coordinates.");
                }
                var route = RouteObject(new List<(double, double)> { (fromLat, fromLng), (toLat, toLng) });
                var metres = Metres(fromLat, fromLng, toLat, toLng);
                route["legs"] = new JsonArray(new JsonObject { ["distance"] = DistanceValue(metres, true), ["duration"] = DurationValue(metres) });
                return Success("Route found.", new JsonObject
                {
                    ["polyLineResponse"] = new JsonObject
                    {
                        ["Result"] = new JsonObject { ["routes"] = new JsonArray(route), ["status"] = "OK" },
                    },
                });
            });
        }

        static IResult Google(JsonObject body) => Results.Text(body.ToJsonString(), "application/json", Encoding.UTF8, 200);

        // ---- the address book ----

        static IEnumerable<JsonObject> Places(Store store) => store.List("addressBook").OfType<JsonObject>();

        static double Lat(JsonObject place) => place["Latitude"]?.GetValue<double>() ?? 0;

        static double Lng(JsonObject place) => place["Longitude"]?.GetValue<double>() ?? 0;

        static bool IsEstablishment(JsonObject place) =>
            place["Types"] is JsonArray types && types.Any(t => (string)t == "establishment");

        /// <summary>"1200 Oak St" (short) or "1200 Oak Street" (long, as the geocoder's components give it).</summary>
        static string StreetLine(JsonObject place, bool shortRoute) =>
            place.Str("StreetNumber") + " " + (shortRoute ? place.Str("RouteShort") ?? place.Str("Route") : place.Str("Route"));

        /// <summary>As Google formats an address: "1200 Oak St, Springfield, IL 62704, USA".</summary>
        public static string FormattedAddress(JsonObject place) =>
            $"{StreetLine(place, true)}, {place.Str("City")}, {place.Str("State")} {place.Str("ZipCode")}, USA";

        /// <summary>What autocomplete offers: the business name before its address, or the address alone.</summary>
        static string Description(JsonObject place) =>
            IsEstablishment(place) ? place.Str("Name") + ", " + FormattedAddress(place) : FormattedAddress(place);

        static JsonObject Location(double lat, double lng) => new JsonObject { ["lat"] = Math.Round(lat, 7), ["lng"] = Math.Round(lng, 7) };

        static JsonObject GeocodeResult(JsonObject place)
        {
            double lat = Lat(place), lng = Lng(place);
            JsonObject Component(string longName, string shortName, params string[] types) => new JsonObject
            {
                ["long_name"] = longName,
                ["short_name"] = shortName,
                ["types"] = new JsonArray(types.Select(t => (JsonNode)t).ToArray()),
            };
            // Every result gets location_type ROOFTOP, a viewport of a fixed ±0.00135 degrees and
            // the country United States. Google sets all three per result.
            return new JsonObject
            {
                ["address_components"] = new JsonArray(
                    Component(place.Str("StreetNumber"), place.Str("StreetNumber"), "street_number"),
                    Component(place.Str("Route"), place.Str("RouteShort") ?? place.Str("Route"), "route"),
                    Component(place.Str("City"), place.Str("City"), "locality", "political"),
                    Component(place.Str("County"), place.Str("County"), "administrative_area_level_2", "political"),
                    Component(place.Str("StateName"), place.Str("State"), "administrative_area_level_1", "political"),
                    Component("United States", "US", "country", "political"),
                    Component(place.Str("ZipCode"), place.Str("ZipCode"), "postal_code")),
                ["formatted_address"] = FormattedAddress(place),
                ["geometry"] = new JsonObject
                {
                    ["location"] = Location(lat, lng),
                    ["location_type"] = "ROOFTOP",
                    ["viewport"] = new JsonObject
                    {
                        ["northeast"] = Location(lat + 0.00135, lng + 0.00135),
                        ["southwest"] = Location(lat - 0.00135, lng - 0.00135),
                    },
                },
                ["place_id"] = place.Str("PlaceId"),
                ["types"] = place.Copy("Types"),
            };
        }

        static readonly Regex Separators = new Regex(@"[^a-z0-9]+", RegexOptions.Compiled);

        static List<string> Tokens(string text) =>
            Separators.Split((text ?? "").ToLowerInvariant()).Where(t => t.Length > 0 && t != "usa" && t != "us").ToList();

        /// <summary>Every word a place is known by: its name, both forms of its street, city, county, state, zip code.</summary>
        static HashSet<string> PlaceWords(JsonObject place) => new HashSet<string>(Tokens(string.Join(" ",
            place.Str("Name"), StreetLine(place, true), StreetLine(place, false), place.Str("City"), place.Str("County"),
            place.Str("State"), place.Str("StateName"), place.Str("ZipCode"))));

        /// <summary>Autocomplete: each typed word begins a word of the place.</summary>
        static bool IsPrefixMatch(JsonObject place, string input)
        {
            var words = PlaceWords(place);
            var typed = Tokens(input);
            return typed.Count > 0 && typed.All(t => words.Any(w => w.StartsWith(t, StringComparison.Ordinal)));
        }

        /// <summary>
        /// Forward geocoding: the places every word of the address belongs to, the ones whose own address or
        /// autocomplete description is the text itself first.
        /// </summary>
        static List<JsonObject> Geocode(Store store, string address)
        {
            var typed = Tokens(address);
            if (typed.Count == 0) return new List<JsonObject>();
            var key = string.Join(" ", typed);
            return Places(store)
                .Where(p => { var words = PlaceWords(p); return typed.All(words.Contains); })
                .OrderBy(p => string.Join(" ", Tokens(FormattedAddress(p))) == key || string.Join(" ", Tokens(Description(p))) == key ? 0 : 1)
                .ThenBy(p => PlaceWords(p).Count - typed.Distinct().Count())
                .ToList();
        }

        /// <summary>An origin or destination: "lat,lng", or an address the geocoder knows; null if neither.</summary>
        static (double lat, double lng, string address)? Resolve(Store store, string text)
        {
            text = (text ?? "").Trim();
            if (TryParseLatLng(text, out var lat, out var lng))
            {
                var nearest = Places(store).OrderBy(p => Metres(lat, lng, Lat(p), Lng(p))).FirstOrDefault();
                return (lat, lng, nearest != null ? FormattedAddress(nearest) : text);
            }
            var place = text.Length == 0 ? null : Geocode(store, text).FirstOrDefault();
            if (place == null) return null;
            return (Lat(place), Lng(place), FormattedAddress(place));
        }

        static bool TryParseLatLng(string text, out double lat, out double lng)
        {
            lat = lng = 0;
            var parts = (text ?? "").Split(',');
            return parts.Length == 2 && TryParseNumber(parts[0], out lat) && TryParseNumber(parts[1], out lng)
                && Math.Abs(lat) <= 90 && Math.Abs(lng) <= 180;
        }

        static bool TryParseNumber(string text, out double value) =>
            double.TryParse((text ?? "").Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out value) && !double.IsNaN(value);

        // ---- distance, duration, polyline ----

        /// <summary>Great-circle distance in metres (haversine, mean earth radius).</summary>
        public static double Metres(double lat1, double lng1, double lat2, double lng2)
        {
            const double R = 6371008.8;
            double ToRad(double d) => d * Math.PI / 180;
            var dLat = ToRad(lat2 - lat1);
            var dLng = ToRad(lng2 - lng1);
            var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(ToRad(lat1)) * Math.Cos(ToRad(lat2)) * Math.Sin(dLng / 2) * Math.Sin(dLng / 2);
            return 2 * R * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }

        /// <summary>Google's distance: value in metres; text "850 m" / "12.3 km", or "0.5 mi" / "12.3 mi" / "500 ft" in imperial units.</summary>
        static JsonObject DistanceValue(double metres, bool imperial)
        {
            var value = (int)Math.Round(metres);
            string text;
            if (imperial)
            {
                var miles = metres / 1609.344;
                text = miles < 0.1 ? $"{Math.Round(metres * 3.28084):0} ft" : miles.ToString(miles < 10 ? "0.0" : "0", CultureInfo.InvariantCulture) + " mi";
            }
            else
            {
                text = metres < 1000 ? $"{value} m" : (metres / 1000).ToString(metres < 10000 ? "0.0" : "0", CultureInfo.InvariantCulture) + " km";
            }
            return new JsonObject { ["text"] = text, ["value"] = value };
        }

        /// <summary>Google's duration at <see cref="TravelSpeed"/>: value in seconds; text "1 min", "25 mins", "1 hour 5 mins", "2 days 3 hours".</summary>
        static JsonObject DurationValue(double metres)
        {
            var seconds = (int)Math.Round(metres / TravelSpeed);
            return new JsonObject { ["text"] = DurationText(seconds), ["value"] = seconds };
        }

        public static string DurationText(int seconds)
        {
            static string Unit(long n, string name) => n + " " + name + (n == 1 ? "" : "s");
            var minutes = Math.Max(1, (long)Math.Round(seconds / 60.0));
            if (minutes < 60) return Unit(minutes, "min");
            var hours = minutes / 60;
            minutes %= 60;
            if (hours < 24) return minutes == 0 ? Unit(hours, "hour") : Unit(hours, "hour") + " " + Unit(minutes, "min");
            var days = hours / 24;
            hours %= 24;
            return hours == 0 ? Unit(days, "day") : Unit(days, "day") + " " + Unit(hours, "hour");
        }

        /// <summary>A Directions route through the stops: bounds and the overview polyline (stops plus points between them).</summary>
        static JsonObject RouteObject(List<(double lat, double lng)> stops)
        {
            // The overview polyline is straight segments between the stops. Google's polyline
            // follows the roads.
            var points = new List<(double lat, double lng)> { stops[0] };
            for (var i = 0; i + 1 < stops.Count; i++)
            {
                // Seven points between each pair of stops, evenly along the straight line.
                for (var k = 1; k <= 8; k++)
                {
                    var f = k / 8.0;
                    points.Add((stops[i].lat + (stops[i + 1].lat - stops[i].lat) * f, stops[i].lng + (stops[i + 1].lng - stops[i].lng) * f));
                }
            }
            return new JsonObject
            {
                ["bounds"] = new JsonObject
                {
                    ["northeast"] = Location(points.Max(p => p.lat), points.Max(p => p.lng)),
                    ["southwest"] = Location(points.Min(p => p.lat), points.Min(p => p.lng)),
                },
                ["overview_polyline"] = new JsonObject { ["points"] = EncodePolyline(points) },
                ["summary"] = "",
            };
        }

        /// <summary>Google's encoded polyline format (5 decimals, zig-zag deltas, 5-bit chunks + 63).</summary>
        public static string EncodePolyline(IEnumerable<(double lat, double lng)> points)
        {
            var sb = new StringBuilder();
            long lastLat = 0, lastLng = 0;
            void Encode(long delta)
            {
                var v = delta < 0 ? ~(delta << 1) : delta << 1;
                while (v >= 0x20)
                {
                    sb.Append((char)((0x20 | (v & 0x1f)) + 63));
                    v >>= 5;
                }
                sb.Append((char)(v + 63));
            }
            foreach (var (lat, lng) in points)
            {
                long la = (long)Math.Round(lat * 1e5), lo = (long)Math.Round(lng * 1e5);
                Encode(la - lastLat);
                Encode(lo - lastLng);
                lastLat = la;
                lastLng = lo;
            }
            return sb.ToString();
        }
    }
}

// Replacement backend: what every route shares (reply envelope, request bodies, bearer tokens).
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace MeltaVo.Server
{
    public static partial class Routes
    {
        /// <summary>Business status codes carried in the body (the HTTP status is always 200).</summary>
        public const int Ok = 200, BadRequest = 400, Unauthorized = 401, Forbidden = 403, NotFound = 404;

        /// <summary>
        /// The reply: always HTTP 200 with a JSON body, because the app turns any other HTTP status into exception text.
        /// The envelope is sent under both spellings the app reads: StatusCode and status, HasError and hasError;
        /// <paramref name="extra"/>'s fields are added beside it.
        /// </summary>
        public static IResult Reply(int statusCode, int hasError, string message, JsonObject extra = null)
        {
            var body = new JsonObject
            {
                ["StatusCode"] = statusCode,
                ["status"] = statusCode,
                ["HasError"] = hasError,
                ["hasError"] = hasError,
                ["Message"] = message,
            };
            if (extra != null)
            {
                foreach (var (key, value) in extra.ToList())
                {
                    extra.Remove(key);
                    body[key] = value;
                }
            }
            return Results.Text(body.ToJsonString(), "application/json", Encoding.UTF8, 200);
        }

        public static IResult Success(string message = "Success", JsonObject extra = null) => Reply(Ok, 0, message, extra);

        public static IResult Failure(int statusCode, string message, JsonObject extra = null) => Reply(statusCode, 1, message, extra);

        public static IResult Denied() => Failure(Unauthorized, "Authorization has been denied for this request.");

        /// <summary>
        /// The request body as a JSON object whose field names match in any case (as ASP.NET model binding does).
        /// The app posts ASCII: application/json is parsed as JSON, application/x-www-form-urlencoded as key=value
        /// pairs (values as strings), multipart/form-data through the form reader; an empty body is an empty object.
        /// </summary>
        public static async Task<JsonObject> ReadBody(HttpRequest request)
        {
            var options = new JsonNodeOptions { PropertyNameCaseInsensitive = true };
            var result = new JsonObject(options);
            var contentType = request.ContentType ?? "";
            if (contentType.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    var form = await request.ReadFormAsync();
                    foreach (var pair in form) result[pair.Key] = pair.Value.ToString();
                }
                catch (Exception ex) when (ex is InvalidDataException || ex is IOException || ex is InvalidOperationException)
                {
                }
                return result;
            }

            using var buffer = new MemoryStream();
            await request.Body.CopyToAsync(buffer);
            var text = Encoding.ASCII.GetString(buffer.ToArray()).Trim();
            if (text.Length == 0) return result;

            if (contentType.Contains("x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
            {
                foreach (var pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
                {
                    var eq = pair.IndexOf('=');
                    var key = WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq));
                    var value = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
                    result[key] = value;
                }
                return result;
            }

            try
            {
                if (JsonNode.Parse(text, options) is JsonObject parsed) return parsed;
            }
            catch (JsonException)
            {
            }
            return result;
        }

        /// <summary>
        /// Keeps the every-reply-is-HTTP-200 rule for what no route handles: an unknown path answers StatusCode 404 and
        /// a failing route StatusCode 500 in the body (both also written to the console, so a missing route shows).
        /// </summary>
        static void MapCommon(WebApplication app)
        {
            app.Use(async (context, next) =>
            {
                try
                {
                    await next(context);
                }
                catch (Exception ex) when (!context.Response.HasStarted)
                {
                    Console.Error.WriteLine($"server: {context.Request.Method} {context.Request.Path} failed: {ex}");
                    context.Response.Clear();
                    await Failure(500, "The server failed: " + ex.Message).ExecuteAsync(context);
                }
            });
            app.MapFallback((HttpContext context) =>
            {
                Console.Error.WriteLine($"server: no route for {context.Request.Method} {context.Request.Path}{context.Request.QueryString}");
                return Failure(NotFound, $"No route for {context.Request.Method} {context.Request.Path}.");
            });
        }

        /// <summary>The signed-in user of the request's Authorization header ("bearer &lt;token&gt;"); null if missing or revoked.</summary>
        public static JsonObject Caller(HttpContext context, Store store) =>
            store.UserForAuthorization(context.Request.Headers.Authorization.ToString());
    }
}

// Replacement backend: its data, in memory, seeded from seed.json.
using System.Security.Cryptography;
using System.Text.Json.Nodes;

namespace MeltaVo.Server
{
    /// <summary>
    /// All of the server's data. <see cref="Data"/> is the seed document as loaded, changed in place by the routes:
    /// every kind of record is a list of JsonObjects under one top-level name ("users", "vehicles", ...), so a new
    /// kind of record is a list added to seed.json and read with <see cref="List"/>. Bearer tokens live in <see cref="Tokens"/>.
    /// Routes take <see cref="Gate"/> while they read or change anything here.
    /// </summary>
    public partial class Store
    {
        public JsonObject Data { get; private set; } = new JsonObject();

        /// <summary>Taken by every route while it reads or changes the store (Kestrel serves requests in parallel).</summary>
        public readonly object Gate = new object();

        /// <summary>Issued bearer tokens (without the "bearer " prefix) → the user's UserName. Sign-out removes its token.</summary>
        public Dictionary<string, string> Tokens { get; } = new Dictionary<string, string>(StringComparer.Ordinal);

        /// <summary>How many earlier passwords (the current one included) a new password may not repeat.</summary>
        public const int PasswordHistoryLength = 5;

        public static Store Load(string path)
        {
            var store = new Store();
            if (File.Exists(path))
            {
                store.Data = JsonNode.Parse(File.ReadAllText(path)).AsObject();
            }
            store.Prepare();
            return store;
        }

        /// <summary>Fills in what the seed leaves implicit: each user's password history starts with the current password.</summary>
        void Prepare()
        {
            foreach (var user in Users.OfType<JsonObject>())
            {
                if (user["PasswordHistory"] is not JsonArray)
                {
                    user["PasswordHistory"] = new JsonArray(user.Str("Password"));
                }
            }
        }

        /// <summary>The list under <paramref name="name"/> in <see cref="Data"/>; created empty when the seed has none.</summary>
        public JsonArray List(string name)
        {
            if (Data[name] is not JsonArray list)
            {
                list = new JsonArray();
                Data[name] = list;
            }
            return list;
        }

        /// <summary>The objects of a list that match a test.</summary>
        public IEnumerable<JsonObject> Where(string name, Func<JsonObject, bool> test) => List(name).OfType<JsonObject>().Where(test);

        // ---- users ----

        /// <summary>Users of every role: Id, UserName (the e-mail), Password, FirstName, LastName, role, the sign-in flags, colours.</summary>
        public JsonArray Users => List("users");

        public JsonObject FindUser(string userName) =>
            string.IsNullOrWhiteSpace(userName) ? null
            : Where("users", u => string.Equals(u.Str("UserName"), userName.Trim(), StringComparison.OrdinalIgnoreCase)).FirstOrDefault();

        public JsonObject FindUserById(int id) => Where("users", u => u.Int("Id") == id).FirstOrDefault();

        /// <summary>A driver's vehicles (list "vehicles", each with the owner's DriverId).</summary>
        public IEnumerable<JsonObject> VehiclesOf(int driverId) => Where("vehicles", v => v.Int("DriverId") == driverId);

        // ---- bearer tokens ----

        public string IssueToken(JsonObject user)
        {
            var token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)).Replace('+', '-').Replace('/', '_').TrimEnd('=');
            Tokens[token] = user.Str("UserName");
            return token;
        }

        /// <summary>The user an Authorization header value ("bearer &lt;token&gt;", any case, or the bare token) belongs to; null if none or revoked.</summary>
        public JsonObject UserForAuthorization(string authorization)
        {
            var token = TokenOf(authorization);
            return token != null && Tokens.TryGetValue(token, out var userName) ? FindUser(userName) : null;
        }

        /// <summary>Revokes the token of an Authorization header value; true if it was valid.</summary>
        public bool RevokeToken(string authorization)
        {
            var token = TokenOf(authorization);
            return token != null && Tokens.Remove(token);
        }

        public static string TokenOf(string authorization)
        {
            if (string.IsNullOrWhiteSpace(authorization)) return null;
            var value = authorization.Trim();
            if (value.StartsWith("bearer ", StringComparison.OrdinalIgnoreCase)) value = value.Substring(7).Trim();
            return value.Length == 0 ? null : value;
        }

        // ---- passwords ----

        /// <summary>
        /// The app's rule code for a new password (ValidateNewPassword's HasError): 0 all met, 1 one of the last
        /// <see cref="PasswordHistoryLength"/> passwords, 2 contains the user name, 3 the first name, 4 the last name.
        /// </summary>
        public static int PasswordRuleCode(JsonObject user, string newPassword)
        {
            newPassword ??= "";
            if (user["PasswordHistory"] is JsonArray history
                && history.TakeLast(PasswordHistoryLength).Any(p => (string)p == newPassword))
                return 1;
            var userName = user.Str("UserName") ?? "";
            var localPart = userName.Split('@')[0];
            if (Contains(newPassword, userName) || (localPart.Length >= 3 && Contains(newPassword, localPart)))
                return 2;
            if (Contains(newPassword, user.Str("FirstName")))
                return 3;
            if (Contains(newPassword, user.Str("LastName")))
                return 4;
            return 0;
        }

        public static readonly string[] PasswordRuleMessages =
        {
            "The password meets the rules.",
            "The password is one of the last five passwords.",
            "The password contains the user name.",
            "The password contains the first name.",
            "The password contains the last name.",
        };

        static bool Contains(string text, string part) =>
            !string.IsNullOrWhiteSpace(part) && text.Contains(part.Trim(), StringComparison.OrdinalIgnoreCase);

        /// <summary>Stores a new password and records it in the user's history (the last few are kept).</summary>
        public void SetPassword(JsonObject user, string newPassword)
        {
            user["Password"] = newPassword;
            if (user["PasswordHistory"] is not JsonArray history)
            {
                history = new JsonArray();
                user["PasswordHistory"] = history;
            }
            history.Add(newPassword);
            while (history.Count > PasswordHistoryLength) history.RemoveAt(0);
        }
    }

    /// <summary>Reading fields of stored and received JSON objects.</summary>
    public static class JsonFields
    {
        /// <summary>A field as text (numbers and booleans as their JSON text); null if absent or null.</summary>
        public static string Str(this JsonObject o, string key)
        {
            var node = o?[key];
            if (node == null) return null;
            return node is JsonValue v && v.TryGetValue<string>(out var s) ? s : node.ToJsonString();
        }

        public static int Int(this JsonObject o, string key, int fallback = 0)
        {
            var node = o?[key];
            if (node is JsonValue v)
            {
                if (v.TryGetValue<int>(out var i)) return i;
                if (v.TryGetValue<long>(out var l)) return (int)l;
                if (v.TryGetValue<double>(out var d)) return (int)d;
                if (v.TryGetValue<bool>(out var b)) return b ? 1 : 0;
                if (v.TryGetValue<string>(out var s) && int.TryParse(s, out var p)) return p;
            }
            return fallback;
        }

        public static bool Bool(this JsonObject o, string key, bool fallback = false)
        {
            var node = o?[key];
            if (node is JsonValue v)
            {
                if (v.TryGetValue<bool>(out var b)) return b;
                if (v.TryGetValue<int>(out var i)) return i != 0;
                if (v.TryGetValue<string>(out var s))
                {
                    if (bool.TryParse(s, out var p)) return p;
                    if (int.TryParse(s, out var n)) return n != 0;
                }
            }
            return fallback;
        }

        /// <summary>A deep copy of a field (for putting stored data into a reply); null if absent.</summary>
        public static JsonNode Copy(this JsonObject o, string key) => o?[key]?.DeepClone();
    }
}

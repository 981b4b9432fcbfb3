// Replacement backend: member sign-up (identity check, e-mailed validation code, account creation).
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Net.Http.Headers;

namespace MeltaVo.Server
{
    public static partial class Routes
    {
        /// <summary>The store the sign-up routes work on (tests read the issued codes and created users from it).</summary>
        public static Store SignUpStore { get; private set; }

        /// <summary>
        /// Seed lists: "insuredMembers" (the insurer's members: MemberId, InsuranceId, DateOfBirth yyyy-MM-dd, ZipCode,
        /// FirstName, LastName, Email, IsEligible, UserId of the account once there is one) and "signUpCallCentreNumber"
        /// (the number a member who cannot sign up is asked to call). Issued codes go to "verificationCodes".
        /// </summary>
        static void MapSignUp(WebApplication app, Store store)
        {
            SignUpStore = store;
            var api = app.MapGroup("/api");

            // Identity check. Headers InsuranceId, DateOfBirth, ZipCode; empty body. HasError: 0 a member without an
            // account (MemberId = the member's id); 1 no member with these details; 2 the member has an account already;
            // 3 the membership is not active (MemberId = the message). 1 and 2 give the call-centre number as MemberId.
            api.MapPost("SearchMember", (HttpContext context) =>
            {
                var headers = context.Request.Headers;
                var insuranceId = headers["InsuranceId"].ToString().Trim();
                var dateOfBirth = headers["DateOfBirth"].ToString().Trim();
                var zipCode = headers["ZipCode"].ToString().Trim();
                lock (store.Gate)
                {
                    var callCentre = store.Data["signUpCallCentreNumber"]?.ToString() ?? "";
                    var member = store.Where("insuredMembers", m =>
                        string.Equals(m.Str("InsuranceId"), insuranceId, StringComparison.OrdinalIgnoreCase)
                        && SameDate(m.Str("DateOfBirth"), dateOfBirth)
                        && m.Str("ZipCode") == zipCode).FirstOrDefault();
                    if (member == null)
                        return Reply(NotFound, 1, "No member matches these details.", new JsonObject { ["MemberId"] = callCentre });
                    if (!member.Bool("IsEligible", true))
                        return Reply(Ok, 3, "The membership is not active.", new JsonObject { ["MemberId"] = "Your membership is not active. Please call " + callCentre + "." });
                    if (member.Int("UserId") != 0 && store.FindUserById(member.Int("UserId")) != null)
                        return Reply(Ok, 2, "The member has an account already.", new JsonObject { ["MemberId"] = callCentre });
                    return Success("The member is identified.", new JsonObject { ["MemberId"] = member.Str("MemberId") });
                }
            });

            // Sends a validation code to the e-mail address. Headers MemberId, Email; empty body. The code replaces any
            // earlier one for that address and member; it is "sent" by writing it to the server's log.
            api.MapPost("GetVerificationCode", (HttpContext context) =>
            {
                var memberId = context.Request.Headers["MemberId"].ToString().Trim();
                var email = context.Request.Headers["Email"].ToString().Trim();
                lock (store.Gate)
                {
                    var refusal = SignUpRefusal(store, memberId, email);
                    if (refusal != null) return Failure(BadRequest, refusal);
                    var codes = store.List("verificationCodes");
                    foreach (var old in codes.OfType<JsonObject>().Where(c => SameEmail(c, email)).ToList()) codes.Remove(old);
                    var code = RandomNumberGenerator.GetInt32(100000, 1000000).ToString(CultureInfo.InvariantCulture);
                    codes.Add(new JsonObject { ["Email"] = email, ["MemberId"] = memberId, ["Code"] = code, ["Time"] = DateTime.UtcNow.ToString("o") });
                    Console.WriteLine($"server: validation code for {email}: {code}");
                    return Success("A validation code has been sent to " + email + ".");
                }
            });

            // Creates the member's account. Multipart parts MemberId, Email, password, code and an optional photo (any
            // other part). StatusCode 400 with HasError 1 means a wrong code; other refusals carry their message.
            api.MapPost("user/VerifyCodeAndCreateMember", async (HttpContext context) =>
            {
                var (fields, photo) = await ReadSignUpForm(context.Request);
                fields.TryGetValue("MemberId", out var memberId);
                fields.TryGetValue("Email", out var email);
                fields.TryGetValue("password", out var password);
                fields.TryGetValue("code", out var code);
                memberId = memberId?.Trim() ?? "";
                email = email?.Trim() ?? "";
                lock (store.Gate)
                {
                    var issued = store.Where("verificationCodes", c => SameEmail(c, email) && c.Str("MemberId") == memberId).FirstOrDefault();
                    if (issued == null || string.IsNullOrEmpty(code) || issued.Str("Code") != code.Trim())
                        return Failure(BadRequest, "The validation code is not valid.");
                    var refusal = SignUpRefusal(store, memberId, email);
                    if (refusal != null) return Failure(409, refusal);
                    if (string.IsNullOrEmpty(password) || !System.Text.RegularExpressions.Regex.IsMatch(password, "^(?=.*[a-z])(?=.*[A-Z])(?=.*\\d)(?=.*[$@!%*?&])\\S{8,}$"))
                        return Failure(422, "The password does not meet the requirements.");
                    var member = store.Where("insuredMembers", m => m.Str("MemberId") == memberId).First();
                    var id = store.Users.OfType<JsonObject>().Select(u => u.Int("Id")).DefaultIfEmpty(0).Max() + 1;
                    var user = new JsonObject
                    {
                        ["Id"] = id,
                        ["UserName"] = email,
                        ["Password"] = password,
                        ["FirstName"] = member.Str("FirstName"),
                        ["LastName"] = member.Str("LastName"),
                        ["role"] = "Member",
                        ["isActive"] = true,
                        ["IsFirstTimeLogin"] = 1,
                        ["IsTermAndCondition"] = false,
                        ["ispasswordchanged"] = true,
                        ["IsLocationServiceOn"] = false,
                        ["IsPushNotificationOn"] = false,
                        ["MemberId"] = memberId,
                        ["PasswordHistory"] = new JsonArray(password),
                    };
                    if (photo != null) user["Image"] = "data:image/png;base64," + Convert.ToBase64String(photo);
                    store.Users.Add(user);
                    member["UserId"] = id;
                    store.List("verificationCodes").Remove(issued);
                    return Success("Your account has been created.");
                }
            });
        }

        /// <summary>Why an account for this member and e-mail cannot be made (null if it can).</summary>
        static string SignUpRefusal(Store store, string memberId, string email)
        {
            var member = store.Where("insuredMembers", m => m.Str("MemberId") == memberId).FirstOrDefault();
            if (member == null) return "The member is not known.";
            if (member.Int("UserId") != 0 && store.FindUserById(member.Int("UserId")) != null) return "The member has an account already.";
            if (string.IsNullOrEmpty(email)) return "The e-mail address is required.";
            if (store.FindUser(email) != null) return "This e-mail address is already in use.";
            return null;
        }

        static bool SameEmail(JsonObject record, string email) => string.Equals(record.Str("Email"), email, StringComparison.OrdinalIgnoreCase);

        static bool SameDate(string stored, string given) =>
            DateTime.TryParseExact(stored, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var a)
            && DateTime.TryParse(given, CultureInfo.InvariantCulture, DateTimeStyles.None, out var b)
            && a.Date == b.Date;

        /// <summary>
        /// The sign-up form: the named text parts, and the photo (the bytes of the part that has a file name or is not
        /// one of the text fields; the app's gallery part comes with a bare "form-data" disposition and no name).
        /// </summary>
        static async Task<(Dictionary<string, string> fields, byte[] photo)> ReadSignUpForm(HttpRequest request)
        {
            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            byte[] photo = null;
            if (!MediaTypeHeaderValue.TryParse(request.ContentType, out var type)) return (fields, photo);
            var boundary = HeaderUtilities.RemoveQuotes(type.Boundary).Value;
            if (string.IsNullOrEmpty(boundary)) return (fields, photo);
            var reader = new MultipartReader(boundary, request.Body);
            MultipartSection section;
            while ((section = await reader.ReadNextSectionAsync()) != null)
            {
                ContentDispositionHeaderValue.TryParse(section.ContentDisposition, out var disposition);
                var name = HeaderUtilities.RemoveQuotes(disposition?.Name ?? "").Value ?? "";
                var hasFile = disposition != null && (!string.IsNullOrEmpty(disposition.FileName.Value) || !string.IsNullOrEmpty(disposition.FileNameStar.Value));
                using var buffer = new MemoryStream();
                await section.Body.CopyToAsync(buffer);
                if (!hasFile && name.Length > 0 && name != "file")
                    fields[name] = System.Text.Encoding.UTF8.GetString(buffer.ToArray());
                else if (buffer.Length > 0)
                    photo = buffer.ToArray();
            }
            return (fields, photo);
        }
    }
}

// Replacement backend: sign-in, terms, first-time password, password change, sign-out and forgotten password.
using System.Text.Json.Nodes;

namespace MeltaVo.Server
{
    public static partial class Routes
    {
        /// <summary>The sign-out path under /api (the app's string resource service_signout).</summary>
        public const string SignOutPath = "user/SignOut";

        static void MapAccount(WebApplication app, RouteGroupBuilder api, Store store)
        {
            // Sign-in. Body LoginRequestEntity {username, password, grant_type} (JSON, or form fields); header DeviceId.
            api.MapPost("user/Authentication", async (HttpContext context) =>
            {
                var body = await ReadBody(context.Request);
                var userName = body.Str("username");
                var password = body.Str("password");
                var deviceId = context.Request.Headers["DeviceId"].ToString();
                lock (store.Gate)
                {
                    var user = store.FindUser(userName);
                    if (user == null || string.IsNullOrEmpty(password) || user.Str("Password") != password)
                    {
                        return Failure(Unauthorized, "The user name or password is incorrect.", new JsonObject { ["result"] = null });
                    }
                    if (!string.IsNullOrWhiteSpace(deviceId))
                    {
                        user["DeviceId"] = deviceId;
                    }
                    var active = user.Bool("isActive", true);
                    return Success("Signed in.", new JsonObject { ["result"] = SignInResult(store, user, active ? store.IssueToken(user) : null) });
                }
            });

            // Member accepts the terms on the first sign-in. Headers Authorization, userName; empty body.
            api.MapPost("UpateFirstTimeLogin", (HttpContext context) =>
            {
                lock (store.Gate)
                {
                    var user = SignedInAs(context, store, out var refusal);
                    if (user == null) return refusal;
                    user["IsFirstTimeLogin"] = 0;
                    user["IsTermAndCondition"] = true;
                    return Success("The first sign-in is complete.");
                }
            });

            // Driver accepts the terms. Headers Authorization, userName; empty body.
            api.MapPost("TermAndConditionStatus", (HttpContext context) =>
            {
                lock (store.Gate)
                {
                    var user = SignedInAs(context, store, out var refusal);
                    if (user == null) return refusal;
                    user["IsTermAndCondition"] = true;
                    return Success("The terms and conditions are accepted.");
                }
            });

            // Checks a new password against the rules. Body {OldPassword, NewPassword, ConfirmPassword}.
            // StatusCode 200; HasError is the rule code (Store.PasswordRuleCode): 0 all met, 1 one of the last five,
            // 2 contains the user name, 3 the first name, 4 the last name.
            api.MapPost("ValidateNewPassword", async (HttpContext context) =>
            {
                var body = await ReadBody(context.Request);
                lock (store.Gate)
                {
                    var user = Caller(context, store);
                    if (user == null) return Denied();
                    var newPassword = body.Str("NewPassword");
                    if (string.IsNullOrEmpty(newPassword)) return Failure(BadRequest, "The new password is required.");
                    var code = Store.PasswordRuleCode(user, newPassword);
                    return Reply(Ok, code, Store.PasswordRuleMessages[code]);
                }
            });

            // Changes the password. Body {OldPassword, NewPassword, ConfirmPassword (may be null)}.
            api.MapPost("ChangePassword", async (HttpContext context) =>
            {
                var body = await ReadBody(context.Request);
                lock (store.Gate)
                {
                    var user = Caller(context, store);
                    if (user == null) return Denied();
                    var oldPassword = body.Str("OldPassword");
                    var newPassword = body.Str("NewPassword");
                    var confirmPassword = body.Str("ConfirmPassword");
                    if (oldPassword != user.Str("Password")) return Failure(BadRequest, "The old password is incorrect.");
                    if (string.IsNullOrEmpty(newPassword)) return Failure(BadRequest, "The new password is required.");
                    if (confirmPassword != null && confirmPassword != newPassword) return Failure(BadRequest, "The new password and its confirmation differ.");
                    var code = Store.PasswordRuleCode(user, newPassword);
                    if (code != 0) return Failure(BadRequest, Store.PasswordRuleMessages[code], new JsonObject { ["RuleCode"] = code });
                    store.SetPassword(user, newPassword);
                    user["ispasswordchanged"] = true;
                    return Success("The password is changed.");
                }
            });

            // Sign-out: revokes the bearer token of the Authorization header. Empty body.
            api.MapPost(SignOutPath, (HttpContext context) =>
            {
                lock (store.Gate)
                {
                    var authorization = context.Request.Headers.Authorization.ToString();
                    if (store.UserForAuthorization(authorization) == null) return Denied();
                    store.RevokeToken(authorization);
                    return Success("Signed out.");
                }
            });

            // Forgotten password (outside /api: Constants.ForgotPasswordUrl). Query Email; the request is recorded
            // under "forgotPasswordRequests"; the answer is the same whether or not the address has an account.
            app.MapGet("/Account/ForgotPasswordApi", (HttpContext context) =>
            {
                var email = context.Request.Query["Email"].ToString().Trim();
                lock (store.Gate)
                {
                    if (email.Length == 0) return Failure(BadRequest, "The e-mail address is required.");
                    var user = store.FindUser(email);
                    store.List("forgotPasswordRequests").Add(new JsonObject
                    {
                        ["Email"] = email,
                        ["UserName"] = user?.Str("UserName"),
                        ["Time"] = DateTime.UtcNow.ToString("o"),
                    });
                    return Success("If the address belongs to an account, a link to reset its password has been sent to it.");
                }
            });
        }

        /// <summary>The sign-in reply's "result", under the names the app's Result model (ProviderModel.cs) reads.</summary>
        static JsonObject SignInResult(Store store, JsonObject user, string token)
        {
            var vehicles = new JsonArray();
            foreach (var v in store.VehiclesOf(user.Int("Id")))
            {
                vehicles.Add(new JsonObject
                {
                    ["VehicleId"] = v.Int("VehicleId"),
                    ["VehicleNo"] = v.Copy("VehicleNo"),
                    ["VIN"] = v.Copy("VIN"),
                    ["NumberPlate"] = v.Copy("NumberPlate"),
                    ["MakerName"] = v.Copy("MakerName"),
                    ["ModalName"] = v.Copy("ModalName"),
                });
            }
            return new JsonObject
            {
                ["access_token"] = token,
                ["token_type"] = "bearer",
                ["expires_in"] = "86399",
                ["role"] = user.Str("role"),
                ["Id"] = user.Int("Id"),
                ["UserName"] = user.Str("UserName"),
                ["IsFirstTimeLogin"] = user.Int("IsFirstTimeLogin"),
                ["IsTermAndCondition"] = user.Bool("IsTermAndCondition"),
                ["ispasswordchanged"] = user.Bool("ispasswordchanged"),
                ["isActive"] = user.Bool("isActive", true),
                ["IsLocationServiceOn"] = user.Copy("IsLocationServiceOn"),
                ["IsPushNotificationOn"] = user.Copy("IsPushNotificationOn"),
                ["isNotification"] = user.Bool("isNotification"),
                ["TaskBarpicker"] = user.Copy("TaskBarpicker"),
                ["Headerbuttonpicker"] = user.Copy("Headerbuttonpicker"),
                ["AppLogo"] = user.Copy("AppLogo"),
                ["vehicleList"] = vehicles,
            };
        }

        /// <summary>
        /// The caller of a call that sends Authorization and a userName header: the token's user, or null with the
        /// refusal to send (401 for a missing or revoked token, 403 when userName names someone else).
        /// </summary>
        static JsonObject SignedInAs(HttpContext context, Store store, out IResult refusal)
        {
            refusal = null;
            var user = Caller(context, store);
            if (user == null)
            {
                refusal = Denied();
                return null;
            }
            var named = context.Request.Headers["userName"].ToString();
            if (!string.IsNullOrWhiteSpace(named) && !string.Equals(named.Trim(), user.Str("UserName"), StringComparison.OrdinalIgnoreCase))
            {
                refusal = Failure(Forbidden, "The user name does not match the signed-in user.");
                return null;
            }
            return user;
        }
    }
}

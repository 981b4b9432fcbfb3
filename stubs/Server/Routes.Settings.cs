// Replacement backend: the member's settings and profile (location and push preferences, profile photo and favourite
// radio station). The profile is the member's entry in "memberProfiles" (keyed by the user's Id, created on the first
// change; GetMemberProfile answers from it); the preferences are the user's IsLocationServiceOn / IsPushNotificationOn,
// which the sign-in reply carries. Password changes are in Routes.Account.cs.
using System.Text.Json.Nodes;

namespace MeltaVo.Server
{
    public static partial class Routes
    {
        static void MapSettings(WebApplication app, Store store)
        {
            var api = app.MapGroup("/api");

            // The member's location and push preferences. Header Authorization; body MemberConfigurationEntity
            // {MemberId, IsLocNotification, IsPushNotification, userName, token}; MemberId must be the signed-in member.
            api.MapPost("SaveLocationServiceAndPushNotification", async (HttpContext context) =>
            {
                var body = await ReadBody(context.Request);
                lock (store.Gate)
                {
                    var member = SignedInMember(context, store, out var refusal);
                    if (member == null) return refusal;
                    if (body.Int("MemberId") != member.Int("Id")) return Failure(Forbidden, "The member id does not match the signed-in user.");
                    if (body["IsLocNotification"] == null || body["IsPushNotification"] == null) return Failure(BadRequest, "Both settings are required.");
                    member["IsLocationServiceOn"] = body.Bool("IsLocNotification");
                    member["IsPushNotificationOn"] = body.Bool("IsPushNotification");
                    return Success("Your settings have been saved.");
                }
            });

            // The member's profile change (string resources urlmemberupdate, memberUpdateURL). Headers Authorization and
            // MemberId (optional; the signed-in member's id). Multipart: a text part FavRadioStation and/or one picture
            // (the drawer sends part "file", the edit-profile page another name), stored as a data URI.
            api.MapPost("UpdateMemberProfile", async (HttpContext context) =>
            {
                string station = null;
                byte[] picture = null;
                if (context.Request.HasFormContentType)
                {
                    var form = await context.Request.ReadFormAsync();
                    if (form.TryGetValue("FavRadioStation", out var value)) station = value.ToString().Trim();
                    var file = form.Files.FirstOrDefault();
                    if (file != null)
                    {
                        using var buffer = new MemoryStream();
                        await file.CopyToAsync(buffer);
                        picture = buffer.ToArray();
                    }
                }
                lock (store.Gate)
                {
                    var member = SignedInMember(context, store, out var refusal);
                    if (member == null) return refusal;
                    var memberId = context.Request.Headers["MemberId"].ToString();
                    if (memberId.Length > 0 && memberId != member.Str("Id")) return Failure(Forbidden, "The member id does not match the signed-in user.");
                    if (station == null && picture == null) return Failure(BadRequest, "There is nothing to update.");
                    var type = picture == null ? null : PictureType(picture);
                    if (picture != null && type == null) return Failure(BadRequest, "The file is not a picture.");
                    var profile = store.Where("memberProfiles", p => p.Int("MemberId") == member.Int("Id")).FirstOrDefault();
                    if (profile == null)
                    {
                        profile = new JsonObject { ["MemberId"] = member.Int("Id"), ["MiddleName"] = null, ["Image"] = null, ["FavRadioStation"] = null };
                        store.List("memberProfiles").Add(profile);
                    }
                    if (station != null) profile["FavRadioStation"] = station;
                    if (picture != null) profile["Image"] = "data:" + type + ";base64," + Convert.ToBase64String(picture);
                    return Success(picture != null ? "Your profile picture has been updated." : "Your profile has been updated.");
                }
            });
        }

        /// <summary>The media type of a PNG, JPEG, GIF or BMP picture (by its first bytes); null for anything else.</summary>
        static string PictureType(byte[] data)
        {
            bool Starts(params byte[] magic) => data.Length > magic.Length && data.Take(magic.Length).SequenceEqual(magic);
            if (Starts(0x89, (byte)'P', (byte)'N', (byte)'G')) return "image/png";
            if (Starts(0xFF, 0xD8, 0xFF)) return "image/jpeg";
            if (Starts((byte)'G', (byte)'I', (byte)'F', (byte)'8')) return "image/gif";
            if (Starts((byte)'B', (byte)'M')) return "image/bmp";
            return null;
        }
    }
}

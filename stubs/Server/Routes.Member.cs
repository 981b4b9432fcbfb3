// Replacement backend: the member's screens (home header, reservations, trip view, activation, cancellation, rating,
// order details). Data: the users list plus the member's own seed lists ("memberProfiles", ...).
using System.Text.Json.Nodes;

namespace MeltaVo.Server
{
    public static partial class Routes
    {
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
                    var user = Caller(context, store);
                    if (user == null) return Denied();
                    var memberId = context.Request.Headers["MemberId"].ToString();
                    if (memberId.Length > 0 && memberId != user.Str("Id")) return Failure(Forbidden, "The member id does not match the signed-in user.");
                    if (user.Str("role") != "Member") return Failure(NotFound, "The signed-in user is not a member.");
                    var profile = store.Where("memberProfiles", p => p.Int("MemberId") == user.Int("Id")).FirstOrDefault();
                    return Success("Member details.", new JsonObject
                    {
                        ["MemberDetail"] = new JsonObject
                        {
                            ["MemberId"] = user.Int("Id"),
                            ["FirstName"] = user.Str("FirstName"),
                            ["MiddleName"] = profile.Str("MiddleName"),
                            ["LastName"] = user.Str("LastName"),
                            ["Image"] = profile.Str("Image"),
                            ["FavRadioStation"] = profile.Str("FavRadioStation"),
                        },
                    });
                }
            });
        }
    }
}

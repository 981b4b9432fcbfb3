/*
 * Holds one member's notification switches, keyed by an integer MemberId, plus a userName and
 * token.
 */
namespace MeltaVo.Models.MemberModel
{
    public class MemberConfigurationEntity
    {
        public int MemberId { get; set; }
        public bool IsLocNotification { get; set; }
        public bool IsPushNotification { get; set; }
        public string userName { get; set; }
        public string token { get; set; }
    }
}

/*
 * Level-of-service entries for a client, and the reply that wraps a list of them with StatusCode
 * and HasError, which is an int rather than a bool. CreatedBy and ModifiedBy are typed object, so
 * any JSON value fits them.
 */
using System.Collections.Generic;

namespace MeltaVo.Models.RequestTrip
{
    public class ClientMemberLOS
    {
        public int ClientId { get; set; }
        public int LevelOfServiceId { get; set; }
        public string LevelOfServiceName { get; set; }
        public int ServiceArrangementTime { get; set; }
        public object CreatedBy { get; set; }
        public object ModifiedBy { get; set; }
        public int IsActive { get; set; }
        public bool Status { get; set; }
    }

    public class ClientMemberLOSResponse
    {
        public int StatusCode { get; set; }
        public List<ClientMemberLOS> MemberLOS { get; set; }
        public int HasError { get; set; }
    }
}

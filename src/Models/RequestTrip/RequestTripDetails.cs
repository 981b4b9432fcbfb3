/*
 * Collects a trip request as it is built. RequestTripDetails holds the level of service and tag
 * choices plus a list of RequestTripLegDetail entries. Each entry has appointment data, addresses
 * as text, coordinates, a pickup time and a will-call flag.
 */
using System.Collections.Generic;

namespace MeltaVo.Models.RequestTrip
{
    public class RequestTripLegDetail
    {
        public string appointmentDate { get; set; }
        public string appointmentTime { get; set; }
        public int appointmentReasonID { get; set; }
        public string appointmentReasonValue { get; set; }
        public string puAddress { get; set; }
        public string doAddress { get; set; }
        public string puLat { get; set; }
        public string puLng { get; set; }
        public string doLat { get; set; }
        public string doLng { get; set; }
        public string businessName { get; set; }
        public string pickUpTime { get; set; }
        public bool willcall { get; set; }
        public int tripSequenceNumber { get; set; }

    }

    public class RequestTripDetails
    {
        public string losValue { get; set; }
        public int losId { get; set; }
        public int tagId { get; set; }
        public string tagsValue { get; set; }
        public List<RequestTripLegDetail> requestTrips { get; set; }

    }

    /// <summary>
    /// Static holders with one copy per process, letting one screen leave a request or trip for a
    /// later screen to read. A value stays until it is overwritten, and EditTripListDetails keeps
    /// its own trip separate from this one.
    /// </summary>
    public class TripListDetails
    {
     public static RequestTripDetails RequestTripDetails { get; set; }
     public static MemberTripModel memberTripModel { get; set; }
    
    }

    public class EditTripListDetails
    {
        public static MemberTripModel memberTripModel { get; set; }

    }


}

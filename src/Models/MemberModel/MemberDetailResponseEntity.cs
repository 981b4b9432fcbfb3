/*
 * Reply and payload shapes for member lookups. Member-detail and profile replies share an integer
 * StatusCode and integer HasError wrapper. Pending trips nest a list of per-leg PendingTrip2
 * records under one trip, and a distance-matrix reply holds rows of Element lists. Every class is
 * a plain property bag with no logic.
 */
using System.Collections.Generic;
using MeltaVo.Models.Common;

namespace MeltaVo.Models.MemberModel
{
    public class MemberDetailResponseEntity
    {
        public int StatusCode { get; set; }
        /// <summary>
        /// MemberId is a string here, while MemberConfigurationEntity.MemberId is an int, so moving
        /// a value between them needs parsing or formatting.
        /// </summary>
        public string MemberId { get; set; }
        public int HasError { get; set; }
    }

    public class MemberProfileEntity
    {
        public int StatusCode { get; set; }
        public MemberDetail MemberDetail { get; set; }
        public int HasError { get; set; }
    }

    public class PendingTrip
    {
        public int legSeqNumber { get; set; }
        public int TripId { get; set; }
        public int PendingTripsStatus { get; set; }
        public string DateOfService { get; set; }
        /// <summary>
        /// Each PendingTrip groups several leg records, and the outer DateOfService and each leg's
        /// DateOfService are separate strings, so nothing here keeps them equal.
        /// </summary>
        public List<PendingTrip2> PendingTrips { get; set; }
    }
    public class PendingTrip2
    {
        public int TripLegId { get; set; }
        public string DateOfService { get; set; }
        public string Rider { get; set; }
        public string PickupAddress { get; set; }
        public string DropoffAddress { get; set; }
        public string PickupTime { get; set; }
        public string DropOffTime { get; set; }
        public string PickUpZipcode { get; set; }
        /// <summary>
        /// Spellings such as DroppOffZipcode and PickupSate stay as they are; with name-based
        /// serialization, renaming one changes the key it binds to.
        /// </summary>
        public string DroppOffZipcode { get; set; }
        public string PickupSate { get; set; }
        public string DropOffState { get; set; }
        public string CallCenterNumber { get; set; }
        public string BrokerNumber { get; set; }
        public string DriverName { get; set; }
        /// <summary>
        /// VehicleName and NumberPlate are object, unlike the string fields around them, so check
        /// the runtime type before treating them as text.
        /// </summary>
        public object VehicleName { get; set; }
        public object NumberPlate { get; set; }
        public string PickUpCity { get; set; }
        public string DropOffCity { get; set; }
        public string LOS { get; set; }
        public string ReservationId { get; set; }
        public string Status { get; set; }
        public string Vendor { get; set; }
        public string PickUpLatitude { get; set; }
        public string PickUpLongitude { get; set; }
        public string DropOffLatitude { get; set; }
        public string DropOffLongitude { get; set; }
        public bool Willcall { get; set; }
        public string WillCallActivationTime { get; set; }
        public int PendingStatus { get; set; }
        public string PickupName { get; set; }
        public string TreatmentType { get; set; }
        public string DropName { get; set; }

    }
    /// <summary>
    /// Distance and Duration repeat same-named classes in MeltaVo.Models, so a file importing both
    /// namespaces must qualify these names or it will not compile.
    /// </summary>
    public class Distance
    {
        public string text { get; set; }
        public int value { get; set; }
    }

    public class Duration
    {
        public string text { get; set; }
        public int value { get; set; }
    }

    public class Row
    {
        public List<Element> elements { get; set; }
    }

    public class DistanceMatrixResponseEntity
    {

        public List<string> destination_addresses { get; set; }
        public List<string> origin_addresses { get; set; }
        public List<Row> rows { get; set; }
        public string status { get; set; }
    }
}

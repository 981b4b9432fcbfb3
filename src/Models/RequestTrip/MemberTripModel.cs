/*
 * Describes a member trip as one TripModel header plus a list of TripLegModel legs. The header
 * holds trip-wide data: status, level of service, escort counts, tag ids and service date. Each
 * leg holds its own addresses, times, coordinates and flags.
 */
using System.Collections.Generic;

namespace MeltaVo.Models.RequestTrip
{
    public class MemberTripModel
    {
        public TripModel TripModel { get; set; }
        public List<TripLegModel> TripLegModel { get; set; }

    }
    public class TripModel {
        public long TripId { get; set; }
        public string MemberUserName { get; set; }
        public string Status { get; set; }
        public int LevelOfServiceId { get; set; }
        public string LevelOfServiceName { get; set; }
        public int AdultEscortNum { get; set; }
        public int ChildEscortNum { get; set; }
        /// <summary>
        /// Tag ids as a plain array; it is null when nothing sets it, since no initializer is given
        /// here.
        /// </summary>
        public int[] Tags { get; set; }
        /// <summary>
        /// DateOfService and DateOfServiceToDisplay are separate strings, and nothing here keeps
        /// them in step, so code that changes one must update the other.
        /// </summary>
        public string DateOfService { get; set; }
        public string DateOfServiceToDisplay { get; set; }
        public string MemberPhoneNumber { get; set; }
    }
    public class TripLegModel {
        public int TripSeqNo { get; set; }
        public string BusinessName { get; set; }
        public string Treatment { get; set; }
        public int TreatmentTypeId { get; set; }
        public string PickupTime { get; set; }
        public string DropOffTime { get; set; }
        public string AppTime { get; set; }
        public string PickupAddress { get; set; }
        public string DropOffAddress { get; set; }
        public bool WillCall { get; set; }
        public string EstMiles { get; set; }
        /// <summary>
        /// Pickup and drop kinds are stored as plain ints, not the Constants.PickUpDropOffType
        /// enum, so comparing them with that enum needs a cast.
        /// </summary>
        public int PickUpType { get; set; }
        public int DropType { get; set; }
        public string PickUpName { get; set; }
        public string PickUpAddressLine1 { get; set; }
        public string PickUpApartment { get; set; }
        public string PickUpCity { get; set; }
        public string PickUpState { get; set; }
        public string PickUpzipcode { get; set; }
        public string DropAddressLine1 { get; set; }
        public string DropApartment { get; set; }
        public string DropCity { get; set; }
        public string DropState { get; set; }
        public string DropZipcode { get; set; }
        /// <summary>
        /// IsReturn is an int while IsReturnToHome is a bool; they are separate fields, and neither
        /// is derived from the other.
        /// </summary>
        public int IsReturn { get; set; }
        public bool IsReturnToHome { get; set; }
        public string PickUpLatitude { get; set; }
        public string PickUpLongitude { get; set; }
        public string DropOffLatitude { get; set; }
        public string DropOffLongitude { get; set; }
        public bool isCheckAppTime { get; set; }
        public bool IsTripConflict { get; set; }
        public bool IsEditable { get; set; }
        public bool IsAddressEdited { get; set; }
        public string PickupPhone { get; set; }
        public string DropPhone { get; set; }
    }



}

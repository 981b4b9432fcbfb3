/*
 * Reply and detail shapes for requesting a trip: call centre and member phone numbers, member tags
 * and treatment types, a previous service level, place details and reservation orders. Most
 * replies share the integer StatusCode and HasError wrapper around one payload. The Android Maps
 * LatLng import ties RequestTripAddressLatLong, and with it this file, to the Android build.
 */
using Android.Gms.Maps.Model;
using System;
using System.Collections.Generic;
namespace MeltaVo.Models.RequestTrip
{
    internal class CallCenterNumberResponce
    {
        public int StatusCode { get; set; }
        public string CallCenterNumberDetails { get; set; }
        public int HasError { get; set; }
    }
    /// <summary>
    /// Has no properties, so deserializing a reply into it keeps none of the reply's fields.
    /// </summary>
    public class CreateTagResponse
    {
    }


    /// <summary>
    /// The payload list is named and typed MemberTag, with a TagId, a TagName and an Action flag
    /// for each entry.
    /// </summary>
    public class MemberLOSListResponse
    {
        public int StatusCode { get; set; }
        public List<MemberTag> MemberTag { get; set; }
        public int HasError { get; set; }
    }

    internal class MemberphoneumberResponse
    {
        public int StatusCode { get; set; }
        /// <summary>
        /// MemberDefaultPhoneNumber is a string here but a bool in UpdateMemberPhoneNumberResponse,
        /// so the same name holds text in one reply and a flag in the other.
        /// </summary>
        public string MemberDefaultPhoneNumber { get; set; }
        public int HasError { get; set; }
    }

    public class MemberTag
    {
        public int TagId { get; set; }
        public string TagName { get; set; }
        public bool Action { get; set; }
    }

    public class MemberTreatmentType
    {
        public int TreatmentTypeId { get; set; }
        public string TreatmentTypeName { get; set; }
    }

    public class MemberTreatmentTypeResponse
    {
        public int StatusCode { get; set; }
        public List<MemberTreatmentType> MemberTreatmentType { get; set; }
        public int HasError { get; set; }
    }

    /// <summary>
    /// Internal. html_attributions is a list of object, so its entries must be type-checked before
    /// use.
    /// </summary>
    internal class PlaceDetailGoogleJSON
    {
        public List<object> html_attributions { get; set; }
        public ResultPlaceDetail result { get; set; }
        public string status { get; set; }
    }

    public class ResultPlaceDetail
    {
        public string business_status { get; set; }
        public string formatted_phone_number { get; set; }
        public string name { get; set; }
        /// <summary>
        /// rating is a double, so a missing value and a real zero both read as 0.
        /// </summary>
        public double rating { get; set; }
    }

    public class PreviousLosDetails
    {
        public int LevelOfServiceId { get; set; }
        public string LevelOfServiceName { get; set; }
        public string LevelOfServiceDescription { get; set; }
    }

    public class PreviousLosDetailsResponse
    {
        public int StatusCode { get; set; }
        public PreviousLosDetails PreviousLosDetails { get; set; }
        public int HasError { get; set; }
    }

    internal class RequestTripAddressLatLong
    {
        public string Address { get; set; }
        /// <summary>
        /// latLng is the Android Maps LatLng type, pairing a typed coordinate with the address
        /// text, unlike the string coordinates in the reservation types.
        /// </summary>
        public LatLng latLng { get; set; }
    }

    /// <summary>
    /// Close copy of PendingTrip2 with Tag, TripId and legSeqNumber added. PickupTime, DropOffTime
    /// and WillCallActivationTime are object here instead of string, so converting between the two
    /// needs explicit handling of those fields.
    /// </summary>
    public class ReservationOrderDetail
    {
        public int TripLegId { get; set; }
        public string DateOfService { get; set; }

        public string LOS { get; set; }
        public int legSeqNumber { get; set; }
        public string Rider { get; set; }
        public string Tag { get; set; }
        public string PickupAddress { get; set; }
        public string DropoffAddress { get; set; }
        public object PickupTime { get; set; }
        public object DropOffTime { get; set; }
        public string PickUpZipcode { get; set; }
        public string DroppOffZipcode { get; set; }
        public string PickupSate { get; set; }
        public string DropOffState { get; set; }
        public string CallCenterNumber { get; set; }
        public string BrokerNumber { get; set; }
        public string DriverName { get; set; }
        public object VehicleName { get; set; }
        public object NumberPlate { get; set; }
        public string PickUpCity { get; set; }
        public string DropOffCity { get; set; }
        public string ReservationId { get; set; }
        public string Status { get; set; }
        public string Vendor { get; set; }
        public string PickUpLatitude { get; set; }
        public string PickUpLongitude { get; set; }
        public string DropOffLatitude { get; set; }
        public string DropOffLongitude { get; set; }
        public bool Willcall { get; set; }
        public object WillCallActivationTime { get; set; }
        public int TripId { get; set; }
        public int PendingStatus { get; set; }
        public string PickupName { get; set; }
        public string TreatmentType { get; set; }
        public string DropName { get; set; }
    }

    public class ReservationOrderDetailResponse
    {
        public int StatusCode { get; set; }
        public List<ReservationOrderDetail> ReservationOrderDetails { get; set; }
        public int HasError { get; set; }
    }

    internal class UpdateMemberPhoneNumberResponse
    {
        public int StatusCode { get; set; }
        public bool MemberDefaultPhoneNumber { get; set; }
        public int HasError { get; set; }
    }
}

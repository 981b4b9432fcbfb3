/*
 * Data classes shaped for JSON with Newtonsoft.Json, plus the shape of a Google Places
 * autocomplete reply: predictions with matched spans, structured text and terms. Almost every type
 * holds only auto-properties, and their names, including the lower-case and snake_case ones, are
 * the JSON keys used when writing, so renaming a property changes the data format. DriverTrip
 * nests lists of PickUP and DropOff stops. DriverTripsEntity wraps a DriverTripResponse that
 * carries those trips alongside a status code and an error flag.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace MeltaVo.Models
{
	/// <summary>
	/// Has the same two properties as Root, so the same autocomplete JSON deserializes into either
	/// type.
	/// </summary>
	public class GoogleMapPlaceClass
	{
		public List<Prediction> predictions { get; set; }
		public string status { get; set; }
	}

    /// <summary>
    /// A span inside Prediction.description, where offset is its start position and length its
    /// character count; offset 0 with length 4 marks the first four characters.
    /// </summary>
    public class MatchedSubstring
    {
        public int length { get; set; }
        public int offset { get; set; }
    }

    /// <summary>
    /// Has the same span shape as MatchedSubstring, but is measured within
    /// StructuredFormatting.main_text rather than the whole description.
    /// </summary>
    public class MainTextMatchedSubstring
    {
        public int length { get; set; }
        public int offset { get; set; }
    }

    public class StructuredFormatting
    {
        public string main_text { get; set; }
        public List<MainTextMatchedSubstring> main_text_matched_substrings { get; set; }
        public string secondary_text { get; set; }
    }

    /// <summary>
    /// One piece of the description, with offset giving where value starts in it.
    /// </summary>
    public class Term
    {
        public int offset { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// The list properties have no initializer, so they stay null when their key is missing from
    /// the JSON; readers must check them before iterating.
    /// </summary>
    public class Prediction
    {
        public string description { get; set; }
        public List<MatchedSubstring> matched_substrings { get; set; }
        public string place_id { get; set; }
        public string reference { get; set; }
        public StructuredFormatting structured_formatting { get; set; }
        public List<Term> terms { get; set; }
        public List<string> types { get; set; }
    }

    public class Root
    {
        public List<Prediction> predictions { get; set; }
        public string status { get; set; }
    }
    /// <summary>
    /// provider members trips request entity.
    /// </summary>
    public class ProviderMemberTripsEntity
    {
        public int TripLegId { get; set; }
        /// <summary>
        /// Nullable, so a missing or null date leaves it null. Times, zip codes and coordinates are
        /// strings, so any parsing happens in the code that reads them.
        /// </summary>
        public DateTime? DateOfService { get; set; }
        public string Rider { get; set; }
        public string PickupAddress { get; set; }
        public string DropoffAddress { get; set; }
        public string PickupTime { get; set; }
        public string DropOffTime { get; set; }
        public string PickUpZipcode { get; set; }
        public string DroppOffZipcode { get; set; }
        public string PickupSate { get; set; }
        public string DropOffState { get; set; }
        public string CallCenterNumber { get; set; }
        public string BrokerNumber { get; set; }
        public string DriverName { get; set; }
        public string VehicleName { get; set; }
        public string NumberPlate { get; set; }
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
        /// <summary>
        /// Willcall only flags the leg; WillCallActivationTime is a string with no format enforced
        /// here.
        /// </summary>
        public bool Willcall { get; set; }
        public string WillCallActivationTime { get; set; }
    }


    /// <summary>
    /// Provider add trip request entity.
    /// </summary>
    public class ProviderAddTripRequestEntity
    {
        public string TripLegIds { get; set; }
    }

    /// <summary>
    /// Provider add trips response entity.
    /// </summary>
    public class ProviderAddTripsResponseEntity
    {
        /// <summary>
        /// StatusCode, Message and HasError are read together, and HasError is an integer flag, so
        /// callers compare it with a number rather than a bool.
        /// </summary>
        public int StatusCode { get; set; }
        public string Message { get; set; }
        public int HasError { get; set; }
    }


    /// <summary>
    /// Provider Auth code response entity.
    /// </summary>
    public class AuthCodeResponseEntity
    {
        public int StatusCode { get; set; }
        public int IsValid { get; set; }
    }

    /// <summary>
    /// Member trip cancellation entity.
    /// </summary>
    public class MemberTripCancellationEntity
    {
        /// <summary>
        /// The attribute gives the same key as the property name, so the JSON key stays TripLegId;
        /// the value is a string here, although DriverTrip.TripLegId is an int.
        /// </summary>
        [JsonProperty(PropertyName = "TripLegId")]
        public string TripLegId { get; set; }
        public string Reason { get; set; }
       
        public string Username { get; set; }
    }


    /// <summary>
    /// Pick up entity.
    /// </summary>
    public class PickUP
    {
        public string Address { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Time { get; set; }
        public string City { get; set; }
        public string Type { get; set; }
        public string PickUpPhoneNumber { get; set; }
        /// <summary>
        /// Coordinates are strings and are written under these lower-case names.
        /// </summary>
        public string longitude { get; set; }
        public string latitude { get; set; }
    }
    /// <summary>
    /// Drop off entity.
    /// </summary>
    public class DropOff
    {
        public string Address { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Time { get; set; }
        public string City { get; set; }
        public string Type { get; set; }
        public string DropOffPhoneNumber { get; set; }
        public string longitude { get; set; }
        public string latitude { get; set; }
    }

    /// <summary>
    /// Driver trip.
    /// </summary>
    public class DriverTrip
    {
        
        public int TripLegId { get; set; }
        public string ReservationId { get; set; }
        public string FullReservationId { get; set; }
        public string RiderNumber { get; set; }
        public string DispatchNumber { get; set; }
        public string Rider { get; set; }
        public string Vehicle { get; set; }
        public bool WillCall { get; set; }
        public string LOS { get; set; }
        /// <summary>
        /// SQLHelper.InsertIntoTable reads only element 0 of PickUP and of DropOff, so both lists
        /// must hold at least one entry before a trip is saved as a favourite.
        /// </summary>
        public List<PickUP> PickUP { get; set; }
        public List<DropOff> DropOff { get; set; }

        public bool IsStarred { get; set; }
        /// <summary>
        /// Username scopes favourites, because SQLHelper selects and deletes stored trips by
        /// TripLegId together with this value.
        /// </summary>
        public string Username { get; set; }
    }

    /// <summary>
    /// Driver trip response.
    /// </summary>
    public class DriverTripResponse 
    {
        public string Vehicle { get; set; }
        /// <summary>
        /// Vehicle is given once for the whole response as well as on each DriverTrip.
        /// </summary>
        public List<DriverTrip> DriverTrips { get; set; }
        
    }
    /// <summary>
    /// driver trips entity.
    /// </summary>
    public class DriverTripsEntity
    {
        public int StatusCode { get; set; }
        public DriverTripResponse DriverTripResponse { get; set; }
        public int HasError { get; set; }
    }

    public class ProviderFollowTripEntity
    {
        public string MemberId { get; set; }
        /// <summary>
        /// The dates travel as strings, so their format is set by whoever fills them.
        /// </summary>
        public string DOB { get; set; }
        public string Zipcode { get; set; }
        public string DateOfService { get; set; }
    }

}

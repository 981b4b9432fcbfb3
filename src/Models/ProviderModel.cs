/*
 * Data shapes for provider and driver features: login request and reply, trip lists, member and
 * driver details, geocoding and route geometry, state lists and live driver locations. Replies
 * wrap their payload between an integer StatusCode and an integer HasError, so success is read
 * from numbers. Map geometry keeps latitude and longitude as double, but trip and tracking records
 * keep them as strings, so moving a value between the two needs parsing or formatting.
 * DriverLocationDetailsSignalR is the only type with code: a constructor that starts its point
 * list empty.
 */
using System;
using System.Collections.Generic;

namespace MeltaVo.Models
{

    /// <summary>
    /// result holds trip entries directly as a list, whereas ProviderTripResponseEntity nests them
    /// under ProviderTrips.
    /// </summary>
    public class ProviderFollowTripResponseEntity
    {
        public int StatusCode { get; set; }
        public List<ProviderMemberTripsEntity> result { get; set; }
        public int HasError { get; set; }
    }

    public class Northeast
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Southwest
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    /// <summary>
    /// Bounds uses Northeast and Southwest while Viewport uses Northeast2 and Southwest2. The
    /// shapes match but the types differ, so one cannot be assigned to the other without copying
    /// lat and lng.
    /// </summary>
    public class Bounds
    {
        public Northeast northeast { get; set; }
        public Southwest southwest { get; set; }
    }

    /// <summary>
    /// Distance and Duration also exist in MeltaVo.Models.MemberModel with the same fields, so
    /// importing both namespaces makes the bare names ambiguous.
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

    public class EndLocation
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class StartLocation
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }


    /// <summary>
    /// Distance2, Duration2, EndLocation2 and StartLocation2 repeat the fields of their unnumbered
    /// counterparts as separate types, so values do not convert between them implicitly.
    /// </summary>
    public class Distance2
    {
        public string text { get; set; }
        public int value { get; set; }
    }

    public class Duration2
    {
        public string text { get; set; }
        public int value { get; set; }
    }

    public class EndLocation2
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Polyline
    {
        public string points { get; set; }
    }

    public class StartLocation2
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }


    public class OverviewPolyline
    {
        public string points { get; set; }
    }

    public class AddressComponent
    {
        public string long_name { get; set; }
        public string short_name { get; set; }
        public List<string> types { get; set; }
    }

    public class Location
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }


    public class Northeast2
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Southwest2
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }

    public class Viewport
    {

        public Northeast2 northeast { get; set; }
        public Southwest2 southwest { get; set; }
    }

    /// <summary>
    /// results holds Result1 entries, not Result, which is the login payload below. status is a
    /// plain string with no enum to limit its values.
    /// </summary>
    public class GeoCodeJSONClass

    {
        public List<Result1> results { get; set; }
        public string status { get; set; }
    }

    public class VehicleList
    {
        public int VehicleId { get; set; }
        public string VehicleNo { get; set; }
        /// <summary>
        /// VIN and NumberPlate are object, so their runtime type depends on the deserializer and
        /// must be checked before use as text.
        /// </summary>
        public object VIN { get; set; }
        public object NumberPlate { get; set; }
        public string MakerName { get; set; }
        public string ModalName { get; set; }
    }

    public class Result
    {
        public string access_token { get; set; }
        public string role { get; set; }
        public string token_type { get; set; }
        /// <summary>
        /// expires_in is a string, so any arithmetic on the token lifetime needs parsing first.
        /// </summary>
        public string expires_in { get; set; }
        public bool ispasswordchanged { get; set; }
        public int Id { get; set; }
        public bool isActive { get; set; }
        /// <summary>
        /// These two are bool?, so an absent value stays null and differs from false, while
        /// isNotification and the other plain bools fall back to false.
        /// </summary>
        public bool? IsLocationServiceOn { get; set; }
        public bool? IsPushNotificationOn { get; set; }
        public bool isNotification { get; set; }
        public string UserName { get; set; }
        public List<VehicleList> vehicleList { get; set; }
        /// <summary>
        /// IsFirstTimeLogin is an int flag rather than a bool, unlike IsTermAndCondition beside it.
        /// </summary>
        public int IsFirstTimeLogin { get; set; }
        public bool IsTermAndCondition { get; set; }
        public string AppLogo { get; set; }
        public string TaskBarpicker { get; set; }
        public string Headerbuttonpicker { get; set; }

    }

    public class LoginResponseEntity
    {
        public int StatusCode { get; set; }
        public Result result { get; set; }
        public int HasError { get; set; }
    }

    public class LoginRequestEntity
    {
        /// <summary>
        /// The field names are lowercase, including grant_type, and with name-based serialization
        /// the names themselves become the keys.
        /// </summary>
        public string username { get; set; }
        public string password { get; set; }
        public string grant_type { get; set; }
    }

    public class DriverDetail
    {
        public string DriverName { get; set; }
        public string NumberPlate { get; set; }
        public string Vehicle { get; set; }
        public string DriverId { get; set; }
    }

    /// <summary>
    /// MemberDetail mixes one trip leg's pickup and drop-off data with the member's profile fields.
    /// It is reused by MemberDriverDetail and MemberProfileEntity, so don't assume every field is
    /// filled in either.
    /// </summary>
    public class MemberDetail
    {
        public int TripLegId { get; set; }
        public string ReservationId { get; set; }
        public string Rider { get; set; }
        public string MemberId { get; set; }
        public string FavMusicStation { get; set; }
        public string MemberContact { get; set; }
        public string Photo { get; set; }
        public string PUNotes { get; set; }
        public string DONotes { get; set; }
        public string Tags { get; set; }
        public string userName { get; set; }
        public string PickupAddress { get; set; }
        public string DropoffAddress { get; set; }
        public string PickupSate { get; set; }
        public string DropOffState { get; set; }
        public string PickUpZipcode { get; set; }
        public string DroppOffZipcode { get; set; }
        public string PickUpCity { get; set; }
        public string DropOffCity { get; set; }
        public string LOS { get; set; }
        public string vendor { get; set; }
        public string ReserVationNumber { get; set; }
        public string CallCenterNumber { get; set; }
        /// <summary>
        /// PickUpTime, DropOffTme and PickUPLongitude are spelled differently from PendingTrip2's
        /// PickupTime, DropOffTime and PickUpLongitude, so copying between the two must map fields
        /// by hand.
        /// </summary>
        public string PickUpTime { get; set; }
        public string DropOffTme { get; set; }
        public string PickUpLatitude { get; set; }
        public string PickUPLongitude { get; set; }
        public string DropOffLatitude { get; set; }
        public string DropOffLongitude { get; set; }
        public bool Willcall { get; set; }
        public string Status { get; set; }
        public string DateOfService { get; set; }
        /// <summary>
        /// The member's own profile (member detail reply); Image is a data URI "prefix,base64".
        /// </summary>
        public string Image { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string FavRadioStation { get; set; }
    }

    public class MemberDriverDetail
    {
        public DriverDetail DriverDetail { get; set; }
        public MemberDetail MemberDetail { get; set; }
    }

    public class DriverMemberInfoEntity
    {
        public int StatusCode { get; set; }
        public MemberDriverDetail MemberDriverDetail { get; set; }
        public int HasError { get; set; }
    }

    /// <summary>
    /// Lat and Long are strings, and DriverStatus is free text with no fixed set of values in this
    /// type.
    /// </summary>
    public class MyLocation
    {
        public string Lat { get; set; }
        public string Long { get; set; }
        public string DriverStatus { get; set; }
    }

    public class ProviderDetailEntity
    {
        public int StatusCode { get; set; }
        public ProviderDetail ProviderDetail { get; set; }
        public int HasError { get; set; }
    }

    public class ProviderTripResponseEntity
    {
        public int StatusCode { get; set; }
        public ProviderTrips ProviderTrips { get; set; }
        public int HasError { get; set; }
    }

    public class PastTrip
    {
        public int TripLegId { get; set; }
        public string DateOfService { get; set; }
        public string PickupAddress { get; set; }
        public string DropoffAddress { get; set; }
    }

    public class ProviderTrips
    {
        public List<ProviderMemberTripsEntity> CurrentTrips { get; set; }
        public List<ProviderMemberTripsEntity> PastTrips { get; set; }
    }

    /// <summary>
    /// Internal, so only code in this assembly can use it. Unlike most replies here, it has no
    /// HasError field.
    /// </summary>
    internal class ProviderUpdateResponseEntity
    {
        public int StatusCode { get; set; }
        public string Message { get; set; }
    }

    public class DriverTripDetailEntity
    {
        public int TripLegId { get; set; }
        public string ReservationId { get; set; }
        public string RiderNumber { get; set; }
        public string DispatchNumber { get; set; }
        public string DestNumber { get; set; }
        public string Rider { get; set; }
        public string Vehicle { get; set; }
        public string DriverName { get; set; }
        public string NumberPlate { get; set; }
        public string MemberUserName { get; set; }
        public string DriverId { get; set; }
        public string MemberId { get; set; }
        public string FavMusicStation { get; set; }
        public string MemberContact { get; set; }
        public string Photo { get; set; }
        public bool WillCall { get; set; }
        public string LOS { get; set; }
        public string PUNotes { get; set; }
        public string DONotes { get; set; }
        public string Tags { get; set; }
        /// <summary>
        /// PickUP and DropOff are lists, while the coordinates below are single string values, so
        /// nothing here ties a coordinate to a particular list entry.
        /// </summary>
        public List<PickUP> PickUP { get; set; }
        public List<DropOff> DropOff { get; set; }
        public string longitudePickUp { get; set; }
        public string latitudePickUp { get; set; }
        public string longitudeDropOff { get; set; }
        public string latitudeDropOff { get; set; }
        public string Username { get; set; }
    }

    public class MemberTripsEntity
    {
        public int TripLegId { get; set; }
        public string DateOfService { get; set; }
        public string PickupAddress { get; set; }
        public string DropoffAddress { get; set; }
        public string PUTime { get; set; }
        public string DOTime { get; set; }
        public string MemberName { get; set; }
      
    }

    /// <summary>
    /// Internal. The outcome is in user, a User with Succeeded and an error list, rather than in a
    /// HasError integer.
    /// </summary>
    internal class ProviderUserCreatedEntity
    {
        public int StatusCode { get; set; }
        public User user { get; set; }
    }

    public class User
    {
        public bool Succeeded { get; set; }
        public List<string> Errors { get; set; }
    }

    public class State
    {
        public string Text { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// states holds pairs of Text and Value strings. The lowercase property name differs from the
    /// PascalCase used by most replies here.
    /// </summary>
    public class ProviderStateReponseModel
    {
        public int StatusCode { get; set; }
        public List<State> states { get; set; }
    }

    /// <summary>
    /// One timestamped position. If CurrentTime is never set, it stays DateTime.MinValue.
    /// </summary>
    public class DriverLocationSignalR
    {
        public string Lat { get; set; }
        public string Long { get; set; }
     
        public DateTime CurrentTime { get; set; }
    }

    /// <summary>
    /// Groups many position samples for one trip leg and driver, with username, Token and
    /// MemberUsername carried alongside. TriplegId is long, while most other TripLegId fields are
    /// int.
    /// </summary>
    public class DriverLocationDetailsSignalR
    {
        public List<DriverLocationSignalR> driverLocationsDetails { get; set; }
        public long TriplegId { get; set; }
        public int DriverId { get; set; }
        public string DriverStatus { get; set; }
        public string username { get; set; }
        public string Token { get; set; }
        public string MemberUsername { get; set; }
        /// <summary>
        /// Starting the list empty lets callers add points right after construction without a null
        /// check. It can still become null if a deserializer or caller assigns null.
        /// </summary>
        public DriverLocationDetailsSignalR()
        {
            driverLocationsDetails = new List<DriverLocationSignalR>();
        }
    }

    /// <summary>
    /// Flat form of one tracking point: the identity fields of DriverLocationDetailsSignalR plus a
    /// single Lat, Long and CurrentTime. Status is an int here, where the grouped form uses a
    /// DriverStatus string.
    /// </summary>
    public class DriverLocationTrackHistory
    {
        public long TriplegId { get; set; }
        public int DriverId { get; set; }
        public string username { get; set; }
        public string Token { get; set; }
        public string MemberUsername { get; set; }

        public string Lat { get; set; }
        public string Long { get; set; }


        public DateTime CurrentTime { get; set; }
        public int Status { get; set; }

    }
}

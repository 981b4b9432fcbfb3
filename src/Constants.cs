/*
 * Central store of app-wide values: fixed strings for screen tags, roles, dialog words and trip
 * states, service and Google Maps URL templates, and many public static fields that screens read
 * and write to pass state to each other. Nearly every value is static, so one copy lives for the
 * whole process, and a change made by one screen is seen by every later reader.
 */
using MeltaVo.Models.RequestTrip;
using System.Collections.Generic;

namespace MeltaVo
{
    public class Constants
    {        
        /// <summary>
        /// Trip status names in a fixed order. readonly only stops the field being reassigned; any
        /// caller can still change the list itself.
        /// </summary>
        public static readonly List<string> lstEvents = new List<string>()
        {
            "Activated",
            "Driver En Route",
            "Pickup Arrive",
            "In Transit",
            "Complete",
            "Scheduled",
            "DropOffArrive",
            "Cancelled",
            "NoShow",
            "Missed"
        };
        
        /// <summary>
        /// Location kinds with explicit values starting at 1, so no member equals the default 0 of
        /// an unset int.
        /// </summary>
        public enum PickUpDropOffType
        {
            Facility = 1,
            MemberResidence = 2,
            Other = 3
        }

        /// <summary>
        /// These endpoints are plain static fields, not const, so code may reassign them at run
        /// time, and later reads see the new value.
        /// </summary>
        public static string baseURL = "https://reservations.example:96/api";
        
        public static string hubURL = "https://hub.example:92/";

        public static string ForgotPasswordUrl = "https://reservations.example/Account/ForgotPasswordApi";

        /// <summary>
        /// Shared flags, all false at start. Any screen may set or clear them, and nothing resets
        /// them automatically, so each one keeps its last value until code writes it again.
        /// </summary>
        public static bool isTermsAndConditionAccepted = false;
        public static bool isNotificationRecevied = false;
        public static bool isNotificationReceviedBackground = false;
        public static bool isMemberCreated = false;
        public static bool checkFingerPrint = false;
        public static bool isBackground = false;
        public static bool isNotificationBackground = false;
        public static bool isUpdatePassword = false;
        public static bool isFingerprintOnDevice = false;
        public static bool isRegisteredFingerprint = false;
        public static bool isNotificationRecevicedAlive = false;
        public static bool isRowEditable = false;
        public static bool isNoBackOnReviewYourTrip = false;
        public static bool isBackPressedOnAppointmentRoute = false;
        public static bool isSaveReviewTrips = false;
        public static bool isArrivalTimeFormDropOff = false;

        /// <summary>
        /// Scheme and host of Google's web APIs; every Google URL below starts with it.
        /// </summary>
        public static string strGoogleMapsHost = "https://maps.googleapis.com";
        public static string strGoogleServerKey= "YOUR_GOOGLE_SERVER_KEY";
        /// <summary>
        /// In these format templates {0} is the origin and {1} the destination, and the key is
        /// appended when the type initializes. For example, string.Format(strGoogleDirectionUrl,
        /// "40.1,-75.2", "40.3,-75.4") gives the host, then
        /// /maps/api/directions/json?origin=40.1,-75.2&amp;destination=40.3,-75.4&amp;key=, then
        /// strGoogleServerKey. Static initializers run in textual order, so strGoogleMapsHost and
        /// strGoogleServerKey must stay above these lines; otherwise they are still null here and
        /// drop out of the text.
        /// </summary>
        public static string strGoogleDirectionUrl = strGoogleMapsHost + "/maps/api/directions/json?origin={0}&destination={1}&key="+ Constants.strGoogleServerKey;
        public static string strGoogleDistancematrixUrl = strGoogleMapsHost + "/maps/api/distancematrix/json?units=imperial&origins={0}&destinations={1}&key="+ Constants.strGoogleServerKey;
        public static string strGooglePlaceAPILey = "YOUR_GOOGLE_PLACES_API_KEY";
        /// <summary>
        /// Unlike the templates above, this one takes the key as a third placeholder {2}, so the
        /// caller must pass it as the third format argument.
        /// </summary>
        public static string strGoogleDirectionUrlPolyLine = strGoogleMapsHost + "/maps/api/directions/json?origin={0}&destination={1}&key={2}";
        /// <summary>
        /// This property and the next are expression-bodied, so each read rebuilds them from the
        /// current strGoogleMapsHost, while the fields above keep the host they saw at
        /// initialization. They carry no query, so callers add the parameters.
        /// </summary>
        public static string strGoogleDirectionMatrix => strGoogleMapsHost + "/maps/api/distancematrix/json";
        public static string strPlaceCodeUrl => strGoogleMapsHost + "/maps/api/place/details/json";


        /// <summary>
        /// WCall is a const and is fixed at compile time, so this works even though WCall is
        /// declared further down.
        /// </summary>
        public static string WillCallValue = WCall;
        public static string Notification24Hours = "24 hour prior Reservation Notification";
        /// <summary>
        /// Fixed key and title strings. Code that writes a value under one of these and code that
        /// reads it back must use the same constant.
        /// </summary>
        public const string MemberRateDriverFragment = "MemberRateDriverFragment";
        public static string NotificationTitle = "NotificationTitle";
        public static string UserName = "UserName";
        public static string TripLegId = "TripLegId";
        /// <summary>
        /// Holds the latest Firebase messaging token; it is null until first assigned.
        /// </summary>
        public static string FCMToken { get; set; }
        public const string RateYourRide = "Rate Your Ride";
        public const string UpcomingReservation = "Upcoming Reservation";

        public const string TripRequestProcessed = "Trip Request Processed";
        public const string Settings = "SETTINGS";
        public const string Password = "Password";
        public const string Logout = "Logout";

        public static string past = "past";
        public static string current = "current";
        public static string TabDriverFragment = "TabDriverFragment";

        public const string RSERVATIONORDERDETAIL = "RESERVATION ORDER DETAIL";
        public const string RequestTripForReturnTrip = "RequestTripForReturnTrip";
        public const string RequestTripForReturnPickUpTimeTrip = "RequestTripForReturnPickUpTimeTrip";
        public const string RequestTripForReturnSelectPickUpTime = "RequestTripForReturnSelectPickUpTime";
        public const string RequestTripForReviewTripRequest = "RequestTripForReviewTripRequest";
        public const string RequestTripAppointmentDropoffRoute = "RequestTripAppointmentDropoffRoute";
        public const string RequestTripForPickUpTime = "RequestTripForPickUpTime";
        public const string MemberReservationOrderDetails = "MemberReservationOrderDetails";
        public const string RequestTrip = "REQUEST TRIP";
        public const string RequestTripMultiple = "RequestTripMultiple";
        public const string RequestTripCreateTag = "RequestTripCreateTag";
        public const string RequestTripAppointmentInfo = "RequestTripAppointmentInfo";
        public const string RequestTripAdditonalAppointment = "RequestTripAdditonalAppointment";
        public const string RequestTripAppointmentRoute = "RequestTripAppointmentRoute";
        public const string RequestTripFirst = "RequestTripFirst";
        public const string RequestTripForWalk = "RequestTripForWalk";
        public const string RequestTripForAssitantWalk = "RequestTripForAssitantWalk";
        public const string RequestTripForWheelChair = "RequestTripForWheelChair";
        public const string MemberTripViewFragment = "MemberTripViewFragment";
        public const string RequestTripForPickUpTimeTrip = "RequestTripForPickUpTimeTrip";
        public const string MyReservations = "My Reservations";
        public const string FIRST = "FIRST";
        public const string MemberTrackDriverFragment = "MemberTrackDriverFragment";
        public const string MemberTripCancellationFragment = "MemberTripCancellationFragment";
        public const string MemberEditProfileFragment = "MemberEditProfileFragment";
        public const string ChangePasswordFragment = "ChangePasswordFragment";

        public const string Driver = "Driver";
        public const string SubContractorDriver = "SubContractorDriver";
        public const string Member = "Member";
        public const string Provider = "Provider";

        /// <summary>
        /// Reply StatusCode of a successful call; the sign-in grant type; the form content-type header.
        /// </summary>
        public const int SUCCESS_RESULT = 200;
        public const string GRANT_TYPE = "password";
        public const string CONTENT_TYPE = "Content-Type";
        public const string APPLICATION_X_WWW_FORM_URLENCODED = "application/x-www-form-urlencoded";

        public const string alert = "Alert";
        public const string confirm = "Confirm";
        public const string cancel = "Cancel";
        public static string pending = "PENDING TRIPS";
        public const string ReservationTripAdapter = "ReservationTripAdapter";

        public const string WCall = "WCall";
        public static string tripAppointmentDate = string.Empty;

        public static string testStr = string.Empty;


        
        public static int cameraCheck = 0;
        /// <summary>
        /// Starts at 0, which is also a valid first row index, so this value alone cannot show that
        /// no row is being edited.
        /// </summary>
        public static int editRowIndex = 0;
        public static string imageValue = string.Empty;
        
        /// <summary>
        /// Map points that stay null until code assigns them, so readers must check for null before
        /// use.
        /// </summary>
        public static Android.Gms.Maps.Model.LatLng latlngPU;
        public static Android.Gms.Maps.Model.LatLng latlngDO;



    }

    /// <summary>
    /// Flat record of one trip leg. Pickup and drop-off are each split into address, state, zip,
    /// time, city, type, phone and coordinates, all strings, alongside Username.
    /// </summary>
    public class FavouriteTripDBModel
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
        public string PickUpAddress { get; set; }
        public string PickUpState { get; set; }
        public string PickUpZipCode { get; set; }
        public string PickUpTime { get; set; }
        public string PickUpCity { get; set; }
        public string PickUpType { get; set; }
        public string PickUpPhoneNumber { get; set; }
        public string PickUplongitude { get; set; }
        public string PickUplatitude { get; set; }
        public string DropOffAddress { get; set; }
        public string DropOffState { get; set; }
        public string DropOffZipCode { get; set; }
        public string DropOffTime { get; set; }
        public string DropOffCity { get; set; }
        public string DropOffType { get; set; }
        public string DropOffPhoneNumber { get; set; }
        public string DropOfflongitude { get; set; }
        public string DropOfflatitude { get; set; }
        public string Username { get; set; }
    }


}

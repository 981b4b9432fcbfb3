namespace MeltaVo.Models.RequestTrip
{
    public class TripDetails
    {
        /// <summary>
        /// Values of PendingTrip.PendingTripsStatus.
        /// </summary>
        public enum PendingTripsStatus
        {
            /// <summary>
            /// Starts at 1, so an unset 0 matches no member.
            /// </summary>
            Confirmed = 1,
            Pending = 2,
            UnPublish = 3
        }
    }
}

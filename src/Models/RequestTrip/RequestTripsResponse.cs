/*
 * Reply carrying a StatusCode, an int HasError flag and a TripId.
 */
namespace MeltaVo.Models.RequestTrip
{
    public  class RequestTripsResponse
    {
      public int StatusCode { get; set; }
      public int HasError { get; set; }
      public int TripId { get; set; }

    }
}

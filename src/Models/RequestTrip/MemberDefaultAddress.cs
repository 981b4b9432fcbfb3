/*
 * A member's stored default address and the reply that carries it; the reply holds a single
 * address, not a list. Coordinates are strings, so callers must parse them before using them as
 * numbers.
 */
namespace MeltaVo.Models.RequestTrip
{
    public class MemberDefaultAddress
    {
        public int AddressId { get; set; }
        public string PickupAddress { get; set; }
        public string AddressLine1 { get; set; }
        public string Apartment { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string latitude { get; set; }
        public string longitude { get; set; }
        public string ZipCode { get; set; }
    }

    public class MemberDefaultAddressResponse
    {
        public int StatusCode { get; set; }
        public MemberDefaultAddress MemberDefaultAddress { get; set; }
        public int HasError { get; set; }
    }
}

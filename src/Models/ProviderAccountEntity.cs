namespace MeltaVo.Models
{
    /// <summary>
    /// A provider's profile as the server sends it; StateId is the 1-based index of the state.
    /// </summary>
    public class ProviderDetail
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Phone { get; set; }
        public string Company { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public int StateId { get; set; }
        public string Zipcode { get; set; }
    }

    /// <summary>
    /// Request body of the provider sign-up and profile update.
    /// </summary>
    public class ProviderAccountEntity : ProviderDetail
    {
        public string Password { get; set; }
        public string Email { get; set; }
    }
}

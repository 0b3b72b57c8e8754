namespace PRINETOR.Freight.Model
{
    /// <summary>
    /// Postal address of a contact; the label getters of Contact build their lines from it.
    /// </summary>
    public class Address
    {
        public string BuildingName { get; set; }
        public string StreetAddress { get; set; }
        public string Suburb { get; set; }
        public string City { get; set; }
        public string PostCode { get; set; }
        public string CountryCode { get; set; }
        public string CountryName { get; set; }
    }
}

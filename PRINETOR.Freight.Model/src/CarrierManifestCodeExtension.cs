/*
 * Stores one named value, as FieldName and Value, scoped to a single site and carrier pair.
 */
namespace PRINETOR.Freight.Model
{
    public class CarrierManifestCodeExtension
    {
        public int Id { get; set; }
        public int SiteId { get; set; }
        public int CarrierId { get; set; }
        public string FieldName { get; set; }
        public string Value { get; set; }

    }
}

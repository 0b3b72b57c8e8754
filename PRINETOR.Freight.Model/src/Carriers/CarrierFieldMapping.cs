namespace PRINETOR.Freight.Model.Carriers
{
    /// <summary>
    /// Field mapping of a carrier, listed in Carrier.CarrierFieldMappings.
    /// </summary>
    public class CarrierFieldMapping
    {
    }
}

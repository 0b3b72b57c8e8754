/*
 * Shipment directions numbered 1 to 3 and serialized to JSON by name, e.g. INBOUND becomes
 * "INBOUND".
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PRINETOR.Freight.Model
{
    [DataContract]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ShipTypeEnum
    {
        OUTBOUND = 1,
        INBOUND = 2,
        THIRD_PARTY = 3
    }
}

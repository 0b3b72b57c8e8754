using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PRINETOR.Freight.Model
{
    /// <summary>
    /// Two-letter country codes; the name is what is stored and sent.
    /// </summary>
    [DataContract]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum CountryEnum
    {
        AU = 1
    }
}

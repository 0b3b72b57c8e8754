/*
 * Label size options numbered from 1 and written to JSON by name, so a default of 0 matches no
 * member.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PRINETOR.Freight.Model
{
    [DataContract]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum LabelSizeEnum
    {
        Landscape_100x175 = 1,
        Landscape_100X150 = 2
    }
}

/*
 * Exception reasons numbered from 1 and serialized to JSON by name; they share values with
 * LogExceptionEnumAdmin's first two members.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PRINETOR.Freight.Model
{
    [DataContract]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum LogExceptionEnum
    {
        Damaged_Parcel = 1,
        Unable_to_reprint_Label = 2
    }
}

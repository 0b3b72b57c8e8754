/*
 * Wider list of exception reasons whose first two members match LogExceptionEnum's values,
 * serialized to JSON by name.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PRINETOR.Freight.Model
{
    [DataContract]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum LogExceptionEnumAdmin
    {
		Damaged_Parcel = 1,
        Unable_to_reprint_Label = 2,
		Held_By_Custom=3,
        Not_arrived_at_Destination = 4,
		/// <summary>
		/// Value 5 is skipped, so a cast from 5 names no member.
		/// </summary>
		Not_arrived_at_Origin = 6,
        No_Data = 7
    }
}

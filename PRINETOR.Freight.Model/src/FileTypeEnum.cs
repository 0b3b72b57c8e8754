/*
 * Lists file types that are serialized to JSON as strings; each EnumMember value equals its member
 * name.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PRINETOR.Freight.Model
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum FileTypeEnum
    {
        [EnumMember(Value = "ERR")]
        ERR,
        [EnumMember(Value = "PDF")]
        PDF,
        [EnumMember(Value = "PNG")]
        PNG,
        [EnumMember(Value = "DOC")]
        DOC,
        /// <summary>
        /// ERR through DOC take 0 to 3 implicitly, while UKNOWN is pinned at 99.
        /// </summary>
        [EnumMember(Value = "UKNOWN")]
        UKNOWN = 99
    }
}

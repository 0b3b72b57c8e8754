using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PRINETOR.Freight.Model
{
    /// <summary>
    /// LabelType C# enumeration matching the LabelType table in ClientData.
    /// </summary>
    [DataContract]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum LabelTypeEnum
    {
        /// <summary>
        /// Values mirror LabelType table keys; JSON sends the name, so both number and name must
        /// stay stable.
        /// </summary>
        EPL_LP2844 = 1,
        EPL_INTERMEC = 2,
        ZPL_GK420D = 3,
        PNG = 4,
        PDF = 5,
        PDF_TO_PNG = 6
    }
}

using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PRINETOR.Freight.Model
{
    /// <summary>
    /// Return Condition C# enumeration matching the ReturnCondition table.
    /// </summary>
    [DataContract]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ReturnConditionEnum
    {
        /// <summary>
        /// Numbers mirror ReturnCondition table keys; starting at 1 leaves 0 undefined.
        /// </summary>
        NEW = 1,
        USED = 2,
        DAMAGED = 3
    }
}

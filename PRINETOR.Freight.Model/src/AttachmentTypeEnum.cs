using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PRINETOR.Freight.Model
{
    /// <summary>
    /// Attachment type C# enumeration matching the AttachmentType table in ClientData.
    /// </summary>
    [DataContract]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum AttachmentTypeEnum
    {
        /// <summary>
        /// Numeric values mirror table keys, so existing numbers must not change; JSON carries the
        /// member name instead, so renaming breaks stored or exchanged text.
        /// </summary>
        UNKNOWN = 0,
        COMMERICAL_INVOICE = 1,
        LABEL = 2
    }
}

/*
 * Connection states numbered 0 to 3 and written to JSON by name; Connecting is 0, so it is the
 * default value.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PRINETOR.Print.Model
{
    [DataContract]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ConnectionStateEnum
    {
        Connecting = 0,
        Connected = 1,
        Reconnecting = 2,
        Disconnected = 3
    }
}

/*
 * Page names with implicit values counting up from 0 in declaration order, so inserting or
 * reordering members changes the numbers behind existing values, while JSON carries names.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PRINETOR.Freight.Model
{
    [DataContract]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum PageNameEnum
    {
        CustomerAccounts,
        CarriersConfig,
        UserPermissions,
        ReportGroup,
        AccountGroup,
        LoadBalancers,
        ClientCarrierRate,
        CarrierRateFile,
        HubManagment,
        ShippingPort,
        ManualTrackingEvents,
 		CarrierZones,
		PrepaidAccount
    }
}

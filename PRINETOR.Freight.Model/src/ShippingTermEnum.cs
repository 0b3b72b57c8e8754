/*
 * Shipping terms where DDP is 0, which makes it the default.
 */
using System.ComponentModel.DataAnnotations;

namespace PRINETOR.Freight.Model
{
    public enum ShippingTermEnum
    {
        DDP = 0,
        DDU = 1,
    }
}

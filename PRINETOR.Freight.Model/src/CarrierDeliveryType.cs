/*
 * Holds the settings of one carrier delivery service: priority, signature and receiver-pays
 * duty/tax options, a document-only flag, and optional parcel size, weight and count limits. Two
 * enum properties read and write integer id fields by casting, so the int is what gets stored and
 * callers work with the enum. Both properties use the same Both/Yes/No enum.
 */
using System;
using Newtonsoft.Json;

namespace PRINETOR.Freight.Model
{
    public class CarrierDeliveryType
    { 
        public int CarrierDeliveryTypeId { get; set; }
        public int CarrierId { get; set; }
        public string DeliveryType { get; set; }
        public string Type { get; set; }
        public override string ToString()
        {
            // The label Type shows the DeliveryType value; the Type property itself is not
            // printed.
            return String.Format("CarrierDeliveryTypeId='{0}', CarrierId='{1}', Type='{2}'", CarrierDeliveryTypeId, CarrierId, DeliveryType);
        }

        public int Priority { get; set; }
        public int SignatureReqServiceId { get; set; }
        public SignatureReqServiceEnum SignatureReqService
        {
            // The cast does no range check, so an id outside 0 to 2 reads back as an unnamed enum
            // value instead of throwing.
            get { return (SignatureReqServiceEnum)SignatureReqServiceId; }
            set { SignatureReqServiceId = (int)value; }
        }
        public bool NoDeliveryMilestoneMsg { get; set; }
        public bool IsDocumentOnlyService { get; set; }
        public int? MaxItemsperConsignment { get; set; }
        public decimal? MaxParcelLength { get; set; }
        public decimal? MaxParcelHeight { get; set; }
        public decimal? MaxParcelWidth { get; set; }
        public decimal? MaxParcelWeight { get; set; }
        public decimal? MaxParcelCubic { get; set; }

        public int RootCarrierId { get; set; }
        public decimal? MaxParcelGirth { get; set; }
        public int ReceiverPayDutyTaxId { get; set; }
        public SignatureReqServiceEnum ReceiverPayDutyTax
        {
            get { return (SignatureReqServiceEnum)ReceiverPayDutyTaxId; }
            set { ReceiverPayDutyTaxId = (int)value; }
        }

        public string AUSortCode { get; set; }
        public string UKSortCode { get; set; }


        /// <summary>
        /// Both is 0, so a new instance whose id fields were never set reads as Both for each of
        /// the two enum properties.
        /// </summary>
        public enum SignatureReqServiceEnum
        {
            Both = 0,
            Yes = 1,
            No = 2
        }
        
    }
}

/*
 * Holds the settings of one freight carrier as a data model, plus the numeric code sets and small
 * helper types that go with it. Most coded settings are kept twice over: an int Id property is the
 * real store, and a paired enum property casts that int on read and writes the enum's number back
 * on set. Because both views share one field, setting either one changes the other. The
 * constructor fills the two lists and the MLCCarrier hub record, so callers can add to them at
 * once. The nested enums give the numbers stored in those Id fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using PRINETOR.Freight.Model.Carriers;

namespace PRINETOR.Freight.Model
{
    /// <summary>
    /// Only the validation attributes and computed read-only properties carry rules here;
    /// everything else is a plain get/set value that the caller fills and reads. A new instance has
    /// every int Id at 0, every bool false and every string null until it is set.
    /// </summary>
    public class Carrier
    {
        /// <summary>
        /// Creates the collections up front so SubCarriers.Add, ServiceTypes.Add or a write to
        /// MLCCarriers.HubName works on a new instance without a null check. CarrierFieldMappings
        /// is not set here, so it stays null until assigned.
        /// </summary>
        public Carrier()
        {
            SubCarriers = new List<Carrier>();
            ServiceTypes = new List<CarrierDeliveryType>();
            MLCCarriers = new MLCCarrier();
        }

        public int CarrierId { get; set; }
        public string Name { get; set; }
        public int RootCarrierId { get; set; }
        [DisplayName("Master Root Carrier")]
        public string RootCarrierName { get; set; }
        public decimal VFC { get; set; }
        [DisplayName("Status")]
        public bool IsActive { get; set; }
        public string LabelHeader { get; set; }
        
        /// <summary>
        /// The int is the stored value and the enum property below only casts it. A cast to an enum
        /// never checks that the number is a named member, so ServiceTypeId = 0 (the default) reads
        /// back as (ServiceTypeEnum)0, which has no name, and an unknown number from storage passes
        /// through unchanged rather than throwing.
        /// </summary>
        public int ServiceTypeId { get; set; }
        public ServiceTypeEnum ServiceType
        {
            get { return (ServiceTypeEnum)ServiceTypeId; }
            set { ServiceTypeId = (int)value; }
        }

        /// <summary>
        /// Same pattern as ServiceTypeId: the enum view reads and writes this int. The numbers come
        /// from ConsignmentTypeEnum, not from the carrier or manifest enums, so they can't be
        /// copied from CarrierTypeId.
        /// </summary>
        public int ConsignmentTypeId { get; set; }
        public ConsignmentTypeEnum ConsignmentType
        {
            get { return (ConsignmentTypeEnum)ConsignmentTypeId; }
            set { ConsignmentTypeId = (int)value; }
        }
        
        public int ManifestTypeId { get; set; }
        public ManifestTypeEnum ManifestType
        {
            get { return (ManifestTypeEnum)ManifestTypeId; }
            set { ManifestTypeId = (int)value; }
        }

        /// <summary>
        /// CarrierTypeId numbers are their own set. For example, Yamato is 82 here but 25 in
        /// CarrierGroupTypeEnum, so moving a value between these Id fields has to go by member name
        /// or a mapping, not by copying the int.
        /// </summary>
        public int CarrierTypeId { get; set; }
        public CarrierTypeEnum CarrierType
        {
            get { return (CarrierTypeEnum)CarrierTypeId; }
            set { CarrierTypeId = (int) value; }
        }

        public int ManifestPrintTypeId { get; set; }
        public ManifestPrintTypeEnum ManifestPrintType
        {
            get { return (ManifestPrintTypeEnum)ManifestPrintTypeId; }
            set { ManifestPrintTypeId = (int)value; }
        }

        public int CarrierGroupTypeId { get; set; }
        public CarrierGroupTypeEnum CarrierGroupType
        {
            get { return (CarrierGroupTypeEnum)CarrierGroupTypeId; }
            set { CarrierGroupTypeId = (int)value; }
        }
        
        public int LabelFormatTypeId { get; set; }
        public LabelFormatTypeEnum LabelFormatType
        {
            get { return (LabelFormatTypeEnum)LabelFormatTypeId; }
            set { LabelFormatTypeId = (int)value; }
        }
        
        public int CarrierSortationListId { get; set; }
        public string CarrierSortationListName { get; set; }
        
        /// <summary>
        /// StandardCarrierNameEnum is the one carrier code set here with a named zero (NotDefined),
        /// so a new Carrier reads StandardCarrierName as NotDefined instead of an unnamed value.
        /// </summary>
        public int StandardCarrierNameId { get; set; }
        public StandardCarrierNameEnum StandardCarrierName
        {
            get { return (StandardCarrierNameEnum)StandardCarrierNameId; }
            set { StandardCarrierNameId = (int)value; }
        }
        
        public int ConsignmentLength { get; set; }
        public int ManifestLength { get; set; }
        public string ManifestFileExtension { get; set; }
        public string XeroPurchaseCode { get; set; }
        public string XeroSaleCode { get; set; }
        public bool AutomatedPickups { get; set; }
        public string LogoPath { get; set; }
        public string PickupPhoneNumber { get; set; }
        public bool AutomatedManifesting { get; set; }
        public bool ShowOnManifestList { get; set; }
        public bool NoDeliveryMilestone { get; set; }
        /// <summary>
        /// Child carriers are held as full Carrier objects, so each one carries its own lists and
        /// its own MLCCarriers record too.
        /// </summary>
        public List<Carrier> SubCarriers { get; set; }
        public List<CarrierDeliveryType> ServiceTypes { get; set; }
        public string Description { get; set; }
        public string AliasName { get; set; }
        public string LabelText { get; set; }
        public bool IsRuralDestination { get; set; }
        public bool HidePricing { get; set; }
        /// <summary>
        /// DisplayName only supplies the label text. StringLength(50) is checked only when
        /// DataAnnotations validation runs, for example through Validator or model binding.
        /// Assigning a longer string directly is not blocked.
        /// </summary>
        [DisplayName("Customer Facing Display Name"), StringLength(50)]
        public string DisplayName { get; set; }
        public string TrackingUrl { get; set; }
        public string CardLeftEmail_CS { get; set; }
        public string ManifestEmailName { get; set; }
        [DisplayName("Attr1"), StringLength(100)]
        public string Attr1 { get; set; }
        [DisplayName("Codes Site"), StringLength(100)]
        public string Codes_Site { get; set; }
        [DisplayName("Codes Code1"), StringLength(100)]
        public string Codes_Code1 { get; set; }
        [DisplayName("Codes Code2"), StringLength(100)]
        public string Codes_Code2 { get; set; }
        public string ApiKey { get; set; }
        public string HubCode { get; set; }
        /// <summary>
        /// Not set by the constructor, unlike SubCarriers and ServiceTypes, so code that enumerates
        /// it must handle null.
        /// </summary>
        public List<CarrierFieldMapping> CarrierFieldMappings { get; set; }
        public bool IsMLCCarrier { get; set; }
        /// <summary>
        /// Filled by the constructor whether IsMLCCarrier is true or false. Its Country therefore
        /// starts at the AU default even on carriers that don't use it.
        /// </summary>
        public MLCCarrier MLCCarriers { get; set; }
        public bool AcceptMultiLanguage { get; set; }
        public bool IsSitesAvailble { get; set; }
        public string Codes_Code3 { get; set; }
        public string TinyLogoPath { get; set; }
        public bool AutomatedPickups_Connotes { get; set; }
        public string HubName { get; set; }
        public int CarrierHubId { get; set; }
        public int OwnerAccountId { get; set; }
        /// <summary>
        /// Computed from ServiceType on each read and has no setter. Every service type except
        /// DomesticBulk (3) gives true. For example, ServiceTypeId 1 gives true, ServiceTypeId 3
        /// gives false, and the default 0 also gives true.
        /// </summary>
        public bool HasTrackPaks { get { return ServiceType != Carrier.ServiceTypeEnum.DomesticBulk; } }
        public string OwnerAccountName { get; set; }
        public string NameWithCompany { get; set; }
        public DateTime CreatedAt { get; set; }
        public string UpdatedBy { get; set; }
        public DateTime UpdatedAt { get; set; }
        public bool IsCurrentAccount { get; set; }
        public string SequenceSource { get; set; }
        /// <summary>
        /// Nullable so that "no master sequencing site" is stored as null rather than as a 0 id.
        /// MasterSequencingSite is a separate string and is not derived from this id.
        /// </summary>
        public int? MasterSequencingSiteId { get; set; }
        public string MasterSequencingSite { get; set; }
        /// <summary>
        /// Compares the two ids on each read. CarrierId 42 with RootCarrierId 42 gives true, while
        /// CarrierId 42 with RootCarrierId 7 gives false. On a new instance both are 0, so it
        /// reports true until the ids are filled.
        /// </summary>
        public bool IsRootCarrier { get { return CarrierId == RootCarrierId; } }
        /// <summary>
        /// StringLength(10) is checked only by DataAnnotations validation. The property itself
        /// accepts any length.
        /// </summary>
        [StringLength(10)]
        public string ShortName { get; set; }
        public int ManifestSequenceLength { get; set; }
        public bool IsPostalService { get; set; }
        /// <summary>
        /// Unlike the carrier code enums, RatingDisplayGroupTypeEnum names 0 as OPEN. A carrier
        /// with no value set therefore reads as OPEN rather than as an unnamed value.
        /// </summary>
        public int RatingDisplayGroupTypeId { get; set; }  
        [DisplayName("Rating Display Group")]
        public RatingDisplayGroupTypeEnum RatingDisplayGroupType
        {
            get { return (RatingDisplayGroupTypeEnum)RatingDisplayGroupTypeId; }
            set { RatingDisplayGroupTypeId = (int)value; }
        }
        /// <summary>
        /// Defaults to 0, which reads as ManifestOutputTypeEnum.NONE. Values 1 to 3 pick EMAIL, FTP
        /// or both.
        /// </summary>
        public int ManifestOutputTypeId { get; set; }
        [DisplayName("Manifest Output Channel")]
        public ManifestOutputTypeEnum ManifestOutputType
        {
            get { return (ManifestOutputTypeEnum)ManifestOutputTypeId; }
            set { ManifestOutputTypeId = (int)value; }
        }        
        /// <summary>
        /// Defaults to 0, which reads as TrackingEmailTriggerTypeEnum.NONE. Only 1 (PICKUP_SCAN)
        /// and 2 (MANIFEST) are named triggers.
        /// </summary>
        public int TrackingEmailTriggerTypeId { get; set; }
        [DisplayName("Tracking Email Trigger")]
        public TrackingEmailTriggerTypeEnum TrackingEmailTriggerType
        {
            get { return (TrackingEmailTriggerTypeEnum)TrackingEmailTriggerTypeId; }
            set { TrackingEmailTriggerTypeId = (int)value; }
        }        
        public int PrimaryOwnerAccountId { get; set; }
        [DisplayName("Insurance Avaliable")]
        public bool InsuranceAvailable { get; set; }
        [DisplayName("Field 4 (Site)"), StringLength(100)]
        public string Codes_Code4 { get; set; }
        /// <summary>
        /// Nullable id kept alongside two separate strings, ShippingPort and ShippingPortCode. None
        /// of the three is derived from the others here.
        /// </summary>
        public int? ShippingPortId { get; set; }
        public string ShippingPort { get; set; }
        [DisplayName("Include In Trailer Release Scan")]
        public bool IncludeInTrailerReleaseScan { get; set; }
        public string ShippingPortCode { get; set; }
        public bool IsAutoManifest { get; set; }
        /// <summary>
        /// Defaults to 0, which reads as PudoCarrierTypeEnum.NONE. Like the other pairs, it is cast
        /// without a range check.
        /// </summary>
        public int PudoCarrierTypeId { get; set; }
        public PudoCarrierTypeEnum PudoCarrierType
        {
            get { return (PudoCarrierTypeEnum)PudoCarrierTypeId; }
            set { PudoCarrierTypeId = (int)value; }
        }
        [DisplayName("Codes Code5"), StringLength(100)]
        public string Codes_Code5 { get; set; }
        [DisplayName("Codes Code6"), StringLength(100)]
        public string Codes_Code6 { get; set; }

        /// <summary>
        /// Uses DataAnnotations' Display(Name=...) instead of the ComponentModel DisplayName used
        /// on the other properties. Code that reads only DisplayNameAttribute through reflection
        /// will not find this label.
        /// </summary>
        [Display(Name = "AirCity Mail_Type"), StringLength(100)]
        public string AirCityMailType { get; set; }

        /// <summary>
        /// Stored through CarrierGroupTypeId. The numbers are not contiguous (for example 1, then 6
        /// to 8, then 10), and there is no member for 0. Existing numbers must keep their values,
        /// because stored ids are cast straight back to these members.
        /// </summary>
        [Serializable]
        public enum CarrierGroupTypeEnum
        {
            AusPost = 1,
            Freightways = 6,
            GenericBulk = 7,
            GenericCourier = 8,
            PBCouriers = 10,
            Couriers_Please = 17,
            Yodel = 19,
            Usps = 20,
            Quantium = 22,
            GoSweetSpot = 23,
            TNT = 24,
            Yamato = 25,
            Omni_Amazon = 26,
            Generic_Returns_Carrier = 27

        }
        /// <summary>
        /// The stored CarrierTypeId maps to these members by number alone, so adding a member means
        /// taking the next unused number (146 is the highest here). Renumbering an existing member
        /// would silently change what every stored carrier reads as.
        /// </summary>
        [Serializable]
        public enum CarrierTypeEnum
        {
            AusPost = 1,
            GenericBulk = 7,
            GenericCourier = 8,
            PBCourierXml = 11,
            NZCouriers = 14,
            NZPost = 21,
            Yodel = 26,
            Usps = 27,
            Toll = 28,
            Quantium = 30,
            GoSweetSpot_NZ_Returns = 31,
            Omni_TNT = 32,
            Omni_Aramex = 33,
            Omni_NZPost = 34,
            Omni_Fastway = 35,
            Omni_NZPost_Returns = 36,
            B2C_Europe = 37,
            Omni_DTDC = 38,
            Omni_NZPostUnTracked = 39,
            Omni_DPD = 40,
            Omni_Fastway_Dynamic = 41,
            _4PX = 42,
            Fastway_Overlabel = 43,
            Omni_DHL = 44,
            Fastway_NZ = 45,
            B2C_USA = 46,
            Omni_DHL_Returns = 47,
            B2C_Europe_V2 = 48,
            B2C_Europe_Returns = 49,
            Omni_Easyship = 50,
            Omni_DHL_Manual = 51,
            Omni_Sherpa = 52,
            Omni_DHL_Domestic = 53,
            CouriersPlease_OverLabel = 54,
            Omni_Zoom2u = 55,
            Omni_DHL_V2 = 56,
            Omni_DHL_V2_Domestic = 57,
            AustPost_International = 58,
            Omni_SF_Express_Singapore = 59,
            Omni_SF_Express_HongKong = 60,
            Postmen_DHL = 61,
            Postmen_UPS = 62,
            Postmen_DHL_BreakBulk = 63,
            Omni_DHL_V2_Returns = 64,
            Postmen_DHL_Express = 65,
            Omni_DHL_Metro = 66,
            Omni_DHL_Direct_Returns = 67,
            Omni_SF_Express_Singapore_Returns = 68,
            Omni_SF_Express_HongKong_Returns = 69,
            CouriersPlease_Express = 70,
            ParcelPoint_Returns_Pickup = 71,
            Parcelpoint_Returns_Dropoff = 72,
            ParcelPoint_Outbound = 73,
            Canada_Post = 74,
            Canada_Post_Returns = 75,
            Omni_DHL_Express = 76,
            GoPeople = 77,
            BorderGuru = 78,
            SMSA = 79,
            Postmen_Fedex = 80,
            BorderGuru_Returns = 81,
            Yamato = 82,
            Omni_Amazon = 83,
            FGMail_Via_PELDERIX = 84,
            Omni_NinjaVan_Singapore = 85,
            Omni_NinjaVan_Malaysia = 86,
            EasyshipLeastCost = 87,
            Omni_Linex = 88,
            Omni_NinjaVan_Singapore_Returns = 89,
            Omni_NinjaVan_Malaysia_Returns = 90,
            Omni_Spring = 91,
            Fedex = 92,
            Omni_OSM_PA_Returns = 93,
            Omni_OSM_NV_Returns = 94,
            Roadie = 95,
            Postmen_Quantium = 96,
            PitneyBowes = 97,
            PitneyBowesReturns = 98,
            GTS = 99,
            ECargo_Israel = 100,
            EasyPost = 101,
            Omni_SF_Express_Macau = 102,
            Hubbed = 103,
            Toll_Priority = 104,
            eTower = 105,
            PSEExpress = 106,
            MercuryHub = 107,
            DHLeCommerceInternational = 108,
            Evri = 109,
            EvriReturns = 110,
            DHLeCommerceDomestic = 111,
            DHLeCommerce_Domestic_Return = 112,
            MIQExpress = 113,
            Postmen_SkyNet = 114,
            NZPostV2 = 115,
            AxleHire = 116,
            InterSoftReturn = 117,
            Generic_Returns_Carrier = 118,
            Starlink = 119,
            InterSoft_RoyalMail = 120,
            Coll8 = 121,
            DeliverE = 122,
            InterSoft_RoyalMail_CNE = 123,
            DHLV4Returns = 124,
            IntelComExpress = 125,
            DHLeCommerceDomesticINTL = 126,
            DHLV4 = 127,
            Spring_Back_Returns = 128,
            HappyReturns = 129,
            UPSDomestic = 130,
            MailAmericas = 131,
            AmazonLogistic = 132,
            Coll8Returns = 133,
            UPSDomesticReturns = 134,
            RedNA = 135,
            DHLParcel = 136,
            ProCarrier = 137,
            SmartTrack = 138,
            Dragonfly = 139,
            NZPostReturnV2 = 140,
            GLSEU = 141,
            GLS_EU_Returns = 142,
            GLSUSDomestic = 143,
            PitneyBowesInternational = 144,
            FedExV2 = 145,
            Omni_NinjaVan_Taiwan = 146
        }
        /// <summary>
        /// Source order does not follow the numbers. PBCourierXmlV2 = 27 sits between 8 and 18, and
        /// some numbers such as 29, 33, 53 and 55 are skipped. Only the assigned value counts when
        /// ManifestTypeId is cast.
        /// </summary>
        [Serializable]
        public enum ManifestTypeEnum
        {
            Freightways = 6,
            GenericBulk = 7,
            GenericCourier = 8,
            PBCourierXmlV2 = 27,
            CouriersPlease = 18,
            Omni_Import_Auspost_eParcel = 21,
            Omni_Import_Auspost_Untracked = 22,
            Omni_Import_Couriers_Please = 23,
            Internal_No_Output = 24,
            Omni_Import_PBT_Couriers = 25,
            Australia_Post_eParcel = 26,
            Yodel = 28,
            Usps = 30,
            Toll_IPEC = 31,
            Quantium = 32,
            GoSweetSpot_Api = 34,
            Omni_TNT = 35,
            Omni_Aramex = 36,
            Omni_NZPost = 37,
            Omni_Fastway = 38,
            Australia_Post_Returns = 39,
            Omni_NZPostUnTracked = 40,
            _4PX = 41,
            Fastway_Overlabel = 42,
            Omni_DHL = 43,
            B2C_Europe = 44, 
            B2C_USA=45,
            CouriersPlease_OverLabel = 46,
            Australia_Post_eParcelV2 = 47,
            Omni_DHL_Domestic = 48,
            Australia_Post_eParcelV3 = 49,
            AustPost_International = 50,
            Omni_DHL_V2_Domestic = 51,
            Australia_Post_eParcelV3_Returns = 52,
            Toll_IPEC_Seko = 54,
            B2C_Europe_Returns = 56,
            Omni_DHL_Direct_Returns = 57,
            Omni_SF_Express_Singapore_Returns = 58,
            Omni_SF_Express_HongKong_Returns = 59, 
            B2C_Europe_V2 = 60,
            CouriersPlease_Express = 61,
            Canada_Post = 62,
            Canada_Post_Returns = 63,
            Yamato=64,
            Omni_Amazon=65,
            PBCourierXml_Inbound = 66,
            Australia_Post_eParcel_Via_API = 68,
            Hubbed = 69,
            Toll_Priority = 70,
            eTower = 71,
            DHLeCommerceInternational = 72,
            DHLeCommerceDomestic = 73,
            DHLeCommerce_Domestic_Return = 74,
            NZPostV2 = 75,
            InterSoftReturn = 76,
            Generic_Returns_Carrier = 77,
            Toll_Priority_International = 78,
            Starlink = 79,
            InterSoft_RoyalMail = 80,
            Coll8 = 81,
            MercuryHub = 82,
            DHLeCommerceDomesticINTL = 83,
            DHLV4_Domestic = 84,
            DHLV4_International = 85,
            AmazonLogistic = 86,
            MIQExpress = 87,
            BansardIsrael = 88,
            ProCarrier = 89,
            GLSEU = 90
        }
        /// <summary>
        /// The trailing comma after the last member is allowed in C# enums. Values run from 1 to 80
        /// with gaps, and there is no member for 0.
        /// </summary>
        [Serializable]
        public enum ConsignmentTypeEnum
        {
            AusPost = 1,
            Freightways = 6,
            GenericBulk = 7,
            GenericCourier = 8,
            PBCourierXml = 11,
            CouriersPlease = 20,
            Yodel = 22,
            Usps = 23,
            Toll_IPEC = 24,
            AusPost_BPA = 26,
            Quantium = 27,
            GoSweetSpot_Api = 28,
            AustPostV2 = 30,
            Omni_TNT = 31,
            Omni_NZPost = 32,
            Omni_Fastway = 33,
            Omni_NZPostUnTracked = 34,
            Hermes = 35,
            AustPostV3 = 36,
            _4PX = 37,
            Parcelpoint_Returns_Dropoff = 38,
            Yamato = 39,
            Omni_Amazon =40,
            Omni_Linex = 41,
            Omni_Spring = 42,
            Fedex = 43,
            GenericCourier3DigitSuffix = 44,
            AustPostV2API = 45,
            AustPostV3API = 46,
            EasyPost = 47,
            eTower = 48,
            DHLeCommerceInternational = 49,
            BorderGuruHermes = 50,
            BorderGuruHermesReturn = 51,
            DHLeCommerceDomestic = 52,
            DHLeCommerce_Domestic_Return = 53,
            MIQExpress = 54,
            Toll_Priority = 55,
            NZPostV2 = 56,
            Generic_Returns_Carrier = 57,
            MercuryHub_Landmark = 58,
            MercuryHub_Landmark_Seko = 59,
            Starlink = 60,
            Coll8 = 61,
            DHLV4Returns = 62,
            IntelComExpress = 63,
            DHLeCommerceDomesticINTL = 64,
            Hubbed = 65,
            DHLV4_Domestic = 66,
            HappyReturns = 67,
            UPSDomestic = 68,
            MailAmericas = 69,
            AmazonLogistic = 70,
            Coll8Returns = 71,
            UPSDomesticReturns = 72,
            DHLV4_International = 73,
            RedNA = 74,
            ProCarrier = 75,
            SmartTrackReturn = 76,
            NZPostReturnV2 = 77,
            GLSUSDomestic = 78,
            PitneyBowesInternational=79,
            FedExV2 = 80,
        }
        /// <summary>
        /// Only four named values, 1, 2, 5 and 6, so any other ManifestPrintTypeId casts to an
        /// unnamed value.
        /// </summary>
        [Serializable]
        public enum ManifestPrintTypeEnum
        {
            GenericCourier = 1,
            GenericBulk = 2,
            PBT_Couriers = 5,
            GenericInternational = 6
            
        }
        /// <summary>
        /// Numbered from 1, so default(PBTWW_ReportEnum), which is 0, names no report. No property
        /// of Carrier stores it.
        /// </summary>
        [Serializable]
        public enum PBTWW_ReportEnum
        {
            PBT_Detailed = 1,
            PBT_Invoice_Summary = 2,
            PBT_CRM = 3,
            PBT_PL = 4
        }
        /// <summary>
        /// The numbers here are also what OmniLabelFormatTypeEnum reuses for its members, so
        /// changing GenericCourier (1) or Omni_AddressLabel (39) changes that enum as well.
        /// </summary>
        [Serializable]
        public enum LabelFormatTypeEnum
        {
            GenericCourier = 1,
            GenericBulk = 2,
            AusPost = 3,
            Freightways = 6,
            GenericAddressLabel = 10,
            GenericNoBarcode = 14,
            CN22 = 15,
            PBT2D = 16,
            Omni_CouriersPlease = 17,
            Omni_AusPost = 18,
            Omni_AusPost_BPA = 19,
            Omni_AusPost_PBTCouriers = 20,
            Omni_Freightways = 22,
            Yodel = 23,
            Usps = 24,
            Toll_IPEC = 26,
            Omni_Toll_IPEC = 27,
            Omni_AustPost_BPA_2D = 28,
            Quantium=29,
            GoSweetSpot_Api_Download= 30,
            AustPostV2= 31,
            Omni_TNT = 32,
            Omni_Aramex = 33,
            Omni_NZPost = 34,
            Omni_AusPost_Returns = 35,
            Omni_Fastway = 36,
            Omni_NZPost_Returns = 37,
            Omni_NZPostUnTracked = 38,
            Omni_AddressLabel = 39,
            Omni_DTDC = 40,
            Omni_DPD = 41,
            Omni_Fastway_Dynamic = 42,
            Omni_Generic = 43,
            China_Export = 44,
            Fastway_Overlabel = 45,
            Omni_DHL = 46,
            Omni_DHL_Returns = 47,
            B2C_Europe_V2 = 48,
            B2C_Europe_Returns = 49,
            Omni_Easyship = 50,
            CourierPlease_OverLabel = 51,
            CourrierPlease_PBT = 52,
            CourrierPlease_NZPost = 53,
            AustPostV3 = 54,
            Omni_AustPostV3_Returns = 55,
            Omni_DHL_V2 = 56,
            Omni_DHL_V2_Domestic = 57,
            Omni_SF_Express_Singapore = 58,
            Omni_SF_Express_HongKong = 59,
            Postmen_DHL = 60,
            Postmen_UPS = 61,
            Generic_SSCC = 62,
            Omni_DHL_V2_Returns = 63,
            Postmen_DHL_Express = 64,
            Omni_DHL_Metro = 65,
            Omni_DHL_Direct_Returns = 66,
            Omni_SF_Express_Singapore_SimplyPost = 67,
            ParcelPoint_Outbound = 68,
            Canada_Post = 69,
            Canada_Post_Returns = 70,
            Omni_DHL_Express = 71,
            GoPeople = 72,
            ParcelPoint_Returns = 73,
            BorderGuru = 74,
            SMSA = 75,
            Postmen_Fedex = 76,
            BorderGuru_Returns = 77,
            Yamato = 78,
            Omni_Amazon = 79,
            PBTCourier_Inbound = 80,
            FGMail_Via_PELDERIX = 81,
            Omni_NinjaVan_Singapore = 82,
            Omni_NinjaVan_Malaysia = 83,
            Omni_Linex = 84,
            InvoiceLabel = 85,
            Omni_Spring = 86,
            Fedex = 87,
            Omni_OSM_Returns = 88,
            Roadie = 89,
            Postmen_Quantium = 90,
            PitneyBowes = 91,
            Omni_AusPost_API = 92,
            PitneyBowesReturns = 93,
            EasyPost = 94,
            GTS =95,
            Omni_AusPost_V3_API = 96,
            Toll_Priority = 97,
            eTower = 98,
            PSEExpress = 99,
            MercuryHub = 100,
            DHLeCommerceInternational = 101,
            Evri = 102,
            EvriReturns = 103,
            DHLeCommerceDomestic = 104,
            DHLeCommerce_Domestic_Return = 105,
            MIQExpress = 106,
            Postmen_SkyNet = 107,
            NZPostV2 = 108,
            AxleHire = 109,
            InterSoftReturn = 110,
            Generic_Returns_Carrier = 111,
            Starlink = 112,
            InterSoft_RoyalMail = 113,
            Coll8 = 114,
            InterSoft_RoyalMail_CNE = 115,
            DHLV4Returns = 116,
            IntelComExpress = 117,
            DHLeCommerceDomesticINTL = 118,
            Hubbed = 119,
            Ecargo = 120,
            DeliverE = 121,
            DHLV4 = 122,
            Spring_Back_Returns = 123,
            HappyReturns = 124,
            UPS = 125,
            MailAmericas = 126,
            AmazonLogistic = 127,
            Coll8Returns = 128,
            UPSDomesticReturns = 129,
            RedNA = 130,
            DHLParcel = 131,
            ProCarrier = 132,
            Australia_Post_International = 133,
            SmartTrack = 134,
            NZPostReturnV2 = 135,
            GLSEU = 136,
            GLS_EU_Returns = 137,                 
            GLSUSDomestic = 138,
            PitneyBowesInternational = 139,
            FedExV2 = 140,
            UPS_MI_Via_UBI = 141
        }
        /// <summary>
        /// Several names repeat the carrier enums with different numbers. For example, Yamato is 31
        /// here, 78 in LabelFormatTypeEnum and 39 in ConsignmentTypeEnum. Treat each enum's numbers
        /// as separate.
        /// </summary>
        [Serializable]
        public enum StandardCarrierNameEnum
        {
            NotDefined=0,
            AusPost=1,
            PBCouriers = 2,
            DHL = 3,
            DHL_Returns = 4,
            NZPost = 5,
            Yodel = 6,
            Usps = 7,
            Quantium = 8,
            TNT = 9,
            Aramex = 10,
            Fastway = 11,
            NZPost_Returns = 12,
            B2C = 13,
            DTDC=14,
            DPD = 15,
            Fastway_Dynamic = 16,
            _4PX=17,
            Easyship =18,
            Sherpa=19,
            CouriersPlease=20,
            IBC = 21,
            Postmen=22,
            Hermes=23,
            GoSweetSpot_NZ_Returns=24,
            AddressLabel=25,
            Canada_Post=26,
            Canada_Post_Returns=27,
            GoPeople = 28,
            BorderGuru=29,
            SMSA = 30,
            Yamato=31,
            Omni_Amazon=32,
            FGMail_Via_PELDERIX=33,
            Linex=34,
            Spring=35,
            Fedex=36,
            Roadie = 37,
            PitneyBowes=38,
            PitneyBowesReturns=39,
            GTS = 40,
            Hubbed = 41,
            Toll_Priority = 42,
            B2C_Returns=43,
            eTower = 44,
            PSEExpress = 45,
            MercuryHub = 46,
            DHLV4=47,
            Evri = 48,
            EasyPost=49,
            /// <summary>
            /// The numbering steps from 49 straight to 52, so 50 and 51 have no member and cast to
            /// unnamed values.
            /// </summary>
            NinjaVan = 52,
            MIQExpress = 53,
            NZPostV2 = 54,
            InterSoftReturn = 55,
            Starlink = 56,
            Dragonfly = 57,
            InterSoft = 58,
            Coll8 = 59,
            DeliverE = 60,
            IntelComExpress = 61,
            HappyReturns = 62,
            UPS = 63,
            MailAmericas = 64,
            AmazonLogistic = 65,
            BansardIsrael = 66,
            Ecargo = 67,
            RedNA = 68,
            DHLParcel = 69,
            ProCarrier = 70,
            CouriersPlease_Dynamic = 71,
            SmartTrack = 72,
            NZPostReturnV2 = 73,
            BorderGuruHermes_Returns = 74,        
            GLSEU = 75,
            GLSUSDomestic = 76,
            SpringBackReturns = 77,
            PitneyBowesInternational=78,
            FedExV2 = 79,
        }
        /// <summary>
        /// EMAIL_AND_FTP (3) equals EMAIL (1) | FTP (2) numerically, but the enum has no Flags
        /// attribute. Each of the four values is therefore handled as a separate choice, and
        /// ToString of 3 gives EMAIL_AND_FTP by its own name.
        /// </summary>
        [Serializable]
        public enum ManifestOutputTypeEnum
        {
            NONE = 0,
            EMAIL = 1,
            FTP = 2,
            EMAIL_AND_FTP = 3,
        }
        /// <summary>
        /// OPEN is 0, so it is what every new carrier and any unset RatingDisplayGroupTypeId
        /// resolve to.
        /// </summary>
        [Serializable]
        public enum RatingDisplayGroupTypeEnum
        {
            OPEN = 0,
            LEAST_COST_ROUTING = 1,           
        }
        /// <summary>
        /// NONE is 0 and is the default. The two triggers are separate choices, not combinable
        /// bits.
        /// </summary>
        [Serializable]
        public enum TrackingEmailTriggerTypeEnum
        {
            NONE = 0,
            PICKUP_SCAN = 1,
            MANIFEST = 2,           
        }
        /// <summary>
        /// Each member takes its number from LabelFormatTypeEnum: Omni_AddressLabel is 39 and
        /// Milator_Generic is 1. Casting between the two enums therefore keeps the same label
        /// format, and None is the only value here with no LabelFormatTypeEnum counterpart.
        /// </summary>
        [Serializable]
        public enum OmniLabelFormatTypeEnum
        {
            None = 0,
            Omni_AddressLabel = LabelFormatTypeEnum.Omni_AddressLabel,
            Milator_Generic = LabelFormatTypeEnum.GenericCourier
        }
        /// <summary>
        /// NONE (0) is the default, so a carrier that has not been set up for pick-up and drop-off
        /// reads as NONE.
        /// </summary>
        [Serializable]
        public enum PudoCarrierTypeEnum
        {
            NONE = 0,
            Hubbed = 1,
            ParcelPoint = 2,
            BorderGuruHermes = 3,
            HappyReturns = 4,
            Coll8Returns = 5,
            Hubbed_FailedDelivery = 6
        }
        /// <summary>
        /// Backs ServiceType and, through it, HasTrackPaks, where only DomesticBulk (3) turns track
        /// paks off.
        /// </summary>
        public enum ServiceTypeEnum
        {
            DomesticCourier = 1,
            PointToPoint = 2,
            DomesticBulk = 3,
            InternationalCourier = 4,
            InternationalBulk = 5,
            DomesticCourierFreightForward = 6,
            DomesticBulkFreightForward = 7
        }

        /// <summary>
        /// Numbered from 1, so 0 is not a member. MLCCarrier's getter maps a stored 0 to
        /// Site_Address.
        /// </summary>
        [Serializable]
        public enum OutboundAddressesEnum
        {
            Hub_Address = 1,
            Site_Address = 2
        }

        /// <summary>
        /// Hub address and contact details tied to a carrier by CarrierId and RootCarrierId.
        /// Required and StringLength are checked only when DataAnnotations validation runs.
        /// </summary>
        public class MLCCarrier
        {
            public MLCCarrier()
            {
                // Enum ToString returns the member name, so Country starts as the two-letter text
                // "AU". This fits the StringLength(2) limit on Country.
                Country = CountryEnum.AU.ToString();
            }

            public int Id { get; set; }
            public int CarrierId { get; set; }
            public int RootCarrierId { get; set; }

            [DisplayName("Hub Name"), Required]
            public string HubName { get; set; }
            [DisplayName("Building Name")]
            public string Building { get; set; }
            [DisplayName("Street Address")]
            public string Address { get; set; }
            [DisplayName("Suburb"), Required]
            public string Suburb { get; set; }
            [DisplayName("State/City"), Required]
            public string Town { get; set; }
            [DisplayName("Post Code"), Required]
            public string PostalCode { get; set; }
            [DisplayName("Country"), StringLength(2), Required]
            public string Country { get; set; }
            [DisplayName("Contact Person")]
            public string ContactName { get; set; }
            [DisplayName("Phone Number")]
            public string ContactPhone { get; set; }
            [DisplayName("Email")]
            public string ContactEmail { get; set; }
            /// <summary>
            /// The Range rule rejects the default 0, so a new MLCCarrier fails validation until an
            /// outbound address is chosen. This holds even though OutboundAddressType already reads
            /// as Site_Address.
            /// </summary>
            [Range(1, int.MaxValue, ErrorMessage = "Select Outbound Address")]
            public int OutboundAddressTypeId { get; set; }
            /// <summary>
            /// The getter treats 0 as Site_Address and casts any other number. Id 1 reads
            /// Hub_Address and id 0 reads Site_Address. Setting Site_Address stores 2, not 0, which
            /// then passes the Range check.
            /// </summary>
            public OutboundAddressesEnum OutboundAddressType
            {
                get { return OutboundAddressTypeId == 0 ? OutboundAddressesEnum.Site_Address : (OutboundAddressesEnum)OutboundAddressTypeId; }
                set { OutboundAddressTypeId = (int)value; }
            }
            [DisplayName("RatingCode")]
            public string RatingCode { get; set; }
        }

        /// <summary>
        /// Holds a site, carrier and manifest output choice as raw ints. ManifestOutputTypeId here
        /// is a plain int with no enum view.
        /// </summary>
        public class CarrierAndSiteByVesselAndManifestType
        {
            public int SiteId { get; set; }
            public int CarrierId { get; set; }
            public int ManifestOutputTypeId { get; set; }
        }
        /// <summary>
        /// Pairs a site and carrier with a consignment number string. No field is checked or
        /// derived here.
        /// </summary>
        public class CarrierWithConnoteNumber
        {
            public int SiteId { get; set; }
            public int CarrierId { get; set; }
            public string CarrierConsignmentNumber { get; set; }
        }
        /// <summary>
        /// An id and name pair used as a simple list item. Nothing ties Id to
        /// StandardCarrierNameEnum within this class.
        /// </summary>
        public class StandardCarrierNameEnumModel
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }
        /// <summary>
        /// Holds only a carrier's id and name, a small subset of Carrier's fields, with no link
        /// back to a Carrier instance.
        /// </summary>
        public class FeedbackCarrier
        {
            public int CarrierId { get; set; }
            public string Name { get; set; }
        }
    }
}

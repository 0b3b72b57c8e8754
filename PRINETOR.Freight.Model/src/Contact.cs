/*
 * Holds a delivery location's contact details and its Address, and formats them into address
 * strings for labels and display. The Label_* getters collect upper-cased lines in a list and join
 * them with AppendLine, and their NZ branches decide how suburb, city and postcode share lines.
 * Several getters blank ContactPerson when it equals Name, and that write stays on the object, so
 * reading one label changes what ContactPerson holds for later reads. Most formatters catch any
 * exception and return an empty string. Label_1Line and Label_1Line_With_Postcode have no catch,
 * so they need a non-null Address.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;

namespace PRINETOR.Freight.Model
{
    public class Contact
    { 
        /// <summary>
        /// Timestamps start at UTC now and Address starts as an empty object, so the formatters see
        /// a non-null Address unless a caller later sets it to null.
        /// </summary>
        public Contact()
        {
            this.Id = 0;
            this.CreatedAt = DateTime.UtcNow;
            this.UpdatedAt = DateTime.UtcNow;
            this.Address = new Address();
        }
         
        [DisplayName("Location Id")]
        public int Id { get; set; }
             
        [DisplayName("Client Id")]
        public int ClientId { get; set; }
        
        [DisplayName("Client Location Code")]
        [StringLength(20)]
        public string ClientLocationCode { get; set; }
   
        [DisplayName("Name")]
        [Required]
        [StringLength(50)]
        public string Name { get; set; }
  
        /// <summary>
        /// The formatters below read this object; when it is null, the guarded getters return an
        /// empty string.
        /// </summary>
        public Address Address { get; set; }  
  
        [DisplayName("Email")]
        [StringLength(200)]
        public string Email { get; set; }
  
        [DisplayName("Contact Person")]
        [StringLength(50)]
        public string ContactPerson { get; set; }
  
        [DisplayName("Phone Number")]
        [StringLength(50)]
        public string PhoneNumber { get; set; }
  
        [DisplayName("Created At")]
        public DateTime CreatedAt { get; set; }
  
        [DisplayName("Updated By")]
        [StringLength(50)]
        public string UpdatedBy { get; set; }
  
        [DisplayName("Updated At")]
        public DateTime UpdatedAt { get; set; }
  
        [DisplayName("One Off Address")]
        public bool OneOffAddress { get; set; }
  
        [DisplayName("Is Rural")]
        public bool IsRural { get; set; }
  
        [DisplayName("Delivery Instructions")]
        [StringLength(120)]
        public string DeliveryInstructions { get; set; }
  
        [DisplayName("Send Tracking Email")]
        public bool SendTrackingEmail { get; set; }
  
        [DisplayName("Is Account Site")]
        public bool IsAccountSite { get; set; }
  
        [DisplayName("Cost Centre Id")]
        public int CostCentreId { get; set; }
  
        [DisplayName("Explicit Not Rural")]
        public bool ExplicitNotRural { get; set; }
  
        [DisplayName("Site Id")]
        public int? SiteId { get; set; }
  
        public string RecipientTaxId { get; set; }

        public string MultipleReceiversEmail { get; set; }

        /// <summary>
        /// Builds a multi-line label: name, an ATTN or PH line, building, street, then locality
        /// lines and, outside NZ, the country. Example for NZ: Name Acme, ContactPerson Jo,
        /// PhoneNumber 021, no building, street 1 Main St, suburb Mt Eden, city Auckland, postcode
        /// 1024 gives ACME / ATTN: JO (021) / 1 MAIN ST / MT EDEN / AUCKLAND, 1024. With a building
        /// as well, four lines already exist, so the locality collapses to MT EDEN, AUCKLAND, 1024
        /// on one line.
        /// </summary>
        [JsonIgnore]
        public string Label_DeliveryAddress
        {
            get
            {
                try
                {
                    if (this.Address == null)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        List<string> AddressLines = new List<string>();
                        if (!string.IsNullOrEmpty(this.Name))
                        { AddressLines.Add(this.Name.Trim().ToUpper()); }

                        // Stops the ATTN line from repeating the name. This assigns the field, and
                        // a null ContactPerson with a null Name also becomes an empty string.
                        if (this.ContactPerson == this.Name)
                        {
                            this.ContactPerson = string.Empty;
                        }

                        // If both fields are set, the result is ATTN: PERSON (PHONE). If only the
                        // person is set, it is ATTN: PERSON. If only the phone is set, it is PH:
                        // PHONE. If neither is set, no line is added.
                        if (!string.IsNullOrEmpty(ContactPerson) && !string.IsNullOrEmpty(this.PhoneNumber))
                        { AddressLines.Add("ATTN: " + this.TrimAndUpper(ContactPerson) + " (" + this.TrimAndUpper(PhoneNumber) + ")"); }
                        else if (!string.IsNullOrEmpty(ContactPerson))
                        { AddressLines.Add("ATTN: " + this.TrimAndUpper(ContactPerson)); }
                        else if (!string.IsNullOrEmpty(PhoneNumber))
                        { AddressLines.Add("PH: " + this.TrimAndUpper(PhoneNumber)); }

                        if (!string.IsNullOrEmpty(this.Address.BuildingName))
                        { AddressLines.Add(this.Address.BuildingName.Trim().ToUpper()); }
                        if (!string.IsNullOrEmpty(this.Address.StreetAddress))
                        { AddressLines.Add(this.Address.StreetAddress.Trim().ToUpper()); }
                        // The comparison is exact and case-sensitive, so nz or a null CountryCode
                        // takes the non-NZ branch.
                        if (this.Address.CountryCode == "NZ")
                        {
                            // Counting lines at this point folds the locality into one line when
                            // name, contact, building and street have already used four. When
                            // suburb equals city, the else branch prints it once followed by the
                            // postcode.
                            if (AddressLines.Count >= 4 && this.Address.Suburb != this.Address.City)
                            {
                                AddressLines.Add(this.Address.Suburb.Trim().ToUpper() + ", " + this.Address.City.Trim().ToUpper() + ", " + (this.Address.PostCode ?? "").Trim().ToUpper());
                            }
                            else if (this.Address.Suburb != this.Address.City)
                            {
                                AddressLines.Add(this.Address.Suburb.Trim().ToUpper());
                                AddressLines.Add(this.Address.City.Trim().ToUpper() + ", " + (this.Address.PostCode ?? "").Trim().ToUpper());
                            }
                            else
                            {
                                AddressLines.Add(this.Address.Suburb.Trim().ToUpper() + ", " + (this.Address.PostCode ?? "").Trim().ToUpper());
                            }
                        }
                        else
                        {
                            // Suburb goes in as stored, without trimming or upper-casing, while
                            // city and postcode are trimmed and upper-cased.
                            AddressLines.Add(this.Address.Suburb + ", " + (this.Address.City ?? "").Trim().ToUpper() + ", " + (this.Address.PostCode ?? "").Trim().ToUpper());
                        }
                        // A null CountryName throws here, and the catch below then turns the whole
                        // label into an empty string.
                        if (this.Address.CountryCode != "NZ")
                        {
                            AddressLines.Add(this.Address.CountryName.Trim().ToUpper());
                        }

                        // AppendLine adds Environment.NewLine after every line, so the result ends
                        // with a trailing newline.
                        StringBuilder sb = new StringBuilder();
                        foreach (var Line in AddressLines)
                        {
                            sb.AppendLine(Line);
                        }

                        return sb.ToString();
                    }
                }
                catch
                {
                    // Any failure, such as a null Suburb or City in the NZ branch, discards the
                    // partial lines and returns an empty string.
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Same as Label_DeliveryAddress except for how postcodes are joined. When the NZ locality
        /// takes its own lines, the city or suburb is separated from the postcode by a space rather
        /// than a comma, and the non-NZ line reads Suburb, CITY PC. The four-line NZ case still
        /// uses commas.
        /// </summary>
        [JsonIgnore]
        public string Label_DeliveryAddress_WithPostCode
        {
            get
            {
                try
                {
                    if (this.Address == null)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        List<string> AddressLines = new List<string>();
                        if (!string.IsNullOrEmpty(this.Name))
                        { AddressLines.Add(this.Name.Trim().ToUpper()); }

                        if (this.ContactPerson == this.Name)
                        {
                            this.ContactPerson = string.Empty;
                        }

                        if (!string.IsNullOrEmpty(ContactPerson) && !string.IsNullOrEmpty(this.PhoneNumber))
                        { AddressLines.Add("ATTN: " + this.TrimAndUpper(ContactPerson) + " (" + this.TrimAndUpper(PhoneNumber) + ")"); }
                        else if (!string.IsNullOrEmpty(ContactPerson))
                        { AddressLines.Add("ATTN: " + this.TrimAndUpper(ContactPerson)); }
                        else if (!string.IsNullOrEmpty(PhoneNumber))
                        { AddressLines.Add("PH: " + this.TrimAndUpper(PhoneNumber)); }

                        if (!string.IsNullOrEmpty(this.Address.BuildingName))
                        { AddressLines.Add(this.Address.BuildingName.Trim().ToUpper()); }
                        if (!string.IsNullOrEmpty(this.Address.StreetAddress))
                        { AddressLines.Add(this.Address.StreetAddress.Trim().ToUpper()); }
                        if (this.Address.CountryCode == "NZ")
                        {
                            if (AddressLines.Count >= 4 && this.Address.Suburb != this.Address.City)
                            {
                                AddressLines.Add(this.Address.Suburb.Trim().ToUpper() + ", " + this.Address.City.Trim().ToUpper() + ", " + (this.Address.PostCode ?? "").Trim().ToUpper());
                            }
                            else if (this.Address.Suburb != this.Address.City)
                            {
                                AddressLines.Add(this.Address.Suburb.Trim().ToUpper());
                                // In these two NZ lines PostCode is appended without trimming or
                                // upper-casing; a null PostCode leaves a trailing space.
                                AddressLines.Add(this.Address.City.Trim().ToUpper() + " " + this.Address.PostCode);
                            }
                            else
                            {
                                AddressLines.Add(this.Address.Suburb.Trim().ToUpper() + " " + this.Address.PostCode);
                            }
                        }
                        else
                        {
                            AddressLines.Add(this.Address.Suburb + ", " + (this.Address.City ?? "").Trim().ToUpper() + " " + (this.Address.PostCode ?? "").Trim().ToUpper());
                        }
                        if (this.Address.CountryCode != "NZ")
                        {
                            AddressLines.Add(this.Address.CountryName.Trim().ToUpper());
                        }

                        StringBuilder sb = new StringBuilder();
                        foreach (var Line in AddressLines)
                        {
                            sb.AppendLine(Line);
                        }

                        return sb.ToString();
                    }
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// For AU addresses this builds the same header lines as Label_DeliveryAddress and then one
        /// Suburb, CITY PC line, with no country line. Example: suburb Surry Hills, city Sydney,
        /// postcode 2010 gives Surry Hills, SYDNEY 2010. This getter has no JsonIgnore, so
        /// Newtonsoft serialisation includes it and runs its ContactPerson write.
        /// </summary>
        public string Label_DeliveryAddress_AU
        {
            get
            {
                try
                {
                    if (this.Address == null)
                    {
                        return string.Empty;
                    }
                    else
                    {
                        // A null or non-AU CountryCode hands off to Label_DeliveryAddress, which
                        // applies its own formatting and catch.
                        if (this.Address.CountryCode != "AU")
                        {
                            return this.Label_DeliveryAddress;
                        }

                        var AddressLines = new List<string>();
                        if (!string.IsNullOrEmpty(this.Name))
                        { AddressLines.Add(this.Name.Trim().ToUpper()); }

                        if (this.ContactPerson == this.Name)
                        {
                            this.ContactPerson = string.Empty;
                        }

                        if (!string.IsNullOrEmpty(this.ContactPerson) && !string.IsNullOrEmpty(this.PhoneNumber))
                        { AddressLines.Add("ATTN: " + this.TrimAndUpper(this.ContactPerson) + " (" + this.TrimAndUpper(this.PhoneNumber) + ")"); }
                        else if (!string.IsNullOrEmpty(this.ContactPerson))
                        { AddressLines.Add("ATTN: " + this.TrimAndUpper(this.ContactPerson)); }
                        else if (!string.IsNullOrEmpty(this.PhoneNumber))
                        { AddressLines.Add("PH: " + this.TrimAndUpper(this.PhoneNumber)); }

                        if (!string.IsNullOrEmpty(this.Address.BuildingName))
                        { AddressLines.Add(this.Address.BuildingName.Trim().ToUpper()); }
                        if (!string.IsNullOrEmpty(this.Address.StreetAddress))
                        { AddressLines.Add(this.Address.StreetAddress.Trim().ToUpper()); }

                        AddressLines.Add(this.Address.Suburb + ", " + (this.Address.City ?? "").Trim().ToUpper() + " " + (this.Address.PostCode ?? "").Trim().ToUpper());

                        var sb = new StringBuilder();
                        foreach (var Line in AddressLines)
                        {
                            sb.AppendLine(Line);
                        }

                        return sb.ToString();
                    }
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Builds a single comma-joined line with no spaces, such as ACME,1 MAIN ST,MT
        /// EDEN,AUCKLAND. Suburb and city are always appended, even when empty, and an empty Name
        /// leaves a leading comma because Trim removes only whitespace. There is no catch, so a
        /// null Address throws to the caller.
        /// </summary>
        [JsonIgnore]
        public string Label_1Line
        {
            get
            {
                var sb = new StringBuilder();

                if (!string.IsNullOrEmpty(this.Name))
                { sb.Append(this.Name.Trim().ToUpper()); }
                if (!string.IsNullOrEmpty(this.Address.BuildingName))
                { sb.Append("," + this.Address.BuildingName.Trim().ToUpper()); }
                if (!string.IsNullOrEmpty(this.Address.StreetAddress))
                { sb.Append("," + this.Address.StreetAddress.Trim().ToUpper()); }

                sb.Append("," + (this.Address.Suburb ?? "").Trim().ToUpper());
                sb.Append("," + (this.Address.City ?? "").Trim().ToUpper());

                return sb.ToString().Trim();
            }
        }

        /// <summary>
        /// Works like Label_1Line but separates parts with a comma and a space and appends the
        /// postcode, for example ACME, 1 MAIN ST, MT EDEN, AUCKLAND, 1024. A null Address throws.
        /// </summary>
        [JsonIgnore]
        public string Label_1Line_With_Postcode
        {
            get
            {
                var sb = new StringBuilder();

                if (!string.IsNullOrEmpty(this.Name))
                { sb.Append(this.Name.Trim().ToUpper()); }
                if (!string.IsNullOrEmpty(this.Address.BuildingName))
                { sb.Append(", " + this.Address.BuildingName.Trim().ToUpper()); }
                if (!string.IsNullOrEmpty(this.Address.StreetAddress))
                { sb.Append(", " + this.Address.StreetAddress.Trim().ToUpper()); }

                sb.Append(", " + (this.Address.Suburb ?? "").Trim().ToUpper());
                sb.Append(", " + (this.Address.City ?? "").Trim().ToUpper());
                sb.Append(", " + (this.Address.PostCode ?? "").Trim().ToUpper());

                return sb.ToString().Trim();
            }
        }

        /// <summary>
        /// Joins lines with a bare \n rather than Environment.NewLine. Example for NZ: Acme, Unit
        /// 2, 1 Main St, Mt Eden, Auckland, 1024 gives ACME, UNIT 2 \n 1 MAIN ST, MT EDEN \n
        /// AUCKLAND 1024, NZ.
        /// </summary>
        [JsonIgnore]
        public string ReturnAddressFormat
        {
            get
            {
                try
                {

                    var sb = new StringBuilder();
                    if (!string.IsNullOrEmpty(this.Name))
                    { sb.Append(this.Name.Trim().ToUpper()); }
                    if (!string.IsNullOrEmpty(this.Address.BuildingName))
                    { sb.Append(", " + this.Address.BuildingName.Trim().ToUpper()); }

                    sb.Append("\n");// linebreak

                    if (!string.IsNullOrEmpty(this.Address.StreetAddress))
                    { sb.Append(this.Address.StreetAddress.Trim().ToUpper() + ", "); }
                    // For NZ, when suburb differs from city, the suburb ends its own line and the
                    // next line starts with the city; otherwise the suburb leads the city's line.
                    if (this.Address.Suburb != this.Address.City && this.Address.CountryCode == "NZ")
                    {
                        sb.Append(this.Address.Suburb.Trim().ToUpper() + "\n");
                    }
                    else
                    {
                        // The suburb is appended as stored and is not upper-cased. This is also
                        // the path NZ takes when suburb equals city, which gives, for example,
                        // Hamilton, HAMILTON 3204, NZ.
                        sb.Append(this.Address.Suburb + ", ");
                    }

                    sb.Append((this.Address.City ?? "").Trim().ToUpper() + " " + (this.Address.PostCode ?? "").Trim().ToUpper());
                    if (this.Address.CountryCode != "NZ")
                    {
                        sb.Append(", " + this.Address.CountryName.Trim().ToUpper());
                    }
                    else
                    {
                        // NZ addresses end with the country code, and all others end with the
                        // upper-cased country name. A null CountryName outside NZ makes the catch
                        // return an empty string.
                        sb.Append(", " + this.Address.CountryCode.Trim().ToUpper());
                    }

                    // Trim removes edge whitespace, such as the leading \n left when both Name and
                    // BuildingName are empty.
                    return sb.ToString().Trim();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Writes one field per line with AppendLine and upper-cases the whole result once using
        /// invariant rules. Name and street are written untrimmed, a null street gives a blank
        /// line, and the suburb line appears only when it differs from the city. A null City or
        /// PostCode throws and yields an empty string.
        /// </summary>
        [JsonIgnore]
        public string FullAddressInternational
        {
            get
            {
                try
                {
                    var sb = new StringBuilder();
                    sb.AppendLine(this.Name);
                    if (!string.IsNullOrEmpty(this.Address.BuildingName))
                    {
                        sb.AppendLine(this.Address.BuildingName);
                    }
                    sb.AppendLine(this.Address.StreetAddress ?? "");
                    if (this.Address.Suburb != this.Address.City)
                    {
                        sb.AppendLine(this.Address.Suburb.Trim());
                    }

                    sb.AppendLine(this.Address.City.Trim() + " " + this.Address.PostCode.Trim());
                    sb.AppendLine(this.Address.CountryName);
                    return sb.ToString().ToUpperInvariant();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Same lines as FullAddressInternational without the name line. It has no JsonIgnore, so
        /// serialisation includes it.
        /// </summary>
        public string AddressWithoutName
        {
            get
            {
                try
                {
                    var sb = new StringBuilder();
                    if (!string.IsNullOrEmpty(this.Address.BuildingName))
                    {
                        sb.AppendLine(this.Address.BuildingName);
                    }
                    sb.AppendLine(this.Address.StreetAddress ?? "");
                    if (this.Address.Suburb != this.Address.City)
                    {
                        sb.AppendLine(this.Address.Suburb.Trim());
                    }

                    sb.AppendLine(this.Address.City.Trim() + " " + this.Address.PostCode.Trim());
                    sb.AppendLine(this.Address.CountryName);
                    return sb.ToString().ToUpperInvariant();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Same lines as FullAddressInternational without the final country line.
        /// </summary>
        [JsonIgnore]
        public string FullAddress
        {
            get
            {
                try
                {
                    var sb = new StringBuilder();
                    sb.AppendLine(this.Name);
                    if (!string.IsNullOrEmpty(this.Address.BuildingName))
                    {
                        sb.AppendLine(this.Address.BuildingName);
                    }
                    sb.AppendLine(this.Address.StreetAddress ?? "");
                    if (this.Address.Suburb != this.Address.City)
                    {
                        sb.AppendLine(this.Address.Suburb.Trim());
                    }

                    sb.AppendLine(this.Address.City.Trim() + " " + this.Address.PostCode.Trim());
                    return sb.ToString().ToUpperInvariant();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// The constructor does not initialise this list, so it stays null until assigned.
        /// </summary>
        public List<Carrier.CarrierTypeEnum> PreferedCarrierTypes { get; set; }


        /// <summary>
        /// Maps null or empty input to an empty string and otherwise upper-cases with invariant
        /// rules, unlike the culture-sensitive ToUpper used on the other lines.
        /// </summary>
        private string TrimAndUpper(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }
            return str.Trim().ToUpperInvariant();
        }

        public string CostCentreName { get;set; }
    

        /// <summary>
        /// Follows Label_DeliveryAddress except in the NZ locality lines. It has no JsonIgnore, so
        /// serialisation includes it and runs its ContactPerson write.
        /// </summary>
        public string Label_DeliveryAddress_PBT
        {
            get
            {
                try
                {
                    if (this.Address == null)
                    {
                        return string.Empty;
                    }

                    List<string> AddressLines = new List<string>();

                    if (!string.IsNullOrEmpty(this.Name))
                    { AddressLines.Add(this.Name.Trim().ToUpper()); }

                    if (this.ContactPerson == this.Name)
                    { this.ContactPerson = string.Empty; }

                    if (!string.IsNullOrEmpty(this.ContactPerson) && !string.IsNullOrEmpty(this.PhoneNumber))
                    { AddressLines.Add("ATTN: " + this.TrimAndUpper(this.ContactPerson) + " (" + this.TrimAndUpper(this.PhoneNumber) + ")"); }
                    else if (!string.IsNullOrEmpty(this.ContactPerson))
                    { AddressLines.Add("ATTN: " + this.TrimAndUpper(this.ContactPerson)); }
                    else if (!string.IsNullOrEmpty(this.PhoneNumber))
                    { AddressLines.Add("PH: " + this.TrimAndUpper(this.PhoneNumber)); }

                    if (!string.IsNullOrEmpty(this.Address.BuildingName))
                    { AddressLines.Add(this.Address.BuildingName.Trim().ToUpper()); }

                    if (!string.IsNullOrEmpty(this.Address.StreetAddress))
                    { AddressLines.Add(this.Address.StreetAddress.Trim().ToUpper()); }

                    if (this.Address.CountryCode == "NZ")
                    {
                        // This else covers both fewer than four lines and suburb equal to city.
                        // Example: suburb and city both Hamilton, postcode 3204 gives HAMILTON,
                        // then HAMILTON, 3204, so the same name prints twice.
                        if (AddressLines.Count >= 4 && this.Address.Suburb != this.Address.City)
                        {
                            AddressLines.Add(this.Address.Suburb.Trim().ToUpper() + ", " + this.Address.City.Trim().ToUpper() + ", " + (this.Address.PostCode ?? "").Trim().ToUpper());
                        }
                        else
                        {
                            AddressLines.Add(this.Address.Suburb.Trim().ToUpper());
                            AddressLines.Add(this.Address.City.Trim().ToUpper() + ", " + (this.Address.PostCode ?? "").Trim().ToUpper());
                        }
                    }
                    else
                    {
                        AddressLines.Add(this.Address.Suburb + ", " + (this.Address.City ?? "").Trim().ToUpper() + ", " + (this.Address.PostCode ?? "").Trim().ToUpper());
                    }


                    if (this.Address.CountryCode != "NZ")
                    {
                        AddressLines.Add(this.Address.CountryName.Trim().ToUpper());
                    }

                    StringBuilder sb = new StringBuilder();
                    foreach (var Line in AddressLines)
                    {
                        sb.AppendLine(Line);
                    }

                    return sb.ToString();
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
    }
}

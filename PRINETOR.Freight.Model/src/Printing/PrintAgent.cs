/*
 * Describes a print agent registered to a site, serialised as a data contract together with its
 * printers and connection details. Id, UId, SiteId and AgentName are required members. CreatedDT
 * and Version carry no DataMember, so a DataContractSerializer leaves them out. The constructor
 * stamps CreatedDT with UTC now, and Printers stays null until assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace PRINETOR.Freight.Model.Printing
{
    [DataContract]
    public class PrintAgent
    {
        public PrintAgent()
        {
            this.CreatedDT = DateTime.UtcNow;
        }

        [DataMember(IsRequired = true)]
        [DisplayName("Id")]
        public int Id { get; set; }

        [DataMember(IsRequired = true)]
        [DisplayName("U Id")]
        [Required]
        public Guid UId { get; set; }

        [DataMember(IsRequired = true)]
        [DisplayName("Site Id")]
        [Required]
        public int SiteId { get; set; }

        [DataMember(IsRequired = true)]
        [DisplayName("Agent Name")]
        [Required]
        [StringLength(50)]
        public string AgentName { get; set; }

        [DisplayName("Created D T")]
        public DateTime CreatedDT { get; set; }

        [DataMember]
        public List<PrintAgentPrinter> Printers { get; set; }

        [DataMember]
        public string SiteName { get; set; }

        [DataMember]
        public string ConnectionId { get; set; }

        [DataMember]
        public DateTime? ConnectedDT { get; set; }

        public string Version { get; set; }
    }
}

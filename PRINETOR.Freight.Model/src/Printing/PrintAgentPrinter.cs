/*
 * Describes one printer attached to a print agent: its path, label format, orientation, size in
 * inches and print system, as a data contract. LabelType and Orientation are enum views over
 * LabelTypeId and OrientationId. Only the int fields carry DataMember, so only the ints are
 * serialised.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace PRINETOR.Freight.Model.Printing
{
    [DataContract]
    public class PrintAgentPrinter
    {
        /// <summary>
        /// These defaults write through to LabelTypeId and OrientationId. A DataContractSerializer
        /// does not run constructors when it deserialises, so a deserialised instance holds only
        /// the values it received. An absent OrientationId still reads as Landscape because that
        /// member is 0.
        /// </summary>
        public PrintAgentPrinter()
        {
            this.Orientation = OrientationEnum.Landscape;
            this.LabelType = LabelTypeEnum.PNG;
            this.IsLabelPrinter = true;
        }

        [DataMember(IsRequired = true)]
        [DisplayName("Id")]
        [Required]
        public int Id { get; set; }

        [DataMember(IsRequired = true)]
        [DisplayName("Print Agent Id")]
        [Required]
        public int PrintAgentId { get; set; }

        /// <summary>
        /// Model validation requires Name, but the data contract does not, so a serialised message
        /// may omit it.
        /// </summary>
        [DataMember(IsRequired = false)]
        [DisplayName("Name")]
        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        [DataMember(IsRequired = true)]
        [DisplayName("Printer Path")]
        [Required]
        [StringLength(1000)]
        public string PrinterPath { get; set; }

        [DataMember(IsRequired = true)]
        [DisplayName("Label Type Id")]
        [Required]
        public int LabelTypeId { get; set; }

        /// <summary>
        /// Not a data member. It casts LabelTypeId without a range check, so any int round-trips
        /// unchanged.
        /// </summary>
        public LabelTypeEnum LabelType
        {
            get
            {
                return (LabelTypeEnum)LabelTypeId;
            }
            set
            {
                LabelTypeId = (int)value;
            }
        }

        [DataMember(IsRequired = true)]
        [DisplayName("Is Local Printer")]
        [Required]
        public bool IsLocalPrinter { get; set; }

        [DataMember]
        public int OrientationId { get; set; }

        public OrientationEnum Orientation
        {
            get
            {
                return (OrientationEnum)OrientationId;
            }

            set
            {
                OrientationId = (int)value;
            }
        }
        [DataMember]
        public bool Rotate { get; set; }

        [DataMember]
        public string SiteAgentPrinterName { get; set; }

        [DataMember]
        public string AgentPrinterName { get; set; }

        [DataMember]
        public bool IsOnline { get; set; }

        [DataMember]
        public int SiteId { get; set; }

        [DataMember]
        public bool IsLabelPrinter { get; set; }

        /// <summary>
        /// These members carry the same fields as PrinterLabelType and PrintSystem: label type id
        /// and name, height and width, and print system id and name.
        /// </summary>
        [DataMember]
        public int PrinterLabelTypeId { get; set; }

        [DataMember]
        public string LabelTypeName { get; set; }

        [DataMember]
        public decimal HeightInch { get; set; }

        [DataMember]
        public decimal WidthInch { get; set; }

        [DataMember]
        public int PrintSystemId { get; set; }

        [DataMember]
        public string PrintSystemName { get; set; }

        [DataMember]
        public string Logo_URL { get; set; }

        /// <summary>
        /// Landscape is 0, so an OrientationId that was never set reads as Landscape.
        /// </summary>
        public enum OrientationEnum
        {
            Landscape = 0,
            Potrait = 1
        }
    }
}

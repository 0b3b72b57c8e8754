/*
 * Represents one queued print job for a printer and print agent, with an optional consignment, its
 * parameters and its timing, plus fields joined from consignment, carrier and printer data.
 * PrintType, LabelType and Orientation are enum views cast to and from their int id fields.
 * PrintSpeedSecs is derived from CreatedDT and PrintedDT.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace PRINETOR.Freight.Model.Printing
{
    public class PrintQueue
    {
        [DisplayName("Id")]
        [Required]
        public int Id { get; set; }

        [DisplayName("Printer")]
        [Required]
        public int PrinterId { get; set; }

        [DisplayName("Print Agent Id")]
        [Required]
        public int PrintAgentId { get; set; }

        [DisplayName("Consignment Id")]
        public int? ConsignmentId { get; set; }

        [DisplayName("Print Type Id")]
        [Required]
        public int PrintTypeId { get; set; }
        public PrintTypeEnum PrintType
        {
            get { return (PrintTypeEnum)PrintTypeId; }
            set { PrintTypeId = (int)value; }
        }
        /// <summary>
        /// Values start at 1, so a PrintTypeId left at 0 casts to an unnamed PrintTypeEnum value.
        /// </summary>
        public enum PrintTypeEnum
        {
            Labels = 1,
            AddressLabel = 2,
            PDF = 3
        }


        [DisplayName("Params")]
        public string Params { get; set; }

        [DisplayName("Created D T")]
        [Required]
        public DateTime CreatedDT { get; set; }

        [DisplayName("Printed D T")]
        public DateTime? PrintedDT { get; set; }

        /// <summary>
        /// Returns whole seconds from creation to printing, with the fraction truncated by the
        /// cast. Example: created 10:00:00, printed 10:00:45.9 gives 45. It returns 0 while
        /// PrintedDT is null, and a PrintedDT earlier than CreatedDT gives a negative value.
        /// </summary>
        public int PrintSpeedSecs
        {
            get
            {
                if (this.PrintedDT.HasValue)
                {
                    return (int)(this.PrintedDT.Value.Subtract(this.CreatedDT).TotalSeconds);
                }
                return 0;
            }
        }

        public Byte[] FileBinary { get; set; }
        // JOIN DATA
        public string ConsignmentNumber { get; set; }
        public int CarrierId { get; set; }
        public int SiteId { get; set; }
        public int LabelTypeId { get; set; }
        public LabelTypeEnum LabelType
        {
            get { return (LabelTypeEnum)LabelTypeId; }
            set { LabelTypeId = (int)value; }
        }

        public int OrientationId { get; set; }
        /// <summary>
        /// Reuses the printer's OrientationEnum, so an OrientationId of 0 reads as Landscape here
        /// too.
        /// </summary>
        public PrintAgentPrinter.OrientationEnum Orientation
        {
            get { return (PrintAgentPrinter.OrientationEnum)OrientationId; }
            set { OrientationId = (int)value; }
        }

        public bool Rotate { get; set; }
        /// <summary>
        /// PrinterLabelTypeId and PrintSystemId are nullable here, although they are plain ints on
        /// PrintAgentPrinter.
        /// </summary>
        public int? PrinterLabelTypeId { get; set; }
        public string LabelTypeName { get; set; }
        public int? PrintSystemId { get; set; }
        public string PrintSystemName { get; set; }
        public string AgentPrinterName { get; set; }
        public string Consignee { get; set; }
        public int CarrierTypeId { get; set; }
        public int AccessCount { get; set; }
        public string Version { get; set; }
    }
}

/*
 * Defines a named label size in inches, tied to a print system by PrintSystemId, with an active
 * flag.
 */
namespace PRINETOR.Freight.Model.Printing
{
    public class PrinterLabelType
    {
        public int Id { get; set; }
        public int PrintSystemId { get; set; }
        public string LabelTypeName { get; set; }
        public decimal HeightInch { get; set; }
        public decimal WidthInch { get; set; }
        public bool IsActive { get; set; }
    }
}

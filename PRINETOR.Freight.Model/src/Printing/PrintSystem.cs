/*
 * Names a print system with a logo URL and an active flag, keyed by Id.
 */
namespace PRINETOR.Freight.Model.Printing
{
    public class PrintSystem
    {
        public int Id { get;set; }
        public string PrintSystemName { get;set; }
        public string Logo_URL { get; set; }
        public bool IsActive { get; set; }
    }
}

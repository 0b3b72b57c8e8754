/*
 * Pairs an end-mile service id with its name, with display names for binding.
 */
using System.ComponentModel;

namespace PRINETOR.Freight.Model
{
    public class CarrierEndmileService
    {
        [DisplayName("Id")]
        public int Id { get; set; }

        [DisplayName("Name")]
        public string Name { get; set; }
    }
}

/*
 * Links a consignment, by id and connote number, to an invoice stored as raw bytes.
 */
using System;

namespace PRINETOR.Freight.Model
{
    public class ConsignmentInvoice
    {
        public int Id { get; set; }
        public long ConsignmentId { get; set; }
        public string ConnoteNo { get; set; }
        public Byte[] Data { get; set; } 
    }
}

/*
 * Carries one document bound for a printer as a raw string, a byte array and an IsRawDocument
 * flag.
 */
using System;

namespace PRINETOR.Freight.Model.Printing
{
    public class PrintItem
    {
        public int Id { get; set; }

        public bool IsRawDocument { get; set; }
        public string RawDocument { get; set; }
        public Byte[] BinaryDocument { get; set; }

        public int PrinterId { get; set; }
    }
}

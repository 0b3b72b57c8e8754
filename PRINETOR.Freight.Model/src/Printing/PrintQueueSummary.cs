/*
 * Holds one flat report row: consignee, connote, suburb and state, part count, who queued it and
 * when, the agent and printer, and a nullable PrintedDT.
 */
using System;

namespace PRINETOR.Freight.Model.Printing
{
    public class PrintQueueSummary
    {
        // Collated summary report of print queue.

        public int Id { get; set; }
        public string Consignee { get; set; }
        public string Connote { get; set; }
        public string SuburbState { get; set; }
        public int Parts { get; set; }
        public DateTime QueuedDT { get; set; }
        public string QueuedBy { get; set; }
        public string AgentName { get; set; }
        public string PrinterName { get; set; }
        public DateTime? PrintedDT { get; set; }
    }
}

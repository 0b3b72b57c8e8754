using System;

namespace PRINETOR.Print.Model
{
    /// <summary>
    /// One line of the agent's event log, with the time it was written.
    /// </summary>
    public class EventMessage
    {
        public DateTime EventDT { get; set; }
        public string Message { get; set; }
    }
}

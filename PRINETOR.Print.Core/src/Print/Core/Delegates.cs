/*
 * Declares the callback signatures for batches of event logs, for print requests that carry no
 * data, and for connection state changes that report both the previous and the new state.
 */
using Microsoft.AspNet.SignalR.Client;

using PRINETOR.Print.Core.Helpers;


namespace PRINETOR.Print.Core
{
    #region Namespaces

    using System.Collections.Generic;
    using System.Windows.Forms;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    using PRINETOR.Print.Model;
    using PRINETOR.Freight.Common;

    #endregion

    #region Delegates

    public delegate void EventLogsHandler(List<EventMessage> list);

    public delegate void PrintRequestHandler();

    public delegate void StatusChangingHandler(ConnectionStateEnum oldState, ConnectionStateEnum newState);

    #endregion
}

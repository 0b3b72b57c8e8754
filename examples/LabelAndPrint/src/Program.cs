using System;
using PRINETOR.Freight.Model;
using PRINETOR.Print.Core;

namespace LabelAndPrint
{
    /// <summary>
    /// Example of the two libraries: a contact's label address, then, with the agent's config file,
    /// the hub connection handing each print request to PrintManager until Enter is pressed.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            var contact = new Contact
            {
                Name = "Harbour Supplies",
                ContactPerson = "Jo Bloggs",
                PhoneNumber = "021 555 0100",
                Address = new Address { StreetAddress = "12 Queen Street", Suburb = "Auckland Central", City = "Auckland", PostCode = "1010", CountryCode = "NZ" }
            };
            Console.WriteLine(contact.Label_DeliveryAddress);

            Settings.Init();
            if (!Settings.IsRegistered)
            {
                Console.WriteLine("This agent is not registered: write its config file first (see the README).");
                return;
            }
            PrintConnection.PrintRequestReceived += () => new PrintManager().PrintQueued();
            Settings.EventLogsChanged += list => Console.WriteLine("event: " + list[list.Count - 1].Message);
            PrintConnection.Reconnect();
            Console.WriteLine("Connection " + PrintConnection.CurrentConnectionState + "; printing what the server queues. Enter ends.");
            Console.ReadLine();
            PrintConnection.Disconnect();
        }
    }
}

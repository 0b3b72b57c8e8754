/*
 * Holds the username, password, UId Guid and machine name that make up an authentication request.
 */
using System;

namespace PRINETOR.Freight.Model.App
{
    public class AuthenticateRequest
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public Guid UId { get; set; }
        public string MachineName { get; set; }
    }
}

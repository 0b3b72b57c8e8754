/*
 * Carries an authentication outcome flag, a token string and the PrintAgent linked to it.
 */
using PRINETOR.Freight.Model.Printing;

namespace PRINETOR.Freight.Model.App
{
    public class AuthenticateResponse
    {
        public bool IsAuthenticated { get; set; }
        public string Token { get; set; }
        public PrintAgent Agent { get; set; }
    }
}

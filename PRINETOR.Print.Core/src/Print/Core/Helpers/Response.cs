/*
 * Holds the outcome of one HTTP call: status code and description, plus a text body or a binary
 * payload. Any 2xx code counts as success.
 */
namespace PRINETOR.Print.Core.Helpers
{
    internal class Response
    {
        public bool IsSuccessStatusCode
        {
            get { return StatusCode >= 200 && StatusCode <= 299; }
        }
        public int StatusCode { get; set; }
        public string Result { get; set; }
        public byte[] File { get; set; }
        public string StatusDescription { get; set; }
    }
}

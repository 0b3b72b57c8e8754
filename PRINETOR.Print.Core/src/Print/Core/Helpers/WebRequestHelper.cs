/*
 * Sends synchronous HTTP requests and wraps each reply in a Response. The text GET and POST calls
 * share one setup: a JSON content type, a version header from Settings, the constructor's token
 * when it is non-empty, and the Settings proxy when one is set. Both read the whole reply body as
 * a string. GetBinary sends a bare GET with none of those headers and no proxy, and buffers the
 * body into Response.File. GetResponse throws WebException for error statuses, so a Response
 * normally comes back only with a success code.
 */
#region namespaces

using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

#endregion

namespace PRINETOR.Print.Core.Helpers
{
    #region Class : WebRequestHelper

    /// <summary>
    ///     WebRequestHelper
    /// </summary>
    internal class WebRequestHelper
    {
        #region Constructors and Destructors

        /// <summary>
        ///     Constructor
        /// </summary>
        public WebRequestHelper(string token)
        {
            // A null or empty token means requests go out without the auth header.
            _token = token;
        }

        #endregion

        #region Variables

        /// <summary>
        ///     Variables
        /// </summary>
        private readonly string _token;

        #endregion

        #region Public Methods

        /// <summary>
        ///     GetRequest
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        internal Response GetRequest(string path)
        {
            var result = new Response();
            var wr = WebRequest.Create(path);
            wr.Method = "GET";

            wr.ContentType = "application/json; charset=utf-8";
            
            if (!wr.Headers.AllKeys.Contains("X-PRINETOR-Version"))
            {
               wr.Headers.Add("X-PRINETOR-Version", Settings.Version);
            }
            if (!wr.Headers.AllKeys.Contains("X-PRINETOR-Auth") && !string.IsNullOrEmpty(_token))
            {
                wr.Headers.Add("X-PRINETOR-Auth", _token);  //auth
            }

            SetProxy(wr);

            using (var response = (HttpWebResponse)wr.GetResponse())
            {
                Console.WriteLine(response.StatusDescription);
                result.StatusCode = (int)response.StatusCode;
                result.StatusDescription = response.StatusDescription;

                Stream dataStream = response.GetResponseStream();
                // StreamReader decodes as UTF-8 unless the body starts with a byte-order mark; the
                // charset the response declares is not consulted.
                var sreader = new StreamReader(dataStream);
                var s = sreader.ReadToEnd();

                sreader.Close();
                dataStream.Close();
                response.Close();

                result.Result = s;
            }
            return result;
        }

        /// <summary>
        /// When Settings has no proxy, the request keeps the platform's default proxy.
        /// </summary>
        private void SetProxy(WebRequest wr)
        {
            if (Settings.WebProxy != null)
            {
                wr.Proxy = Settings.WebProxy;
            }
        }

        /// <summary>
        ///     Post
        /// </summary>
        /// <param name="path"></param>
        /// <param name="json"></param>
        /// <returns></returns>
        internal Response Post(string path, string json)
        {
            var result = new Response();
            var wr = WebRequest.Create(path);
            wr.Method = "POST";

            wr.ContentType = "application/json; charset=utf-8";
            if (!wr.Headers.AllKeys.Contains("X-PRINETOR-Version"))
            {
                wr.Headers.Add("X-PRINETOR-Version", Settings.Version);
            }
            if (!wr.Headers.AllKeys.Contains("X-PRINETOR-Auth") && !string.IsNullOrEmpty(_token))
            {
                wr.Headers.Add("X-PRINETOR-Auth", _token);  //auth
            }

            SetProxy(wr);
            // A null body is sent as an empty string, so ContentLength becomes 0 instead of
            // GetByteCount throwing on null.
            json = json ?? "";
            // ContentLength must be set in bytes before GetRequestStream is called. Counting UTF-8
            // bytes rather than characters matters for non-ASCII text: "é" is one character but
            // two bytes.
            wr.ContentLength = Encoding.UTF8.GetByteCount(json);
            // UTF8Encoding(false) writes no byte-order mark, which would add three bytes beyond
            // the declared ContentLength.
            var requestWriter = new StreamWriter(wr.GetRequestStream(), new UTF8Encoding(false));
            requestWriter.Write(json);
            // Closing the writer flushes and closes the request stream, which has to happen before
            // GetResponse can complete the request.
            requestWriter.Close();

            using (var response = (HttpWebResponse)wr.GetResponse())
            {
                Console.WriteLine(response.StatusDescription);

                result.StatusCode = (int)response.StatusCode;
                result.StatusDescription = response.StatusDescription;

                Stream dataStream = response.GetResponseStream();
                var sreader = new StreamReader(dataStream);
                var s = sreader.ReadToEnd();
                Console.WriteLine(s);

                sreader.Close();
                dataStream.Close();
                response.Close();

                result.Result = s;
            }
            return result;
        }

        internal Response GetBinary(string path)
        {
            var result = new Response();

            var wr = WebRequest.Create(path);
            wr.Method = "GET";
            var response = (HttpWebResponse)wr.GetResponse();
            Console.WriteLine(response.StatusDescription);

            result.StatusCode = (int)response.StatusCode;
            result.StatusDescription = response.StatusDescription;

            byte[] buffer;
            using (var dataStream = response.GetResponseStream())
            using (var memoryStream = new MemoryStream())
            {
                var readBuffer = new byte[4096];

                int read;
                // The loop reads in 4096-byte chunks until Read returns 0 at the end of the
                // stream. The last Write, with a count of 0, adds nothing, so a 10,000-byte body
                // arrives as 4096 + 4096 + 1808 bytes followed by one empty read.
                do
                {
                    read = dataStream.Read(readBuffer, 0, readBuffer.Length);
                    memoryStream.Write(readBuffer, 0, read);
                } while (read != 0);

                buffer = memoryStream.ToArray();
            }
            response.Close();

            result.File = buffer;
            return result;
        }

        #endregion
    }

    #endregion
}

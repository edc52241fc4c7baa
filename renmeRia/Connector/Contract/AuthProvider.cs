using System;
using System.IO;
using System.Net;

namespace renmeRia.Connector.Contract
{
    /// <summary>
    /// Builds and sends SharePoint REST requests in verbose JSON. Each built request is first
    /// authorised: SetAuthorisation gets a request to the site's _api/contextinfo, which the
    /// provider may authorise and send for a form digest, and the outgoing request.
    /// </summary>
    public abstract class AuthProvider : IAuthProvider
    {
        private const string VerboseJson = "application/json;odata=verbose";

        public abstract void SetAuthorisation(HttpWebRequest request, HttpWebRequest requestOut);

        public HttpWebRequest BuildRequest(Uri uri)
        {
            return BuildRequest(uri, "GET");
        }

        public HttpWebRequest BuildRequest(Uri uri, string method)
        {
            var requestOut = Create(uri, method);
            var site = uri.AbsoluteUri.Substring(0, uri.AbsoluteUri.IndexOf("_api/", StringComparison.OrdinalIgnoreCase));
            var request = Create(new Uri(site + "_api/contextinfo"), "POST");
            SetAuthorisation(request, requestOut);
            // The outgoing request carries the credentials that fetched the digest.
            requestOut.Credentials = request.Credentials;
            return requestOut;
        }

        public byte[] SendHttpRequest(HttpWebRequest request)
        {
            using (var response = request.GetResponse())
            using (var stream = response.GetResponseStream())
            using (var body = new MemoryStream())
            {
                stream.CopyTo(body);
                return body.ToArray();
            }
        }

        public byte[] SendHttpRequest(HttpWebRequest request, byte[] requestContent)
        {
            request.ContentLength = requestContent.Length;
            using (var stream = request.GetRequestStream())
            {
                stream.Write(requestContent, 0, requestContent.Length);
            }
            return SendHttpRequest(request);
        }

        private static HttpWebRequest Create(Uri uri, string method)
        {
            var request = (HttpWebRequest)WebRequest.Create(uri);
            request.Method = method;
            request.Accept = VerboseJson;
            request.ContentType = VerboseJson;
            return request;
        }
    }
}

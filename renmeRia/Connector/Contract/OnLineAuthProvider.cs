/*
 * Authorises SharePoint Online requests: the configured token goes on both the contextinfo request
 * and the outgoing one, then the contextinfo POST is sent and its form digest is copied onto the
 * outgoing request.
 */
using Newtonsoft.Json.Linq;
using System.Net;
using System.Text;

namespace renmeRia.Connector.Contract
{
    /// <summary>
    /// SharePoint Online: the account's authorization header on both requests, then the form
    /// digest on the outgoing one.
    /// </summary>
    public class OnLineAuthProvider : AuthProvider
    {
        private readonly IRalnevioSetting _settings;

        public OnLineAuthProvider(IRalnevioSetting settings)
        {
            _settings = settings;
        }

        public override void SetAuthorisation(HttpWebRequest request, HttpWebRequest requestOut)
        {
            var token = _settings.GetAuthorizationToken();
            request.Headers.Add(HttpRequestHeader.Authorization, token);
            requestOut.Headers.Add(HttpRequestHeader.Authorization, token);
            // The contextinfo POST is sent with no body, so its content length is set to zero
            // first.
            request.ContentLength = 0;

            var json = Encoding.UTF8.GetString(SendHttpRequest(request));
            requestOut.Headers.Add("X-RequestDigest", JObject.Parse(json)["d"]["GetContextWebInformation"]["FormDigestValue"].ToString());
        }
    }
}

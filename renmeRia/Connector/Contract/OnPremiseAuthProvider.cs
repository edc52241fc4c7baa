/*
 * Authorises an outgoing request by first sending a credentialed, empty-bodied request, reading a
 * form digest from its UTF-8 JSON reply and adding it as a header; the first request must be sent
 * before the outgoing one.
 */
using Newtonsoft.Json.Linq;
using System.Net;
using System.Text;

namespace renmeRia.Connector.Contract
{
    public class OnPremiseAuthProvider : AuthProvider
    {
        private readonly IRalnevioSetting _settings;

        public OnPremiseAuthProvider(IRalnevioSetting settings)
        {
            _settings = settings;
        }

        public override void SetAuthorisation(HttpWebRequest request, HttpWebRequest requestOut)
        {
            request.Credentials = _settings.GetCredentials();
            request.ContentLength = 0;

            var out1 = SendHttpRequest(request);
            var json = Encoding.UTF8.GetString(out1, 0, out1.Length);
            var ret = JObject.Parse(json);
            // Any missing key along the d/GetContextWebInformation/FormDigestValue path yields
            // null, so the next indexer or ToString throws.
            var formDigestValue = ret["d"]["GetContextWebInformation"]["FormDigestValue"].ToString();

            // Headers.Add throws if the outgoing request's headers can no longer be changed.
            requestOut.Headers.Add("X-RequestDigest", formDigestValue);
        }
    }
}

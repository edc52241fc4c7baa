using System.Net;

namespace renmeRia.Connector.Contract
{
    /// <summary>
    /// No SharePoint integration: requests go out without credentials or form digest.
    /// </summary>
    public class NoAuthProvider : AuthProvider
    {
        public override void SetAuthorisation(HttpWebRequest request, HttpWebRequest requestOut)
        {
        }
    }
}

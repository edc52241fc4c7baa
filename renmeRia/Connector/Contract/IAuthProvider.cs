/*
 * Contract for building HttpWebRequest objects, applying authorisation to them, and sending them
 * with or without a body, with the response returned as bytes.
 */
using System.Net;

namespace renmeRia.Connector.Contract
{
    public interface IAuthProvider
    {
        void SetAuthorisation(HttpWebRequest request, HttpWebRequest requestOut);
        byte[] SendHttpRequest(HttpWebRequest request);
        HttpWebRequest BuildRequest(System.Uri uri);
        HttpWebRequest BuildRequest(System.Uri uri, string method);
        byte[] SendHttpRequest(HttpWebRequest request, byte[] requestContent);
    }
}

/*
 * Declares a WCF web contract whose operations answer in JSON: two echo calls and a POST that
 * accepts an event object as the request body.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Ralnevio.ESL.WebServices.ESLEventReceiverService
{
    [ServiceContract]
    public interface IPostEvent
    {
        /// <summary>
        /// The value arrives in the query string, so GET callers send it as EchoWithGet?s=text.
        /// </summary>
        [OperationContract]
        [WebGet(UriTemplate = "EchoWithGet?s={s}", ResponseFormat = WebMessageFormat.Json)]
        string EchoWithGet(string s);

        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "EchoWithPost", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        string EchoWithPost(string s);

        // ESL posts the event object itself as the JSON body.
        [OperationContract]
        [WebInvoke(Method = "POST", UriTemplate = "PostESLEvent", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Bare)]
        string PostESLEvent(EventData content);
    }
}

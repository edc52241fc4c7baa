/*
 * Holds callback registration settings: Newtonsoft.Json serializes the JsonProperty-marked
 * properties, while the client id, key, ESL API URL and organization name are left out through
 * JsonIgnore. The parameterless constructor sets fixed defaults and the event list. The settings
 * overload runs it first and then copies three values from the settings object.
 */
using renmeRia.Connector.Contract;
using renmeRia.Connector.Extensions;
using Newtonsoft.Json;

namespace renmeRia.Connector.Data
{
    public class CallBackConfiguration
    {
        public CallBackConfiguration()
        {
            ConnectorId         = "dynamicscrm";
            EslConnectorApiVersion   = "v2";
            EventCallbackUri    = "esl_renmerianotificationSet";
            ClientSdkVersion    = "8.2.0.1";
            // Built from the non-empty Description attributes of the PackageEvents fields, in
            // field order. Two described members give "A,B", and a member without a description is
            // left out.
            CallbackEvents      = string.Join(",", DataExtension.GetEnumDescription(typeof(PackageEvents)));
        }

        /// <summary>
        /// Chaining with this() keeps the defaults. ApiUrl and Url are not set here and stay null
        /// until the caller assigns them.
        /// </summary>
        public CallBackConfiguration(IRalnevioSetting settings) : this()
        {
            ClientId = settings.esl_clientid;
            EslApiKey = settings.esl_apikey;
            EslApiUrl = settings.esl_apiurl;
        }

        [JsonProperty("connectorId")]
        public string ConnectorId { get; set; }
        
        [JsonIgnore]
        public string ClientId { get; set; }
        
        [JsonProperty("eslConnectorApiVersion")]
        public string EslConnectorApiVersion { get; set; }
        
        [JsonProperty("eventCallbackUri")]
        public string EventCallbackUri { get; set; }
        
        [JsonProperty("clientSdkVersion")]
        public string ClientSdkVersion { get; set; }
        
        [JsonProperty("callbackEvents")]
        public string CallbackEvents { get; set; }
        
        [JsonProperty("apiUrl")]
        public string ApiUrl { get; set; }
        
        [JsonProperty("url")]
        public string Url { get; set; }
        
        [JsonIgnore]
        public string EslApiUrl { get; set; }
        
        [JsonIgnore]
        public string EslApiKey { get; set; }
        
        [JsonIgnore]
        public string OrganizationName { get; set; }
    }
}

/*
 * Reads a JSON payload whose top-level "d" property holds a Results object.
 */
namespace renmeRia.Connector.Data
{
    using Newtonsoft.Json;
    using System;

    [Serializable]
    public class JsonResponse
    {
        [JsonProperty("d")]
        public Results Result { get; set; }
    }
}

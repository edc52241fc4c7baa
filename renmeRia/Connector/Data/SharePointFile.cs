/*
 * Holds a SharePoint item's id, uri and type under lowercase JSON names; the second constructor
 * copies those three values from a Metadata object.
 */
namespace renmeRia.Connector.Data
{
    using Newtonsoft.Json;

    public class SharePointFile
    {
        public SharePointFile()
        {
        }

        public SharePointFile(Metadata source)
        {
            Id = source.Id;
            Uri = source.Uri;
            Type = source.Type;
        }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("uri")]
        public string Uri { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }
}

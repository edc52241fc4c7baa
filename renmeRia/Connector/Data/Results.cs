/*
 * Maps a JSON "results" array onto SharePointListItem entries.
 */
using Newtonsoft.Json;
using System.Web;

namespace renmeRia.Connector.Data
{
    public class Results
    {
        [JsonProperty("results")]
        public SharePointListItem[] Items { get; set; }
    }
}

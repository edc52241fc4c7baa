/*
 * Describes a SharePoint list item as read from JSON: name, size, URLs, dates, author and file,
 * plus the nested Author, File and Metadata types. Properties without a JsonProperty attribute
 * bind by their own names, and each "__metadata" object maps to Metadata.
 */
using Newtonsoft.Json;
using System;

namespace renmeRia.Connector.Data
{
    [System.Diagnostics.DebuggerDisplay("{Url}")]
    public class SharePointListItem
    {
        public string Name { get; set; }

        public DateTime Modified { get; set; }
        
        /// <summary>
        /// Length is kept as a string, as is File.Length, so it needs parsing before any
        /// arithmetic.
        /// </summary>
        public string Length { get; set; }

        public string ServerRelativeUrl { get; set; }

        public SharePointFile Metadata { get; set; }

        /// <summary>
        /// The JSON field named "GUID" binds to DocumentId.
        /// </summary>
        [JsonProperty("GUID")]
        public Guid DocumentId { get; set; }

        public string MimeType { get; set; }

        #region buffer data
        public string DocumentBody { get; set; }
        #endregion
        public File File { get; set; }

        public Author Author { get; set; }

        public string CreatedBy { get; set; }

        public DateTime Created { get; set; }
    }

    public class Author
    {
        [JsonProperty("__metadata")]
        public Metadata Metadata { get; set; }

        public string Title { get; set; }
    }

    public class Metadata
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("uri")]
        public string Uri { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }

    public class File
    {
        [JsonProperty("__metadata")]
        public Metadata Metadata { get; set; }

        public string Name { get; set; }

        public string ServerRelativeUrl { get; set; }

        public string Length { get; set; }
    }
}

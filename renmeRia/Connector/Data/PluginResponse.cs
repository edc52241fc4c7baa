namespace renmeRia.Connector.Data
{
    using System.Collections.Generic;

    /// <summary>
    /// The plugin response.
    /// </summary>
    public class PluginResponse
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PluginResponse"/> class.
        /// </summary>
        public PluginResponse()
        {
            // Starts as an empty list so callers can enumerate or append without a null check.
            Messages = new List<string>();
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets messages.
        /// </summary>
        /// <value>
        /// The messages.
        /// </value>
        public IEnumerable<string> Messages { get; set; }
        #endregion
    }
}

namespace renmeRia.Connector.Contract
{
    /// <summary>
    /// A SharePoint URL split into its site ("http://host/sites/x/") and its document library
    /// ("Documents"), as esl_account.SplitSharePointUrl fills them.
    /// </summary>
    public class UrlParts
    {
        public string SitePath { get; set; }

        public string DocPath { get; set; }
    }
}

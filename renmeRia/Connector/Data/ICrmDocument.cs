namespace renmeRia.Connector.Data
{
    /// <summary>
    /// An interface for all crm documents including packages and templates.
    /// </summary>
    public interface ICrmDocument
    {
        /// <summary>
        /// Common shape for package and template documents, so one upload path can serve both.
        /// </summary>
        string esl_filename { get; }
        /// <summary>
        /// Raw file content, set before upload or after download.
        /// </summary>
        byte[] DocumentBytes { get; set; }
        string MimeType { get; set; }
    }
}

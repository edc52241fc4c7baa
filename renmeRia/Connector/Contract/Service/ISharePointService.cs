using renmeRia.Connector.Data;
using System.Collections.Generic;

namespace renmeRia.Connector.Contract.Service
{
    /// <summary>
    /// Contract for SharePoint file storage used for package documents.
    /// </summary>
    public interface ISharePointService
    {
        /// <summary>
        /// Fetches a document's bytes from its resource URL. The flag tells whether the document
        /// comes from a completed package.
        /// </summary>
        byte[] GetDocumentBody(string resourceUrl, bool isCompleted);
        /// <summary>
        /// Creates folder in sharepoint site.
        /// </summary>
        void CreateFolder(string siteUrl, string relativePath);
        /// <summary>
        /// Retrieve culture information for the site.
        /// </summary>
        string GetCultureName(string siteUrl);
        /// <summary>
        /// Get all files from sharepoint document library.
        /// </summary>
        IEnumerable<SharePointListItem> GetAllfiles(string siteUrl, string docLib, string keyword);
        /// <summary>
        /// Uploads documents to sharepoint.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="fileBytes"></param>
        void UploadDocument(string packageName, string fileName, byte[] fileBytes);
    }
}

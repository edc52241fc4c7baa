using renmeRia.Connector.Data;
using Ralnevio.ESL.SDK;

namespace renmeRia.Connector.Contract.Service
{
    /// <summary>
    /// Contract for moving document content between CRM records and the signing service. The record
    /// and the remote package are kept in step by SyncDocumentsWithEsl.
    /// </summary>
    public interface IDocumentService
    {
        /// <summary>
        /// Downloads all documents from the eSL package.
        /// </summary>
        void DownloadPackageDocuments(esl_package package);
        /// <summary>
        /// Remove documents from crm.
        /// </summary>
        /// <param name="id"></param>
        void RemoveDocuments(System.Guid id);
        /// <summary>
        /// Syncs documents from and to eSL.
        /// </summary>
        /// <param name="package">Reference to latest package.</param>
        /// <param name="eslPackage">Reference to latest eSL package.</param>
        void SyncDocumentsWithEsl(DocumentPackage package, DocumentPackage eslPackage);
        /// <summary>
        /// Clones all documents for a template to a target.
        /// </summary>
        void CloneDocuments(esl_template template, esl_package destination);
    }
}

using renmeRia.Connector.Data;
using Ralnevio.ESL.SDK;

namespace renmeRia.Connector.Contract.Service
{
    /// <summary>
    /// Thin wrapper over the signing service API. Calls that take a string package id and those
    /// that take a PackageId reach the same remote package.
    /// </summary>
    public interface IEslConnectorService
    {
        /// <summary>
        /// Calls ESL Create API.
        /// </summary>
        DocumentPackage Create(DocumentPackage eslPackage, AccountMember sender);

        /// <summary>
        /// Calls ESL Update API on the supplied DocumentPackage instance.
        /// </summary>
        DocumentPackage Update(DocumentPackage package);

        /// <summary>
        /// Calls ESL Send API using the supplied PackageId instance.
        /// </summary>
        /// <param name="packageId">Reference to package.</param>
        void Send(PackageId packageId);

        /// <summary>
        /// Calls ESL Deactivate API.
        /// </summary>
        void Deactivate(string packageId);

        /// <summary>
        /// Calls ESL Delete API.
        /// </summary>
        void Delete(string packageId);

        /// <summary>
        /// Calls ESL Archive API.
        /// </summary>
        void Archive(string packageId);

        /// <summary>
        /// Calls ESL Trash API.
        /// </summary>
        void Trash(string packageId);

        /// <summary>
        /// Removes specified signer.
        /// </summary>
        void RemoveSigner(PackageId packageId, string signerId);

        /// <summary>
        /// Removes specified document from package.
        /// </summary>
        void RemoveDocument(DocumentPackage package, string documentId);

        /// <summary>
        /// Checks whether the supplied <paramref name="senderEmail"/> is required to sign or not and returns trur or false accordingly.
        /// </summary>
        bool IsSenderSignatureRequired(string packageId, string senderEmail);

        /// <summary>
        /// Retrieves Signer Auth Token for <paramref name="packageId"/> and <paramref name="senderEmail"/>  
        /// And then create url which will be consumed by xRM for signing document.
        /// </summary>
        string GetSignerAuthenticationToken(string packageId, string senderEmail);

        /// <summary>
        /// Retrieves application version.
        /// </summary>
        string GetApplicationVersion();

        /// <summary>
        /// Registeres webhook for Envelope contents web hook to renmeRia.
        /// If a call back is available it will be deleted.
        /// </summary>
        void RegisterEslNotifications(string serviceURL);

        /// <summary>
        /// Registers webhook notification to renmeRia.
        /// </summary>
        /// <param name="callBackConfiguration">Stores webhook time outs etc.</param>
        /// <returns>Returns callback id.</returns>
        string RegisterCallBackApi(CallBackConfiguration callBackConfiguration);
        /// <summary>
        /// Download evidence summary as byte array.
        /// </summary>
        /// <param name="eslPackageId"></param>
        /// <returns></returns>
        byte[] DownloadEvidenceSummary(PackageId eslPackageId);
        /// <summary>
        /// Download a document from a package.
        /// </summary>
        /// <param name="packageId"></param>
        /// <param name="documentId"></param>
        /// <returns></returns>
        byte[] DownloadDocument(PackageId packageId, string documentId);
        /// <summary>
        /// Downloads the eSL package.
        /// </summary>
        DocumentPackage Get(PackageId packageId);
        /// <summary>
        /// Generates session token.
        /// </summary>
        /// <returns></returns>
        string GetSenderSessionToken(string packageId);
        /// <summary>
        /// Adds a signer.
        /// </summary>
        /// <param name="packageId"></param>
        /// <param name="signer"></param>
        /// <returns></returns>
        string AddSigner(PackageId packageId, Signer signer);
        /// <summary>
        /// Calls ESL Activate template API. 
        /// </summary>
        void ActivateTemplate(string packageId);
        /// <summary>
        /// Calls ESL Deactivate API.
        /// </summary>
        void DeactivateTemplate(string packageId);
        /// <summary>
        /// Uploads document to renmeRia.
        /// </summary>
        Document UploadDocument(PackageId packageId, Document document);
        /// <summary>
        /// Modifies properties of the existing signer in renmeRia.
        /// </summary>
        void UpdateSigner(DocumentPackage eslPackage, Signer signer);
        /// <summary>
        /// Reeorders signers in renmeRia.
        /// </summary>
        void OrderSigners(DocumentPackage package);
        /// <summary>
        /// Adds a place holder to renmeRia.
        /// </summary>
        void AddPlaceHolder(DocumentPackage package, Signer place);
        /// <summary>
        /// Updates document metadata in renmeRia.
        /// </summary>
        void UpdateDocumentMetadata(DocumentPackage eslPackage, Document doc);
        /// <summary>
        /// Adds a signature in renmeria.
        /// </summary>
        void AddSignature(DocumentPackage eslPackage, Document document, Ralnevio.ESL.SDK.Signature signature);
        /// <summary>
        /// Adds a qr code in eslive.
        /// </summary>
        void AddQrCode(DocumentPackage eslPackage, Document document, Field code);
        /// <summary>
        /// Retrieves status code by package id.
        /// </summary>
        DocumentPackageStatus Restore(string packageId);
        /// <summary>
        /// Updates a signature in renmeRia.
        /// </summary>
        void UpdateSignature(DocumentPackage eslPackage, Document document, Signature signature);
    }
}

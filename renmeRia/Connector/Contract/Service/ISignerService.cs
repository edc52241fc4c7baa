using renmeRia.Connector.Data;
using Microsoft.Xrm.Sdk;
using Ralnevio.ESL.SDK;

namespace renmeRia.Connector.Contract.Service
{
    /// <summary>
    /// Contract for copying signers and writing signer results back to CRM.
    /// </summary>
    public interface ISignerService
    {
        /// <summary>
        /// Clones all signers of a target template to destination. It also clones teir signer labels.
        /// </summary>
        void CloneSigners(esl_template template, EntityReference target, SystemUser owner);

        /// <summary>
        /// Creates one write-back record that ties a field mapping and a signed document field to a
        /// signer of the package, with a message.
        /// </summary>
        void CreateSignerWriteBack(esl_fieldreference mapping, Field documentField, esl_package package, esl_signer signer, string message);

        /// <summary>
        /// Updates signer list in the CRM package.
        /// </summary>
        void UpdateSigners(esl_template package, DocumentPackage eslPackage);

        /// <summary>
        /// Updates signer list in the CRM package.
        /// </summary>
        void UpdateSigners(esl_package package, DocumentPackage eslPackage);

        /// <summary>
        /// Syncs signers on esl.
        /// </summary>
        /// <param name="package"></param>
        /// <param name="eslPackage"></param>
        void SyncSignersOnEsl(DocumentPackage package, DocumentPackage eslPackage);

        /// <summary>
        /// Write back to CRM package.
        /// </summary>
        /// <param name="package"></param>
        /// <param name="eslPackage"></param>
        void UpdateSignerWriteBack(esl_package package, DocumentPackage eslPackage);
    }
}

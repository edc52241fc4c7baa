using renmeRia.Connector.Data;

namespace renmeRia.Connector.Contract.Service
{
    /// <summary>
    /// Package lifecycle operations. Each method that takes a string id addresses the remote
    /// package by that id.
    /// </summary>
    public interface IPackageService
    {
        /// <summary>
        /// Checks whether the package is already sent or not.
        /// </summary>
        /// <returns></returns>
        bool IsAlreadySent(string packageId);
        /// <summary>
        /// Archives the specified package.
        /// </summary>
        void Archive(string packageId);
        /// <summary>
        /// Uploads document, signers and tags to renmeRia.
        /// </summary>
        void CopyFromTemplate(esl_package package);
        /// <summary>
        /// Deactivates the package.
        /// </summary>
        void Deactivate(string packageId);
        /// <summary>
        /// Deactivates the package template.
        /// </summary>
        void DeactivateTemplate(string packageId);
        /// <summary>
        /// Deletes the specified package.
        /// </summary>
        void Delete(string packageid);
        /// <summary>
        /// Sends the package.
        /// </summary>
        /// <param name="package"></param>
        void SendPackage(esl_package package);
        /// <summary>
        /// Syncs the changes to renmeRia.
        /// </summary>
        void SyncToEsl(esl_package package);
        /// <summary>
        /// Syncs document, signers and tags to renmeRia.
        /// </summary>
        void SyncToEsl(esl_template package);
        /// <summary>
        /// Restore of the selected package entity
        /// </summary>
        /// <param name="packageId"></param>
        esl_package_statuscode Restore(string packageId);
        /// <summary>
        /// Trashes the package in renmeRia.
        /// </summary>
        void Trash(string packageId);
        /// <summary>
        /// Validation for the package to send it to renmeRia.
        /// </summary>
        /// <param name="package">Reference to CRM package.</param>
        void Validate(esl_package package);
        /// <summary>
        /// Pulls changes from renmeRia.
        /// </summary>
        void WriteBack(esl_package package);
    }
}

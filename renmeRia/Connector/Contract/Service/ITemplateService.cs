using renmeRia.Connector.Data;
using Ralnevio.ESL.SDK;

namespace renmeRia.Connector.Contract.Service
{
    /// <summary>
    /// Contract for building a remote package from a CRM package record.
    /// </summary>
    public interface ITemplateService
    {
        /// <summary>
        /// Prepares an eSL package from package.
        /// </summary>
        /// <param name="package">Reference to package.</param>
        /// <returns>Returns a package from package.</returns>
        DocumentPackage Prepare(esl_package package);

        /// <summary>
        /// Fills package details on the CRM record itself and returns nothing.
        /// </summary>
        void PopulatePackageDetails(esl_package package);
    }
}

using renmeRia.Connector.Data;
using Ralnevio.ESL.SDK;
using System.Collections.Generic;

namespace renmeRia.Connector.Contract.Service
{
    /// <summary>
    /// Contract for text tags that fill values and signatures into documents.
    /// </summary>
    public interface ITextTagService
    {
        /// <summary>
        /// Applies all text tags on documents inside a package and update CRM package.
        /// </summary>
        /// <param name="package">Reference to package.</param>
        void PopulateInsertValues(esl_package package);

        /// <summary>
        /// Builds one signature definition per signer label given. An empty sequence gives an empty
        /// list.
        /// </summary>
        IList<Signature> GetSignatureList(IEnumerable<esl_signerlabel> labels);
    }
}

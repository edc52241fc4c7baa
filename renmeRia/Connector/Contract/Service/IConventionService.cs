using renmeRia.Connector.Data;
using Microsoft.Xrm.Sdk;
using Ralnevio.ESL.SDK;
using System;

namespace renmeRia.Connector.Contract.Service
{
    /// <summary>
    /// Contract for copying conventions and their mappings onto packages. Methods taking a context
    /// act on the plug-in execution pipeline.
    /// </summary>
    public interface IConventionService
    {
        /// <summary>
        /// Clone a convention with its mapping.
        /// </summary>
        /// <returns>Reference to clone convention.</returns>
        EntityReference CloneConvention(Guid conventionId);

        /// <summary>
        /// Clone signer label that is selected in template and does mapping.
        /// </summary>
        /// <returns>Reference to new signer label.</returns>
        EntityReference CloneSignerLabel(Guid signerLabelId, bool sameParent);

        /// <summary>
        /// Clone a text tag that is selected in template.
        /// </summary>
        /// <returns>Reference to text tag.</returns>
        EntityReference CloneTextTag(Guid textTagId, bool sameParent);

        /// <summary>
        /// Appends signers, documents and signer labels from a convention.
        /// </summary>
        /// <param name="package"></param>
        /// <param name="eslPackage"></param>
        void AppendFromConvention(esl_package package, DocumentPackage eslPackage);
        /// <summary>
        /// Removes signer labels from a target.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="target"></param>
        void RemoveSignerLabels(ILocalPluginContext context, esl_package target);
        /// <summary>
        /// Removes mappings from a package.      
        /// </summary>
        /// <param name="context"></param>
        /// <param name="package"></param>
        void RemoveMappings(ILocalPluginContext context, esl_package package);
        /// <summary>
        /// Copies a convention to a package.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="target"></param>
        void CopyToPackage(ILocalPluginContext context, esl_package target);
    }
}

/*
 * Declares the data access that the connector's services work through: typed queryable sets over
 * CRM records, metadata lookups, an existence check, loaders that fill in related records, and
 * direct execution of organization requests. Callers depend on this contract rather than on a
 * concrete context.
 */
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Metadata;
using Microsoft.Xrm.Sdk.Query;
using System;
using System.Collections.Generic;
using System.Linq;

namespace renmeRia.Connector.Data
{
	public interface IEslContext
    {
        /// <summary>
        /// Takes the Xrm SDK's MergeOption, whose values decide how rows that a query returns again
        /// combine with entities the context already tracks.
        /// </summary>
        MergeOption MergeOption { get; set; }
        void ClearChanges();

        IQueryable<Annotation> AnnotationSet { get; }
        IQueryable<Contact> ContactSet { get; }
        IQueryable<esl_account> esl_accountSet { get; }
        IQueryable<esl_convention> esl_conventionSet { get; }
        IQueryable<esl_document> esl_documentSet { get; }
        IQueryable<esl_renmerianotification> esl_renmerianotificationSet { get; }
        IQueryable<esl_fieldmapping> esl_fieldmappingSet { get; }
        IQueryable<esl_fieldreference> esl_fieldreferenceSet { get; }
        IQueryable<esl_language> esl_languageSet { get; }
        IQueryable<esl_package> esl_packageSet { get; }
        IQueryable<esl_plugincommand> esl_plugincommandSet { get; }
        IQueryable<esl_signerlabel> esl_signerlabelSet { get; }
        IQueryable<esl_signer> esl_signerSet { get; }
        IQueryable<esl_templatedocument> esl_templatedocumentSet { get; }
        IQueryable<esl_template> esl_templateSet { get; }
        IQueryable<esl_templatesigner> esl_templatesignerSet { get; }
        IQueryable<esl_texttag> esl_texttagSet { get; }
        IQueryable<Lead> LeadSet { get; }
        IQueryable<SystemUser> SystemUserSet { get; }

        esl_signer GetSignerFromUser(Guid userId);

        esl_templatesigner GetTemplateSignerFromUser(Guid userId);

        EntityMetadata GetEntityMetadata(Entity target);

        EntityMetadata GetMetadata(string logicalName);

        /// <summary>
        /// Takes the record to test plus extra link entities and conditions; the flag says whether
        /// the primary name attribute is left out of the match.
        /// </summary>
        bool Exists(Entity target, IEnumerable<LinkEntity> linkEntities,
            IList<ConditionExpression> conditions, bool ignorePrimaryNameAttribute);

        IList<Entity> GetEntities(QueryBase query);

        /// <summary>
        /// The children flag selects whether related records are loaded as well; LoadTemplate takes
        /// the same flag.
        /// </summary>
        esl_package LoadPackage(Guid id, bool children);

        esl_template LoadTemplate(Guid id, bool children);

        /// <summary>
        /// Loads package, it documents and signer labels.
        /// </summary>
        /// <param name="package"></param>
        void LoadChildren(esl_package package);

        void LoadChildren(esl_convention parent);

        void LoadChildren(esl_signerlabel parent);

        void LoadSigners(esl_package parent);

        void LoadSigners(esl_package parent, bool labels);

        void Load(esl_signer signer);

        void Load(esl_document doc);

        void LoadChildren(esl_template parent);

        void LoadSigners(esl_template parent);

        void Load(esl_convention parent);

        /// <summary>
        /// Untyped query by logical name, for entity types that have no typed set above.
        /// </summary>
        IQueryable<Entity> CreateQuery(string entityLogicalName);

        void LoadProperty(Entity entity, string propertyName);

        void LoadProperty(Entity entity, Relationship relationship);

        /// <summary>
        /// The recursive flag selects whether related entities are detached too, and the bool
        /// result reports the outcome.
        /// </summary>
        bool Detach(Entity entity, bool recursive);

        /// <summary>
        /// Sends any OrganizationRequest and returns its OrganizationResponse, for operations that
        /// the sets and loaders do not cover.
        /// </summary>
        OrganizationResponse Execute(OrganizationRequest request);
        void LoadDocuments(esl_package parent);
    }
}

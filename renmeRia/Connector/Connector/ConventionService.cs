/*
 * Builds and copies signing conventions for packages: a convention's signer labels, field
 * mappings, field references and text tags are cloned as new records and associated with a package
 * or a new convention. `CloneConvention`, `CloneSignerLabel` and `CloneFieldMapping` each create
 * the clone first and then recurse into its children, so every child is created against a parent
 * whose Id already exists. `CopyToPackage` clones signer labels and field references onto a
 * package and then links its unlabelled signers to the copied labels by name.
 * `AppendFromConvention` turns the package's signer labels into text-tag signatures on the
 * outgoing signing package. The remove methods delete a package's copied labels and field
 * references.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralnevio.ESL.SDK;
using renmeRia.Connector.Contract.Service;
using renmeRia.Connector.Data;
using renmeRia.Connector.Contract;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Messages;

namespace renmeRia.Connector.Connector
{
    public class ConventionService : IConventionService
    {
        private readonly ILocalPluginContext _context;
        private readonly ITextTagService _ttservice;

        public ConventionService(ILocalPluginContext context, ITextTagService ttservice)
        {
            _context = context;
            _ttservice = ttservice;
        }

        /// <summary>
        /// Does nothing unless the package has a convention and auto-prepare with text tags is
        /// explicitly true; a null flag counts as false. Signatures come only from signers with
        /// both a label and a non-blank email address. They are added to every document except the
        /// one whose Id equals the package's consent Id; a document with a null Id is compared as
        /// an empty string.
        /// </summary>
        public void AppendFromConvention(esl_package package, DocumentPackage eslPackage)
        {
            if(package.Convention == null || !(package.esl_autopreparewithtexttags ?? false))
            {
                return;
            }

            _ttservice.PopulateInsertValues(package);
            var signatures = _ttservice.GetSignatureList(package.Signers.Where(s => s.Label != null && !string.IsNullOrWhiteSpace(s.esl_emailaddress)).Select(s => s.Label));
            eslPackage.Documents.Where(d => (d.Id ?? string.Empty) != eslPackage.Consent)
                .ToList()
                .ForEach(d => d.AddSignatures(signatures));
        }

        /// <summary>
        /// Requires `esl_conventionId` to be set when `HasConvention` is true, because its Id is
        /// read without a null check. Labels must be copied before `TryToMatchLabels` runs, since
        /// matching reloads the package's labels and returns early if there are none.
        /// </summary>
        public void CopyToPackage(ILocalPluginContext context, esl_package target)
        {
            if(!target.HasConvention)
            {
                return;
            }

            var convention = new esl_convention{ Id = target.esl_conventionId.Id};
            context.DataContext.LoadChildren(convention);

            CopySignerLabels(target.ToEntityReference(), convention);
            CopyFieldReferencesTo(context, target.ToEntityReference(), "esl_package_fieldreference", convention.FieldMappings.Where(m => m.esl_fieldmapping_fieldreference != null).SelectMany(m => m.esl_fieldmapping_fieldreference) ?? new List<esl_fieldreference>());
            TryToMatchLabels(target);
        }
        /// <summary>
        /// Each convention label is cloned with `sameParent` false, so the clone keeps its mapped
        /// name and no convention link. All clones are then associated with the target in a single
        /// call.
        /// </summary>
        public void CopySignerLabels(EntityReference target, esl_convention convention)
        {
            var references = new EntityReferenceCollection();
            convention.Labels.ForEach(l => references.Add(CloneSignerLabel(l.Id, false)));

            _context.OrganizationService.Associate(target.LogicalName, target.Id, new Relationship("esl_package_signerlabel"), new EntityReferenceCollection(references));

        }

        /// <summary>
        /// Only signers that have no label yet are considered. Each one is linked to the first
        /// package label whose name equals either the signer's name or its placeholder. For
        /// example, a signer named "Buyer" matches a label named "Buyer". A signer with no matching
        /// label stays unlinked.
        /// </summary>
        public void TryToMatchLabels(esl_package target)
        {
            _context.DataContext.LoadProperty(target, "esl_package_signerlabel");
            if(!target.Labels.Any())
            {
                return;
            }
            target.Signers.Where(s => s.esl_signerlabelId == null).ToList().ForEach(signer =>
            {
                var refLabel = target.Labels.FirstOrDefault(l => l.esl_name == signer.esl_name || l.esl_name == signer.esl_placeholder);
                if(refLabel != null)
                {
                    // The link is made through the relationship.
                    _context.OrganizationService.Associate(refLabel.LogicalName, refLabel.Id, new Relationship("esl_signerlabel_signer"), new EntityReferenceCollection(new[] { signer.ToEntityReference() }));
                }
            });
        }

        /// <summary>
        /// The labels are deleted outright, not just disassociated, because they are per-package
        /// copies made by `CopySignerLabels`.
        /// </summary>
        public void RemoveSignerLabels(ILocalPluginContext context, esl_package target)
        {
            var relationShip = new Relationship("esl_package_signerlabel");
            context.DataContext.LoadProperty(target,relationShip);
            target.Labels.ToList().ForEach(l => context.OrganizationService.Delete(l.LogicalName, l.Id));
        }

        /// <summary>
        /// The references are disassociated from the package and then sent in one
        /// `ExecuteMultipleRequest` together with one delete per reference. Because
        /// `ContinueOnError` is false, the batch stops at the first failing request, and no
        /// per-request responses are returned.
        /// </summary>
        public void RemoveMappings(ILocalPluginContext context, esl_package target)
        {
            var relationShip = new Relationship("esl_package_fieldreference");
            context.DataContext.LoadProperty(target, relationShip);
            var mappings = new EntityReferenceCollection();
            target.FieldMappings.Select(f => f.ToEntityReference()).ToList().ForEach(r => mappings.Add(r));
            var multirequest = new ExecuteMultipleRequest()
            {
                Requests = new OrganizationRequestCollection(),
                Settings = new ExecuteMultipleSettings()
                {
                    ContinueOnError = false,
                    ReturnResponses = false
                }
            };

            multirequest.Requests.Add(new DisassociateRequest
            {
                Target = target.ToEntityReference(),
                Relationship = relationShip,
                RelatedEntities = mappings
            });
            context.OrganizationService.Disassociate(target.LogicalName, target.Id, relationShip, mappings);
            mappings.ToList().ForEach(e => multirequest.Requests.Add(new DeleteRequest
            {
                Target = e
            }));
            context.OrganizationService.Execute(multirequest);
        }
        /// <summary>
        /// Each source reference is mapped into a new entity and created, and the returned Id is
        /// stored on the copy so an entity reference can be built. Association happens only when at
        /// least one copy was made, which avoids an empty association call.
        /// </summary>
        private void CopyFieldReferencesTo(ILocalPluginContext context, EntityReference parent, string relationShip, IEnumerable<esl_fieldreference> fieldReferences)
        {
            var relationship = new Relationship(relationShip);
            var fieldRefs = new EntityReferenceCollection();

            if(fieldReferences != null)
            {
                fieldReferences.ToList().ForEach(r => {
                    var temp = _context.Mapper.Map<esl_fieldreference>(r);
                    temp.Id = _context.OrganizationService.Create(temp);
                    fieldRefs.Add(temp.ToEntityReference());
                });
            }
            if(fieldRefs.Count > 0)
            {
                context.OrganizationService.Associate(parent.LogicalName, parent.Id, relationship, fieldRefs);
            }
            
        }

        /// <summary>
        /// `First` throws if no convention has the given Id. The copy is renamed, for example
        /// "Standard" becomes "Clone of Standard", and is created before its children. Labels and
        /// mappings are cloned with `sameParent` false and then linked to the new convention
        /// through their relationships.
        /// </summary>
        public EntityReference CloneConvention(Guid conventionId)
        {
            var source = _context.DataContext.esl_conventionSet.First(c => c.Id == conventionId);
             _context.DataContext.Load(source);
            var convention = _context.Mapper.Map<esl_convention>(source);
            convention.esl_name = string.Format("Clone of {0}", source.esl_name);
            convention.Id =_context.OrganizationService.Create(convention);
            var labelList = new EntityReferenceCollection();
            source.Labels.ForEach(label => labelList.Add(CloneSignerLabel(label.Id, false)));
            _context.OrganizationService.Associate(convention.LogicalName, convention.Id, new Relationship("esl_convention_signerlabel"), new EntityReferenceCollection(labelList));

            var mappingsList = new EntityReferenceCollection();
            source.FieldMappings.ForEach(mapping => mappingsList.Add(CloneFieldMapping(mapping.Id, false)));
            _context.OrganizationService.Associate
            (convention.LogicalName, convention.Id, new Relationship("esl_convention_fieldmapping"), new EntityReferenceCollection(mappingsList));
            return convention.ToEntityReference();
        }

        /// <summary>
        /// The field-reference relationship is loaded before mapping so the source's references can
        /// be copied under the new mapping. The "Clone of" prefix is applied only when `sameParent`
        /// is true.
        /// </summary>
        private EntityReference CloneFieldMapping(Guid mappingId, bool sameParent)
        {
            var mapping = _context.DataContext.esl_fieldmappingSet.First(m => m.Id == mappingId);
            _context.DataContext.LoadProperty(mapping, "esl_fieldmapping_fieldreference");
            var clone = _context.Mapper.Map<esl_fieldmapping>(mapping);
            if(sameParent)
            {
                clone.esl_name = string.Format("Clone of {0}", mapping.esl_name);
            }
            clone.Id = _context.OrganizationService.Create(clone);
            CopyFieldReferencesTo(_context, clone.ToEntityReference(), "esl_fieldmapping_fieldreference", mapping.esl_fieldmapping_fieldreference ?? new List<esl_fieldreference>());
            return clone.ToEntityReference();
        }

        /// <summary>
        /// With `sameParent` true, the clone gets the "Clone of" prefix and stays under the
        /// source's convention. Otherwise it keeps its mapped name and is left for the caller to
        /// associate. A null full-name signature flag is stored as false. Text tags are cloned only
        /// after the label is created, because they are associated with its new Id.
        /// </summary>
        public EntityReference CloneSignerLabel(Guid signerLabelId, bool sameParent)
        {
            var source = _context.DataContext.esl_signerlabelSet.First(s => s.Id == signerLabelId);
            _context.DataContext.LoadProperty(source, "esl_convention_signerlabel");
            _context.DataContext.LoadProperty(source, "esl_label_texttag");
            var clone = _context.Mapper.Map<esl_signerlabel>(source);
            if(sameParent)
            {
                clone.esl_name = string.Format("Clone of {0}", source.esl_name);
                clone.esl_conventionId = source.esl_conventionId;
            }
            clone.esl_signaturefullname = clone.esl_signaturefullname ?? false;
            clone.Id = _context.OrganizationService.Create(clone);
            CloneTextTags(source.Tags, clone);
            return clone.ToEntityReference();
        }

        /// <summary>
        /// Each tag is cloned with `sameParent` false and linked only through the
        /// `esl_label_texttag` association, which is skipped when the label has no tags.
        /// </summary>
        private void CloneTextTags(IEnumerable<esl_texttag> tags, esl_signerlabel label)
        {
            var textTags = new EntityReferenceCollection();
            tags.ToList().ForEach(t => textTags.Add(CloneTextTag(t.Id, false)));
            if(textTags.Count > 0)
            {
                _context.OrganizationService.Associate(label.LogicalName, label.Id, new Relationship("esl_label_texttag"), textTags);
            }
        }

        /// <summary>
        /// The source is retrieved with all columns so the mapper has every attribute to copy. With
        /// `sameParent` true, the name is wrapped in brackets, for example "Clone of [Date]", and
        /// the clone keeps the source's signer label.
        /// </summary>
        public EntityReference CloneTextTag(Guid textTagId, bool sameParent)
        {
            var source = _context.OrganizationService.Retrieve("esl_texttag", textTagId, new Microsoft.Xrm.Sdk.Query.ColumnSet(true)).ToEntity<esl_texttag>();
            var clone = _context.Mapper.Map<esl_texttag>(source);
            if(sameParent)
            {
                clone.esl_name = string.Format("Clone of [{0}]", source.esl_name);
                clone.esl_signerlabelId = source.esl_signerlabelId;
            }
            clone.Id = _context.OrganizationService.Create(clone);
            return clone.ToEntityReference();
        }
    }
    
}

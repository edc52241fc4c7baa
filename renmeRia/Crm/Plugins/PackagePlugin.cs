/*
 * Keeps esl_package records and their related records in line through create, update, state change
 * and delete. Before create, it copies details of a custom lookup into text fields. After create,
 * it assigns a default language, either copies from a template or creates a signer from the owner,
 * and then applies the convention. An update cannot change the template; after an update, the
 * convention is reapplied if it changed, the lookup association is moved, and signers are
 * renumbered. A state change cascades to signers and documents, and delete is limited by status
 * and then removes the remote package.
 */
namespace renmeRia.Crm.Plugins
{
    using System;
    using System.Linq;
    using renmeRia.Connector;
    using renmeRia.Connector.Contract;
    using renmeRia.Connector.Contract.Service;
    using renmeRia.Connector.Data;
    using renmeRia.Connector.Extensions;
    using Unity;
    using Microsoft.Xrm.Sdk;
    using Microsoft.Xrm.Sdk.Messages;
    using Microsoft.Xrm.Sdk.Metadata;
    using Microsoft.Xrm.Sdk.Query;

    public class PackagePlugin : PluginBase
    {
        public PackagePlugin()
        {
            // Deletion is checked at PRE_VALIDATION, while the other steps run at PRE_OPERATION or
            // POST_OPERATION.
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.PRE_OPERATION, "Create", "esl_package", ExecutePreCreate));
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.POST_OPERATION, "Create", "esl_package", ExecutePostCreate));
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.PRE_OPERATION, "Update", "esl_package", ExecutePreUpdate));
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.POST_OPERATION, "Update", "esl_package", ExecutePostUpdate));
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.POST_OPERATION, "SetStateDynamicEntity", "esl_package", ExecutePostStateUpdate));
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.PRE_VALIDATION, "Delete", "esl_package", ExecutePreDelete));
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.POST_OPERATION, "Delete", "esl_package", ExecutePostDelete));
        }

        private void ExecutePostStateUpdate(ILocalPluginContext context)
        {
            // SetStateDynamicEntity supplies the record as EntityMoniker and the requested state
            // as State.
            var input = (EntityReference)(context.PluginExecutionContext.InputParameters)["EntityMoniker"];
            var state = (OptionSetValue)(context.PluginExecutionContext.InputParameters)["State"];

            var package = new esl_package { Id = input.Id };
            // The Signers and Documents that UpdateChildrenRecords reads come from the object
            // loaded here.
            context.DataContext.LoadChildren(package);

            // Any state other than Active deactivates the children.
            var activate = state.ToEnum<esl_packageState>() == esl_packageState.Active;
            UpdateChildrenRecords(context.OrganizationService, package, activate);
        }

        private void ExecutePreCreate(ILocalPluginContext context)
        {
            var service = context.OrganizationService;
            var target = context.GetTarget();

            // Picks the first custom many-to-one relationship whose schema name does not start
            // with "esl_" and whose lookup attribute is present on the record being created, so
            // relationships with the "esl_" prefix are ignored.
            var relationship = this.GetMetadata(service, target.LogicalName)
                .ManyToOneRelationships
                .Where(r => r.IsCustomRelationship == true && !r.SchemaName.StartsWith("esl_", StringComparison.InvariantCulture))
                .FirstOrDefault(r => target.Contains(r.ReferencingAttribute));

            // A package created without such a lookup gets no denormalized lookup fields.
            if (relationship == null)
                return;

            var metadata = this.GetMetadata(service, relationship.ReferencedEntity);
            var referenced = target.GetAttributeValue<EntityReference>(relationship.ReferencingAttribute);

            //Only if there is valid association with another entity we will load data from associated entity and patch nessesary custom fields
            if (referenced == null || referenced.Id == Guid.Empty)
                return;

            // All columns are retrieved, but only the primary name attribute is read.
            var item = service.Retrieve(referenced.LogicalName, referenced.Id, new ColumnSet(true));
            // Values set on Target at pre-operation are saved with the create itself, so no
            // separate update is needed.
            target["esl_lookupentitytype"] = referenced.LogicalName;
            target["esl_lookuprecordname"] = item.GetAttributeValue<string>(metadata.PrimaryNameAttribute);
            // The id is stored as text; CreateAssociation later parses it back with new Guid.
            target["esl_loopkuprecordguid"] = item.Id.ToString();
            target["esl_lookupobjecttype"] = metadata.ObjectTypeCode;
        }

        private void ExecutePostCreate(ILocalPluginContext context)
        {
            var package = context.PluginExecutionContext.PostEntityImages["PostImage"].ToEntity<esl_package>();

            if (package.esl_languageId == null)
            {
                // First fails the create when no language record named "English" exists.
                var language = context.DataContext.esl_languageSet.First(l => l.esl_name == "English");
                context.OrganizationService.Associate(language.LogicalName, language.Id, new Relationship("esl_language_package"), new EntityReferenceCollection { package.ToEntityReference() });
            }

            // Only the listed fields from the post-image are carried into the object handed to the
            // services below.
            var target = new esl_package(package.ToEntityReference())
            {
                esl_basedontemplate = package.esl_basedontemplate,
                esl_template_package = package.esl_template_package,
                esl_conventionId = package.esl_conventionId,
                esl_description = package.esl_description ?? string.Empty,
                OwnerId = package.OwnerId
            };

            if (target.IsBasedOnTemplate)
            {
                context.Container.Resolve<IPackageService>().CopyFromTemplate(target);
            }
            else
            {
                //Autogenerate signer to the one use agreement
                var signer = context.DataContext.GetSignerFromUser(package.OwnerId.Id);
                // The new signer's id is assigned back to it so that ToEntityReference refers to
                // the created record.
                signer.Id = context.OrganizationService.Create(signer);
                context.OrganizationService.Associate(package.LogicalName, package.Id, new Relationship("esl_package_signer"), new EntityReferenceCollection { signer.ToEntityReference() });
            }

            //Apply convention
            context.Container.Resolve<IConventionService>().CopyToPackage(context, target);
        }

        private void ExecutePreUpdate(ILocalPluginContext context)
        {
            var pluginContext = context.PluginExecutionContext;

            // Update steps registered without a "PreImage" skip this check.
            if (!pluginContext.PreEntityImages.ContainsKey("PreImage"))
                return;

            var image = pluginContext.PreEntityImages["PreImage"].ToEntity<esl_package>();
            var target = context.GetTarget().ToEntity<esl_package>();

            // An update is rejected only when it sends esl_basedontemplate, a template was already
            // set, and the new id differs. For example, clearing template A gives null, which
            // differs from A, so the update throws; setting a template where none existed is
            // allowed.
            if (target.Contains("esl_basedontemplate") && image.esl_basedontemplate != null && image.esl_basedontemplate.Id != target.esl_basedontemplate?.Id)
                throw new renmeRiaException(Resources.exception_PACKAGE_CANNOT_CHANGE_TEMPLATE);
        }

        private void ExecutePostUpdate(ILocalPluginContext context)
        {
            var pluginContext = context.PluginExecutionContext;
            // Both a pre-image and a post-image named "CustomImage" are required, because the
            // changes are found by comparing them.
            if (!pluginContext.PreEntityImages.ContainsKey("CustomImage") || !pluginContext.PostEntityImages.ContainsKey("CustomImage"))
                return;

            var pre = pluginContext.PreEntityImages["CustomImage"].ToEntity<esl_package>();
            var post = pluginContext.PostEntityImages["CustomImage"].ToEntity<esl_package>();

            // Nested executions with depth above 1 and inactive packages are skipped.
            if (pluginContext.Depth > 1 || ((object)post.statecode).ToEnum<esl_packageState>() == esl_packageState.Inactive)
                return;

            var package = new esl_package { Id = post.Id, esl_conventionId = post.esl_conventionId };
            // The loaded signers are used by the convention calls and by ReorderSigners.
            context.DataContext.LoadSigners(package);

            // A missing convention counts as Guid.Empty, so null to null is treated as unchanged,
            // while null to a convention is treated as a change.
            if ((pre.esl_conventionId?.Id ?? Guid.Empty) != (post.esl_conventionId?.Id ?? Guid.Empty))
            {
                //Apply convention only if its changed
                var conventionService = context.Container.Resolve<IConventionService>();
                // The old labels and mappings are removed before the new convention is copied, so
                // the two conventions do not mix.
                conventionService.RemoveSignerLabels(context, package);
                conventionService.RemoveMappings(context, package);
                conventionService.CopyToPackage(context, package);
            }

            // A lookup change is detected through the stored text fields, not through the lookup
            // attribute itself.
            if (pre.esl_lookupentitytype != post.esl_lookupentitytype ||
                pre.esl_loopkuprecordguid != post.esl_loopkuprecordguid)
            {
                var metadata = this.GetMetadata(context.OrganizationService, pre.LogicalName);

                // The old association is removed before the new one is created.
                this.RemoveAssociation(context.OrganizationService, metadata, pre);
                this.CreateAssociation(context.OrganizationService, metadata, post);
            }

            // Renumbering runs on every qualifying update, even when neither the convention nor
            // the lookup changed.
            this.ReorderSigners(context, package);
        }

        private void ExecutePreDelete(ILocalPluginContext context)
        {
            var package = context.PluginExecutionContext.PreEntityImages["PreImage"].ToEntity<esl_package>();
            var status = package.statuscode.ToEnum<esl_package_statuscode>();
            // Only Draft or Trashed packages may be deleted; any other status throws and stops the
            // delete.
            if (!new[] { esl_package_statuscode.Draft, esl_package_statuscode.Trashed }.Contains(status))
            {
                throw new renmeRiaException(Resources.exception_PACKAGE_IN_TRASHED_STATUS_CAN_BE_DELETED);
            }
        }

        private void ExecutePostDelete(ILocalPluginContext context)
        {
            // The record no longer exists after the delete, so its data, including the remote id,
            // comes from the pre-image.
            var package = context.PluginExecutionContext.PreEntityImages["PreImage"].ToEntity<esl_package>();

            try
            {
                // Any failure removing the remote package is traced and swallowed so the local
                // delete still completes.
                context.Container.Resolve<IPackageService>().Delete(package.esl_webpackageid);
            }
            catch (Exception e)
            {
                // The type name is added to the trace to identify the failing step.
                context.Trace($"{GetType().Name}.ExecutePostDelete()|{e.Message}");
            }
        }

        private void ReorderSigners(ILocalPluginContext context, esl_package package)
        {
            // With ContinueOnError, a failed signer update does not stop the remaining ones, and
            // no responses are returned.
            var reorder = new ExecuteMultipleRequest
            {
                Requests = new OrganizationRequestCollection(),
                Settings = new ExecuteMultipleSettings
                {
                    ContinueOnError = true,
                    ReturnResponses = false
                }
            };

            var counter = 0;

            package.Signers.ToList().ForEach(s =>
            {
                // The counter advances for every signer before the comparison, so each signer is
                // expected to carry its 1-based position. For example, orders 1, 3, 4 become 1, 2,
                // 3 with two updates, and a missing order counts as 0, so that signer is always
                // updated.
                if (s.esl_signingorder.GetValueOrDefault() == ++counter)
                    return;

                reorder.Requests.Add(new UpdateRequest
                {
                    Target = new Entity("esl_signer")
                    {
                        Id = s.Id,
                        ["esl_signingorder"] = counter
                    }
                });
            });

            // The service call is skipped when every signer is already in order.
            if (reorder.Requests.Count > 0)
                context.OrganizationService.Execute(reorder);
        }

        private void UpdateChildrenRecords(IOrganizationService service, esl_package package, bool activate)
        {
            // Only children whose state differs from the target state are changed.
            var signerState = activate ? esl_signerState.Active : esl_signerState.Inactive;
            package.Signers.Where(s => s.statecode.GetValueOrDefault() != signerState).ToList().ForEach(s =>
            {
                UpdateRecordState(service, s.ToEntityReference(), signerState.ToOptionSetValue(), new OptionSetValue(-1));
            });

            var documentState = activate ? esl_documentState.Active : esl_documentState.Inactive;
            package.Documents.Where(d => d.statecode.GetValueOrDefault() != documentState).ToList().ForEach(d =>
            {
                UpdateRecordState(service, d.ToEntityReference(), documentState.ToOptionSetValue(), new OptionSetValue(-1));
            });
        }

        private void CreateAssociation(IOrganizationService service, EntityMetadata metadata, esl_package target)
        {
            // Nothing is associated when no record id was stored.
            if (string.IsNullOrWhiteSpace(target.esl_loopkuprecordguid))
                return;

            // If several relationships point to the same entity, the first one is used.
            var relationship = metadata.ManyToOneRelationships.FirstOrDefault(r => r.ReferencedEntity == target.esl_lookupentitytype);
            if (relationship == null)
                return;

            // new Guid throws when the stored text is not a valid Guid.
            var referenced = new EntityReference(relationship.ReferencedEntity, new Guid(target.esl_loopkuprecordguid));
            service.Associate(referenced.LogicalName, referenced.Id, new Relationship(relationship.SchemaName), new EntityReferenceCollection { target.ToEntityReference() });
        }

        private void RemoveAssociation(IOrganizationService service, EntityMetadata metadata, esl_package previous)
        {
            // Nothing is removed when no entity type was stored on the previous version.
            if (string.IsNullOrWhiteSpace(previous.esl_lookupentitytype))
                return;

            var relationship = metadata.ManyToOneRelationships.FirstOrDefault(r => r.ReferencedEntity == previous.esl_lookupentitytype);
            if (relationship == null)
                return;

            // The actual lookup value in the image is used rather than the stored id text, so the
            // image must contain that attribute.
            if (!previous.Attributes.ContainsKey(relationship.ReferencingAttribute))
                return;

            var referenced = previous[relationship.ReferencingAttribute] as EntityReference;
            if (referenced != null)
            { 
                service.Disassociate(referenced.LogicalName, referenced.Id, new Relationship(relationship.SchemaName), new EntityReferenceCollection { previous.ToEntityReference() });
            }
        }

        private EntityMetadata GetMetadata(IOrganizationService service, string logicalName)
        {
            // Each call fetches entity and relationship metadata from the service;
            // ExecutePreCreate makes two such calls.
            var request = new RetrieveEntityRequest { EntityFilters = EntityFilters.Entity | EntityFilters.Relationships, LogicalName = logicalName };
            return ((RetrieveEntityResponse)service.Execute(request)).EntityMetadata;
        }
    }
}

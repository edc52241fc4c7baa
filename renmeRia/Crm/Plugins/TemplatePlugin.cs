/*
 * Maintains templates and the records that hang off them. When a template is created, its owner is
 * added as a template signer, and the language named English is linked if no language is set. On a
 * state change, every signer and document of the template is brought to the matching active or
 * inactive state. Deletion is allowed at pre-validation only for Draft, Prepared or Trashed
 * templates, and afterwards a template that has a web template id is also deleted through the
 * package service.
 */
using renmeRia.Connector;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Contract.Service;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;
using Unity;
using Microsoft.Xrm.Sdk;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Data = renmeRia.Connector.Data;

namespace renmeRia.Crm.Plugins
{
    public class TemplatePlugin : PluginBase
    {
        public TemplatePlugin()
        {
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.POST_OPERATION, "Create", "esl_template", ExecutePostCreate));
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.POST_OPERATION, "SetStateDynamicEntity", "esl_template", ExecutePostStateUpdate));
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.PRE_VALIDATION, "Delete", "esl_template", ExecutePreDelete));
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.POST_OPERATION, "Delete", "esl_template", ExecutePostDelete));
        }
        //Activate/Deactivate the template's signers and documents accordingly
        protected internal void ExecutePostStateUpdate(ILocalPluginContext context)
        {
            // SetStateDynamicEntity passes the record as EntityMoniker and the new state as State,
            // and both are cast without checks.
            EntityReference entityReference = (EntityReference)context.PluginExecutionContext.InputParameters["EntityMoniker"];
            OptionSetValue optionSetValue = (OptionSetValue)context.PluginExecutionContext.InputParameters["State"];
            // Query for template along with signers and documents
            esl_template template = new esl_template() { Id = entityReference.Id };
            // UpdateChildrenRecords works from this object's Signers and Documents collections, so
            // they must be loaded first.
            context.DataContext.LoadChildren(template);

            // Check if final state is active (statecode = 0)
            bool isActivated = (optionSetValue.ToEnum<Data.esl_templateState>() == Data.esl_templateState.Active);
            // Any final state other than Active, such as Inactive, deactivates the children.
            UpdateChildrenRecords(context.OrganizationService, template, activate: isActivated);
        }

        protected internal void ExecutePostCreate(ILocalPluginContext context)
        {
            var entityImage = context.PluginExecutionContext.PostEntityImages["PostImage"].ToEntity<esl_template>();
            // The signer is built from the owner of the new template.
            var signer = context.DataContext.GetTemplateSignerFromUser(entityImage.OwnerId.Id);

            // Throwing inside the post-operation create stage fails the whole create, so no
            // template is kept without a signer email.
            if (string.IsNullOrWhiteSpace(signer.esl_emailaddress))
            {
                throw new renmeRiaException("Package cannot be created. Package creator should have an Email Id.");
            }

            signer.esl_templateId = entityImage.ToEntityReference();
            // The signer is created only after the email check has passed.
            context.OrganizationService.Create(signer);

            if (entityImage.esl_languageId == null)
            {
                // First throws if no language named English exists.
                var language = context.DataContext.esl_languageSet
                                          .First(l => l.esl_name == "English");

                context.OrganizationService.Associate(language.LogicalName, language.Id,
                                new Relationship("esl_language_template"),
                                new EntityReferenceCollection { entityImage.ToEntityReference() });
            }
        }

        protected internal void ExecutePreDelete(ILocalPluginContext context)
        {
            // Without a pre-image there is nothing to check, so the delete goes ahead.
            if (!context.PluginExecutionContext.PreEntityImages.ContainsKey("PreImage")) return;
            var target = context.PluginExecutionContext.PreEntityImages["PreImage"].ToEntity<esl_template>();
            var state = target.statuscode.ToEnum<esl_template_statuscode>();
            // Any status code other than these three refuses the delete.
            if (!new[] { esl_template_statuscode.Draft, esl_template_statuscode.Prepared, esl_template_statuscode.Trashed }.Contains(state))
            {
                throw new renmeRiaException(Resources.exception_TEMPLATE_IN_TRASHED_STATUS_CAN_BE_DELETED);
            }
        }
        protected internal void ExecutePostDelete(ILocalPluginContext context)
        {
            // The post-delete step needs an image named PreImage, because it is indexed without a
            // check. A template with no web template id has no remote copy, so nothing more is
            // done.
            var target = context.PluginExecutionContext.PreEntityImages["PreImage"].ToEntity<esl_template>();
            if (string.IsNullOrWhiteSpace(target.esl_webtemplateid)) return;
            // Any failure of the remote delete is traced and swallowed so the local delete still
            // completes.
            try
            {
                var packageSrv = context.Container.Resolve<IPackageService>();
                packageSrv.Delete(target.esl_webtemplateid);
            }
            catch (Exception e)
            {
                //if the package does not exist upstream, yet
                context.Trace($"{GetType().Name}.ExecutePostDelete()|{e.Message}");
            }
        }
        /// <summary>
        /// Only children whose state differs from the target state are changed, so repeating the
        /// same state change sends no updates. A missing statecode counts as the enum's zero value.
        /// </summary>
        protected internal void UpdateChildrenRecords(IOrganizationService service, esl_template template, bool activate)
        {
            esl_templatesignerState signerState = activate ? esl_templatesignerState.Active : esl_templatesignerState.Inactive;

            // Activate or Inactivate all signers that does not match the final state
            template.Signers.Where(s => s.statecode.GetValueOrDefault() != signerState).ToList()
                .ForEach(s => UpdateRecordState(service, s.ToEntityReference(), signerState.ToOptionSetValue(), new OptionSetValue(-1)));

            // Documents follow the same rule as signers, using their own state enum.
            esl_templatedocumentState documentState = activate ? esl_templatedocumentState.Active : esl_templatedocumentState.Inactive;
            // Activate or Inactivate all documents that does not match the final state
            template.Documents.Where(d => d.statecode.GetValueOrDefault() != documentState).ToList()
                .ForEach(d => UpdateRecordState(service, d.ToEntityReference(), documentState.ToOptionSetValue(), new OptionSetValue(-1)));
        }
    }
}

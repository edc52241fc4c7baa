/*
 * Handles deletion of esl_document records, using a pre-image registered as "PreImage"; both
 * handlers do nothing without it. At pre-validation it blocks deleting an inactive document. After
 * the delete, if the document belonged to a package, it runs the "ReorderChildren" command on the
 * package's documents. It configures the command with property overrides and passes the parameters
 * in an unsaved plugin command entity.
 */
namespace renmeRia.Crm.Plugins
{
    using System;

    using Connector;
    using Connector.Commands;
    using Connector.Contract;
    using Connector.Data;
    using Connector.Extensions;

    using Unity;
    using Unity.Resolution;
    using Microsoft.Xrm.Sdk;

    public class DocumentPlugin : PluginBase
    {
        public DocumentPlugin()
        {
            this.RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.POST_OPERATION, "Delete", "esl_document", ExecutePostDeleteOperation));
            this.RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.PRE_VALIDATION, "Delete", "esl_document", ExecutePreDeleteOperation));
        }

        private void ExecutePreDeleteOperation(ILocalPluginContext context)
        {
            var pluginContext = context.PluginExecutionContext;
            // Depth above 1 means the delete was triggered from within another operation, so the
            // status check is skipped for those.
            if ((pluginContext.Depth > 1) || !pluginContext.PreEntityImages.ContainsKey("PreImage"))
            {
                return;
            }

            var image = pluginContext.PreEntityImages["PreImage"].ToEntity<esl_document>();
            // Compared as integers; only the Inactive state blocks the delete.
            if (image.statecode.ToInt() ==  esl_documentState.Inactive.ToInt())
            {
                throw new renmeRiaException("Document delete aborted because status does not allow it.");
            }
        }

        private void ExecutePostDeleteOperation(ILocalPluginContext context)
        {
            if (!context.PluginExecutionContext.PreEntityImages.ContainsKey("PreImage"))
            {
                return;
            }
            var image = context.PluginExecutionContext.PreEntityImages["PreImage"].ToEntity<esl_document>();

            if (image.esl_packageId!=null)
            {
                // The entity is never saved; it only carries the parameters: the package id first
                // and the empty Guid text second.
                var entity = new Entity("esl_plugincommand") {
                    [esl_plugincommand.Fields.esl_parameter1] = image.esl_packageId.Id.ToString(),
                    [esl_plugincommand.Fields.esl_parameter2] = Guid.Empty.ToString()
                };
                // PropertyOverride sets LoadChildren and OrderField by name on the resolved
                // command, so the reorder loads package documents and orders by esl_documentorder.
                context.Container.Resolve<ICommand>("ReorderChildren",
                    new PropertyOverride("LoadChildren", PackageChildActionCommand.LoadPackageDocuments),
                    new PropertyOverride("OrderField", esl_package.Fields.esl_documentorder))
                .Execute(entity);
            }
        }
    }
}

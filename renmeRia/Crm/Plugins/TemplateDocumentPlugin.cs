/*
 * Guards deletion of esl_templatedocument records and renumbers the documents left on their
 * template. The pre-validation handler blocks deleting an inactive document on a top-level call.
 * The post-operation handler resolves the named "ReorderChildren" command, set to load template
 * documents and order by esl_documentorder, and runs it for the deleted document's template. Both
 * handlers read a "PreImage" entity image and do nothing when the step does not supply one.
 */
using renmeRia.Connector;
using renmeRia.Connector.Commands;
using renmeRia.Connector.Connector;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Contract.Service;
using renmeRia.Connector.Extensions;
using Microsoft.Crm.Sdk.Messages;
using Unity;
using Unity.Resolution;
using Microsoft.Xrm.Sdk;
using System;


namespace renmeRia.Crm.Plugins
{
  /// <summary>
  /// esl_templatedocumentPlugin Plugin.
  /// </summary>    
  public class TemplateDocumentPlugin : PluginBase
  {
    /// <summary>
    /// esl_templatedocumentPlugin constructor.
    /// </summary>
    public TemplateDocumentPlugin()
        : base()
    {
      // The stages differ, so the order of these two tuples does not change which handler runs.
      RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>((int)renmeRia.Connector.Data.sdkmessageprocessingstep.StageEnum.PostOperation, "Delete", "esl_templatedocument", ExecutePostDeleteOperation));
      RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>((int)renmeRia.Connector.Data.sdkmessageprocessingstep.StageEnum.PreValidation, "Delete", "esl_templatedocument", ExecutePreDeleteOperation));
    }

    private void ExecutePreDeleteOperation(ILocalPluginContext context)
    {
      const string key = "PreImage";
      var executionContext = context.PluginExecutionContext;
      // Depth above 1 means a nested call, such as a cascade from another operation; those deletes
      // skip the status check.
      if (executionContext.Depth > 1 || !executionContext.PreEntityImages.ContainsKey(key))
        return;

      var document = executionContext.PreEntityImages[key].ToEntity<renmeRia.Connector.Data.esl_templatedocument>();
      if (document.statecode.ToInt() == renmeRia.Connector.Data.esl_templatedocumentState.Inactive.ToInt())
        throw new renmeRiaException("Document delete aborted because status does not allow it.");

    }

    private void ExecutePostDeleteOperation(ILocalPluginContext context)
    {
      const string key = "PreImage";
      var executionContext = context.PluginExecutionContext;
      if (!executionContext.PreEntityImages.ContainsKey(key))
        return;

      // The overrides point the shared reorder command at template documents and their
      // esl_documentorder field.
      var commands = context.Container.Resolve<ICommand>("ReorderChildren",
        new PropertyOverride("LoadChildren", PackageChildActionCommand.LoadTemplateDocuments),
          new PropertyOverride("OrderField", "esl_documentorder"));
      var entity = executionContext.PreEntityImages[key].ToEntity<renmeRia.Connector.Data.esl_templatedocument>();
      // Documents without a template have no siblings to renumber, so nothing runs.
      if (entity.esl_templateId != null)
      {
        // The command takes its inputs as string attributes on an unsaved esl_plugincommand
        // entity: the template id, and an empty Guid.
        var request = new Entity("esl_plugincommand")
        {
          ["esl_parameter1"] = entity.esl_templateId.Id.ToString(),
          ["esl_parameter2"] = Guid.Empty.ToString()
        };
        commands.Execute(request);
      }
    }
  }
}

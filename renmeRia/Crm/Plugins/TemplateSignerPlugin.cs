/*
 * Guards deletion of esl_templatesigner records and renumbers the signers left on their template.
 * The pre-validation handler, on top-level calls only, refuses to delete the package owner or an
 * inactive signer. The post-operation handler resolves the named "ReorderChildren" command, set to
 * load template signers and order by esl_signingorder, and runs it for the deleted signer's
 * template. Both handlers need a "PreImage" entity image on the step and return without action
 * when it is absent.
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
  /// esl_templatesignerPlugin Plugin.
  /// </summary>    
  public class TemplateSignerPlugin : PluginBase
  {
    /// <summary>
    /// esl_templatesignerPlugin constructor.
    /// </summary>
    public TemplateSignerPlugin()
        : base()
    {
      // The stages differ, so the order of these two tuples does not change which handler runs.
      RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>((int)renmeRia.Connector.Data.sdkmessageprocessingstep.StageEnum.PostOperation, "Delete", "esl_templatesigner", ExecutePostDeleteOperation));
      RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>((int)renmeRia.Connector.Data.sdkmessageprocessingstep.StageEnum.PreValidation, "Delete", "esl_templatesigner", ExecutePreDeleteOperation));
    }

    private void ExecutePreDeleteOperation(ILocalPluginContext context)
    {
      const string key = "PreImage";
      var executionContext = context.PluginExecutionContext;
      // Depth above 1 marks a nested call; such deletes skip both checks below.
      if (executionContext.Depth > 1 || !executionContext.PreEntityImages.ContainsKey(key))
        return;

      var image = executionContext.PreEntityImages[key].ToEntity<renmeRia.Connector.Data.esl_templatesigner>();
      // A null owner flag counts as false. This check runs first, so an inactive package owner
      // gets the owner message.
      if (image.esl_ispackageowner.GetValueOrDefault())
        throw new renmeRiaException("Cannot delete the package owner");
      // Both checks throw before the delete happens, and Execute shows only the message.
      if (image.statecode.ToInt() == renmeRia.Connector.Data.esl_templatesignerState.Inactive.ToInt())
        throw new renmeRiaException("Signer delete aborted because status does not allow it.");

    }

    private void ExecutePostDeleteOperation(ILocalPluginContext context)
    {
      const string key = "PreImage";
      var executionContext = context.PluginExecutionContext;
      if (!executionContext.PreEntityImages.ContainsKey(key))
        return;

      // The overrides point the shared reorder command at template signers and their
      // esl_signingorder field.
      var commands = context.Container.Resolve<ICommand>("ReorderChildren",
        new PropertyOverride("LoadChildren", PackageChildActionCommand.LoadTemplateSigners),
          new PropertyOverride("OrderField", "esl_signingorder"));
      var entity = executionContext.PreEntityImages[key].ToEntity<renmeRia.Connector.Data.esl_templatesigner>();
      // Signers without a template have no siblings to renumber, so nothing runs.
      if (entity.esl_templateId != null)
      {
        // Inputs go to the command as string attributes on an unsaved esl_plugincommand entity:
        // the template id, and an empty Guid.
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

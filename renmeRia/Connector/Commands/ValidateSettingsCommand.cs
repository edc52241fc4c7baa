/*
 * Checks the connector configuration by asking the resolved connector service for its application
 * version. It writes a readable verdict followed by the configured API URL into the command's
 * response field. Failures are traced and turned into response text instead of propagating, so an
 * invalid API key shows up as a message.
 */
namespace renmeRia.Connector.Commands
{
    using System;
    using System.Reflection;
    using System.Text;

    using Contract;
    using Contract.Service;

    using Unity;
    using Microsoft.Xrm.Sdk;

    public class ValidateSettingsCommand : BaseCommand
    {
        public ValidateSettingsCommand(ILocalPluginContext context) : base(context)
        {
        }

        public override void Execute(Entity targetEntity)
        {
            var stringBuilder = new StringBuilder();
            try
            {
                // An error while either resolving the service or making the call lands in the
                // catch below.
                var version = Context.Container.Resolve<IEslConnectorService>().GetApplicationVersion();
                // A blank version counts as a failed check even though no exception occurred.
                if (string.IsNullOrWhiteSpace(version))
                {
                    stringBuilder.Append("Unable to retrieve s-SignLive Configuration");
                }
                else
                {
                    stringBuilder.AppendFormat("e-SignLive Configuration settings are valid: {0}", version);
                }
                stringBuilder.AppendFormat("    ({0})", Context.Settings.esl_apiurl);
            }
            catch (Exception ex)
            {
                Context.TracingService.Trace(string.Format("{0}.{1}|{2}", GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message));
                stringBuilder.AppendFormat("e-SignLive Configuration settings are not correct. Please check your API Key: {0}", ex.Message);
                stringBuilder.AppendFormat("  ({0})", Context.Settings.esl_apiurl);
            }
            finally
            {
                // The finally block stores the built text on both the success path and the
                // caught-error path.
                targetEntity[Data.esl_plugincommand.Fields.esl_response] = stringBuilder.ToString();
            }
        }
    }
}

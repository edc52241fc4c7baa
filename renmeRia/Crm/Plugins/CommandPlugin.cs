/*
 * Runs a named command whenever an esl_plugincommand record is created, and writes the outcome
 * back onto that record. The request field selects a registered ICommand from the container, which
 * executes against the record. The command's response, or the error text, is then saved to the
 * record.
 */
namespace renmeRia.Crm.Plugins
{
    using System;
    using renmeRia.Connector;
    using renmeRia.Connector.Contract;
    using renmeRia.Connector.Data;
    using Unity;
    using Microsoft.Xrm.Sdk;

    public class CommandPlugin : PluginBase
    {
        public CommandPlugin()
        {
            // The tuple holds the pipeline stage, message name, entity logical name and handler to
            // call.
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.POST_OPERATION, "Create", esl_plugincommand.EntityLogicalName, ExecutePostCreate));
        }

        /// <summary>
        /// Executes the post create.
        /// </summary>
        /// <param name="context">The context.</param>
        protected void ExecutePostCreate(ILocalPluginContext context)
        {
            // The handler depends on a post-image named "PostImage" being registered for this
            // step.
            var command = context.PluginExecutionContext.PostEntityImages["PostImage"].ToEntity<esl_plugincommand>();
            string response = "<Not Set>";

            try
            {            
                // The request text is used as the named registration to resolve, so an unknown
                // name raises ResolutionFailedException.
                context.Container.Resolve<ICommand>(command.esl_request)
                    .Execute(command);

                // The command may set esl_response on the passed entity; if it leaves it null,
                // "<Not Set>" is kept.
                response = command.esl_response ?? response;
            }
            catch (ResolutionFailedException ex)
            {
                response = $"Unknown plugin command {command.esl_request} | {ex.Message}";
                context.Trace(response);
                throw;
            }
            catch (Exception exception)
            {
                response = exception.Message;
                context.Trace(response);
                throw;
            }
            finally
            {
                // This runs even when an exception is rethrown, so the response or error text is
                // written before the failure propagates.
                var update = new esl_plugincommand
                {
                    Id = command.Id,
                    EntityState = EntityState.Changed,
                    esl_response = response.Substring(0, Math.Min(255, response.Length))
                };

                context.OrganizationService.Update(update);
            }
        }
    }
}

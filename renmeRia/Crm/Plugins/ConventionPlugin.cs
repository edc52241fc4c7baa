/*
 * Handles state changes of esl_convention records in two stages. Before a change to the Activated
 * status, it loads the convention's labels, tags and field mappings. It registers them in the
 * container as collections and runs the convention validator, aborting with every reported
 * message. After the change, it moves each loaded child signer label, text tag, field mapping and
 * field reference to the matching Active or Inactive state. Those updates are sent as a single
 * ExecuteMultipleRequest. The pre stage reads the Status input parameter and the post stage reads
 * State.
 */
namespace renmeRia.Crm.Plugins
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using Connector;
    using Connector.Contract;
    using Connector.Data;
    using Connector.Extensions;

    using Microsoft.Crm.Sdk.Messages;
    using Unity;
    using Microsoft.Xrm.Sdk;
    using Microsoft.Xrm.Sdk.Messages;

    public class ConventionPlugin : PluginBase
    {
        public ConventionPlugin()
        {
            // Tuple order is stage, message name, entity logical name, handler.
            this.RegisteredEvents.Add(new System.Tuple<int, string, string, System.Action<ILocalPluginContext>>(Constants.PRE_OPERATION, "SetStateDynamicEntity", "esl_convention", ExecutePreStateUpdate));
            this.RegisteredEvents.Add(new System.Tuple<int, string, string, System.Action<ILocalPluginContext>>(Constants.POST_OPERATION, "SetStateDynamicEntity", "esl_convention", ExecutePostStateUpdate));
        }

        private void ExecutePreStateUpdate(ILocalPluginContext context)
        {
            // Any status other than Activated, such as a deactivation, skips validation entirely.
            var statusValue = ((OptionSetValue)context.PluginExecutionContext.InputParameters["Status"]).ToEnum<esl_convention_statuscode>();
            if (statusValue != esl_convention_statuscode.Activated)
            {
                return;
            }

            var targetRef = (EntityReference) (context.PluginExecutionContext.InputParameters["EntityMoniker"]);
            // The stub carries only the id; the child collections read below come from
            // LoadChildren.
            var target = new esl_convention { Id = targetRef.Id };
            context.DataContext.LoadChildren(target); // Convention children
            // Flattens the tags of every label into one list.
            var texttags = target.Labels.SelectMany(l => l.Tags).ToList();

            // Registered before the validator is resolved below, so anything resolved from the
            // container afterwards receives these lists.
            context.Container.RegisterInstance<IEnumerable<esl_texttag>>(texttags);
            context.Container.RegisterInstance<IEnumerable<esl_signerlabel>>(target.Labels.ToList());
            // Mappings without loaded references add nothing instead of making SelectMany fail on
            // null.
            context.Container.RegisterInstance<IEnumerable<esl_fieldreference>>(target.FieldMappings.SelectMany(m => m.esl_fieldmapping_fieldreference ?? new List<esl_fieldreference>()).ToList());

            var report = new Dictionary<string, string>();
            context.Container.Resolve<IValidator<esl_convention>>().Validate(target, report);
            // Report entries map a key to a message; each becomes a line like "Missing tag  (Label
            // A)" for key "Label A" and message "Missing tag".
            if (report.Count > 0)
            {
                var result = new StringBuilder();
                report.ToList().ForEach(r => result.AppendLine($"{r.Value}  ({r.Key})"));
                throw new renmeRiaException(result.ToString());
            }
        }

        private void ExecutePostStateUpdate(ILocalPluginContext context)
        {
            var targetRef = (EntityReference)(context.PluginExecutionContext.InputParameters["EntityMoniker"]);
            var toState = (OptionSetValue)(context.PluginExecutionContext.InputParameters["State"]);

            var target = new esl_convention { Id = targetRef.Id };
            context.DataContext.LoadChildren(target); // Convention children

            // Any target state other than Active is treated as deactivation of the children.
            var isActivating = toState.ToEnum<esl_conventionState>() == esl_conventionState.Active;

            this.UpdateChildrenRecords(context.OrganizationService, target, isActivating);
        }

        /// <summary>
        /// Protected internal and virtual, so a subclass can override how child states are applied.
        /// </summary>
        protected internal virtual void UpdateChildrenRecords(IOrganizationService service, esl_convention parent, bool activate)
        {


            var signerLabelState = activate ? esl_signerlabelState.Active : esl_signerlabelState.Inactive;

            // With ContinueOnError false, the first failing request stops the rest of the batch;
            // responses are not returned.
            var multirequest = new ExecuteMultipleRequest
            {
                Requests = new OrganizationRequestCollection(),
                Settings = new ExecuteMultipleSettings
                {
                    ContinueOnError = false,
                    ReturnResponses = false,
                }
            };

            // A status of -1 lets the platform use the default status of the requested state.
            var defaultOption = new OptionSetValue(-1);
            // Children already in the target state are skipped; a missing statecode compares as
            // the enum's default value.
            parent.esl_convention_signerlabel?.Where(s => s.statecode.GetValueOrDefault() != signerLabelState).ToList().ForEach(
                s =>
                        multirequest.Requests.Add(
                            new SetStateRequest() {
                                EntityMoniker = s.ToEntityReference(),
                                State = signerLabelState.ToOptionSetValue(),
                                Status = defaultOption
                            })
                 );

            var textTagState = activate ? esl_texttagState.Active : esl_texttagState.Inactive;

            // Only labels whose tag collection is loaded contribute tags.
            parent.esl_convention_signerlabel?.Where(l => l.esl_label_texttag != null)
                .SelectMany(l => l.esl_label_texttag)?.Where(t => t.statecode.GetValueOrDefault() != textTagState).ToList().ForEach(
                    t =>
                        multirequest.Requests.Add(
                            new SetStateRequest() {
                                EntityMoniker = t.ToEntityReference(),
                                State = textTagState.ToOptionSetValue(),
                                Status = defaultOption
                            })
                );


            var fieldMappingState = activate ? esl_fieldmappingState.Active : esl_fieldmappingState.Inactive;

            // Field mappings follow the same filter-and-queue pattern as signer labels.
            parent.esl_convention_fieldmapping?.Where(d => d.statecode.GetValueOrDefault() != fieldMappingState).ToList().ForEach(
                f =>
                        multirequest.Requests.Add(
                            new SetStateRequest() {
                                EntityMoniker = f.ToEntityReference(),
                                State = fieldMappingState.ToOptionSetValue(),
                                Status = defaultOption
                            })
                );

            var fieldReferenceState = activate ? esl_fieldreferenceState.Active : esl_fieldreferenceState.Inactive;

            // References come only from mappings whose reference collection is loaded.
            parent.esl_convention_fieldmapping?.Where(f => f.esl_fieldmapping_fieldreference != null)
                .SelectMany(f => f.esl_fieldmapping_fieldreference)?.Where(t => t.statecode.GetValueOrDefault() != fieldReferenceState).ToList().ForEach(
                    t =>
                        multirequest.Requests.Add(
                            new SetStateRequest() {
                                EntityMoniker = t.ToEntityReference(),
                                State = fieldReferenceState.ToOptionSetValue(),
                                Status = defaultOption
                            })
                );

            // The service is called only when at least one child needs a change.
            if (multirequest.Requests.Count > 0)
                service.Execute(multirequest);
        }
    }
}

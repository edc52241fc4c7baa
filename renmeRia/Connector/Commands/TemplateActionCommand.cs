/*
 * A configurable template action that reads a template id from the command record, loads the
 * template and checks its status. It then runs a synchronisation hook, can move the template to a
 * new state, and writes a response. What it does is set by its properties: ValidStatus,
 * ErrorWrongStatus, StatusToSet, SynchWithEsl and Response. This lets one class serve several
 * template transitions. Format and InvalidOperation failures become renmeRiaException built from a
 * resource string with the id, the target status and the detail.
 */
namespace renmeRia.Connector.Commands
{
    using System;
    using System.Linq;

    using Contract;
    using Contract.Service;

    using Data;

    using Extensions;

    using Microsoft.Crm.Sdk.Messages;
    using Microsoft.Xrm.Sdk;

    public class TemplateActionCommand : BaseCommand
    {
        #region Properties

        /// <summary>
        /// Defaults to a no-op so Execute can call it without a null check.
        /// </summary>
        public Action<ICommand, IPackageService, esl_template> SynchWithEsl { get; set; } = (c, s, p) => { };
        #endregion

        public TemplateActionCommand(ILocalPluginContext context) : base(context)
        {
        }

        public override void Execute(Entity targetEntity)
        {
            var templateIdText = "<Not Set>";
            try
            {
                var parameter = targetEntity.GetAttributeValue<object>(esl_plugincommand.Fields.esl_parameter1) as string ?? string.Empty;
                var templateId = GetParameters(parameter);
                templateIdText = templateId.ToString();

                var template = Context.DataContext.LoadTemplate(templateId, true);
                var status = template.statuscode.ToEnum<esl_template_statuscode>();
                // The status check runs only when ErrorWrongStatus is set; with it null, a status
                // outside ValidStatus passes.
                if ((!ValidStatus.Contains(status)) && (ErrorWrongStatus !=null))
                {
                    throw new renmeRiaException(ErrorWrongStatus(status.ToString()));
                }

                // Runs before any state change, so an exception here leaves the template's state
                // untouched.
                SynchWithEsl(this, GetConnector(), template);

                // Zero or a negative value means no state change is requested.
                if ((StatusToSet> 0))
                {
                    // Prepared and Draft are active statuses and any other status is inactive. For
                    // example, StatusToSet equal to Draft's value gives Active, while any other
                    // positive value gives Inactive.
                    var state = (StatusToSet == esl_template_statuscode.Prepared.ToInt() ||
                                  StatusToSet == esl_template_statuscode.Draft.ToInt())
                        ? esl_templateState.Active : esl_templateState.Inactive;
                    var setStateRequest = new SetStateRequest {
                        EntityMoniker = template.ToEntityReference(),
                        State = state.ToOptionSetValue(),
                        Status = StatusToSet.ToOptionSetValue()
                    };
                    Context.OrganizationService.Execute(setStateRequest);
                }
                targetEntity[esl_plugincommand.Fields.esl_response] = GetResponse(template);
            }
            catch (FormatException)
            {
                // The bad-Guid message carries the template id, which is still "<Not Set>" when
                // parsing the parameter failed.
                throw new renmeRiaException(string.Format(Resources.exception_CAN_NOT_BE, templateIdText, StatusToSet, " (Bad Guid)"));
            }
            catch (InvalidOperationException ex)
            {
                // Unlike the bad-Guid case, the exception's own message is appended as the detail.
                throw new renmeRiaException(string.Format(Resources.exception_CAN_NOT_BE, templateIdText, StatusToSet, ex.Message));
            }
        }

        #region supporting methods

        /// <summary>
        /// A fixed Response wins. Otherwise esl_designerurl is formatted with {0} as the template's
        /// session token and {1} as its web template id.
        /// </summary>
        protected string GetResponse(esl_template template)
        {
            return string.IsNullOrWhiteSpace(Response) ? string.Format(Context.Settings.esl_designerurl, template.SenderSessionToken, template.esl_webtemplateid) : Response;
        }

        #endregion
        #region Configurable properies
        /// <summary>
        /// Statuses from which this action may run; compared against the loaded template's
        /// statuscode.
        /// </summary>
        public esl_template_statuscode[] ValidStatus { get; set; }
        /// <summary>
        /// Builds the error text from the current status name; also acts as the switch that enables
        /// the status check.
        /// </summary>
        public Func<string, string> ErrorWrongStatus { get; set; }
        /// <summary>
        /// Integer status code to apply; it is also placed in the error messages.
        /// </summary>
        public int StatusToSet { get; set; }
        #endregion
    }
}

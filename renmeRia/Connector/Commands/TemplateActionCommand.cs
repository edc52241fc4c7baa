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

    /// <summary>
    /// Runs a configurable template action. It checks the current status, runs the sync hook, and
    /// can then move the template to a new status.
    /// </summary>
    public class TemplateActionCommand : BaseCommand
    {
        #region Properties

        /// <summary>
        /// Defaults to a no-op so callers that need no sync step can leave it unset.
        /// </summary>
        public Action<ICommand, IPackageService, esl_template> SynchWithEsl { get; set; } = (c, s, p) => { };
        #endregion

        public TemplateActionCommand(ILocalPluginContext context) : base(context)
        {
        }

        public override void Execute(Entity targetEntity)
        {
            var correlationId = "<Not Set>";
            try
            {
                var correlationXml = targetEntity.GetAttributeValue<object>(esl_plugincommand.Fields.esl_parameter1) as string ?? string.Empty;
                var validatingEntityGuid = GetParameters(correlationXml);
                correlationId = validatingEntityGuid.ToString();

                var validatingEntity = Context.DataContext.LoadTemplate(validatingEntityGuid, true);
                var correlationXmlStatus = validatingEntity.statuscode.ToEnum<esl_template_statuscode>();
                // The status check runs only when ErrorWrongStatus is set. With no message
                // factory, any status is accepted.
                if ((!ValidStatus.Contains(correlationXmlStatus)) && (ErrorWrongStatus !=null))
                {
                    throw new renmeRiaException(ErrorWrongStatus(correlationXmlStatus.ToString()));
                }

                SynchWithEsl(this, GetConnector(), validatingEntity);

                // A StatusToSet of zero or below means the action leaves the template status
                // unchanged.
                if ((StatusToSet> 0))
                {
                    // Prepared and Draft belong to the Active state, and every other status is set
                    // with the Inactive state. The state and status must agree or SetState fails.
                    var state = (StatusToSet == esl_template_statuscode.Prepared.ToInt() ||
                                  StatusToSet == esl_template_statuscode.Draft.ToInt())
                        ? esl_templateState.Active : esl_templateState.Inactive;
                    var setStateRequest = new SetStateRequest {
                        EntityMoniker = validatingEntity.ToEntityReference(),
                        State = state.ToOptionSetValue(),
                        Status = StatusToSet.ToOptionSetValue()
                    };
                    Context.OrganizationService.Execute(setStateRequest);
                }
                targetEntity[esl_plugincommand.Fields.esl_response] = GetResponse(validatingEntity);
            }
            catch (FormatException)
            {
                // The bad-Guid message carries the correlation id, which is still "<Not Set>" when
                // parsing the parameter failed.
                throw new renmeRiaException(string.Format(Resources.exception_CAN_NOT_BE, correlationId, StatusToSet, " (Bad Guid)"));
            }
            catch (InvalidOperationException ex)
            {
                throw new renmeRiaException(string.Format(Resources.exception_CAN_NOT_BE, correlationId, StatusToSet, ex.Message));
            }
        }

        #region supporting methods

        protected string GetResponse(esl_template package)
        {
            // An explicit Response wins over the default. Otherwise the designer URL format takes
            // {0} as the session token and {1} as the web template id.
            return string.IsNullOrWhiteSpace(Response) ? string.Format(Context.Settings.esl_designerurl, package.SenderSessionToken, package.esl_webtemplateid) : Response;
        }

        #endregion
        #region Configurable properies
        public esl_template_statuscode[] ValidStatus { get; set; }
        public Func<string, string> ErrorWrongStatus { get; set; }
        public int StatusToSet { get; set; }
        #endregion
    }
}

/*
 * Activates the convention whose id is in the command's first parameter, but only if it passes
 * validation, and writes the outcome to esl_response in every case. The convention and its
 * children are loaded first. The tags of all its labels are then registered in the container, and
 * a validator resolved from that container fills an error dictionary. Only an empty dictionary
 * leads to the state change; a thrown exception is traced and turned into a response message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;
using Microsoft.Crm.Sdk.Messages;
using Unity;
using Microsoft.Xrm.Sdk;

namespace renmeRia.Connector.Commands
{
	public class ActivateConventionCommand : BaseCommand
	{
		public ActivateConventionCommand(ILocalPluginContext context) : base(context)
		{
		}

		public override void Execute(Entity targetEntity)
		{
			var command = targetEntity.ToEntity<esl_plugincommand>();

			var result = "OK";
			try
			{
				var convention = Context.DataContext.esl_conventionSet.First(c => c.Id == new Guid(command.esl_parameter1));
				Context.DataContext.LoadChildren(convention);

				var allTags = convention.Labels.SelectMany(l => l.Tags).ToList();
				// Registered before the validator is resolved, so that resolution can receive this
				// convention's tags.
				Context.Container.RegisterInstance<IEnumerable<esl_texttag>>(allTags);

				var validator = Context.Container.Resolve<IValidator<esl_convention>>();
				var errors = new Dictionary<string, string>();
				validator.Validate(convention, errors);
				if (errors.Count == 0)
				{
					var request = new SetStateRequest
					{
						EntityMoniker = convention.ToEntityReference(),
						State = esl_conventionState.Inactive.ToOptionSetValue(),
						Status = esl_convention_statuscode.Activated.ToOptionSetValue()
					};
					Context.OrganizationService.Execute(request);
				}
				else
				{
					// For example, the errors Name→required and Labels→empty give "Name: required;
					// Labels: empty".
					result = string.Join("; ", errors.Select(e => e.Key + ": " + e.Value));
				}
			}
			catch (Exception exception)
			{
				Context.TracingService.Trace($"{GetType().Name}.{MethodBase.GetCurrentMethod().Name}|{exception.Message}");
				result = "Convention is not valid for activation " + exception.Message;
			}
			finally
			{
				targetEntity["esl_response"] = result;
			}
		}
	}
}

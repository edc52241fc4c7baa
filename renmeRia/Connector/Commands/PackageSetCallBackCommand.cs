/*
 * Registers a notification callback with the connector service and records the outcome in
 * esl_response. With an empty client id, the URL in the first parameter goes to
 * RegisterEslNotifications. Otherwise a CallBackConfiguration goes to RegisterCallBackApi, and its
 * return value becomes the response. That configuration is built from settings read from CRM, with
 * both URLs set to the third parameter and with the current organization name.
 */
using renmeRia.Connector.Contract;
using renmeRia.Connector.Data;
using renmeRia.Connector.Contract.Service;
using Unity;
using Microsoft.Xrm.Sdk;
using System;

namespace renmeRia.Connector.Commands
{
	public class PackageSetCallBackCommand : BaseCommand
	{
		#region Public Constructors

		public PackageSetCallBackCommand(ILocalPluginContext context) : base(context)
		{
		}

		#endregion Public Constructors

		#region Public Methods

		public override void Execute(Entity targetEntity)
		{
			var configUrl = string.Empty;
			if (targetEntity.Attributes.Contains("esl_parameter3"))
			{
				configUrl = targetEntity.GetAttributeValue<string>("esl_parameter3");
			}

			// This read sits outside the try, so a failure here propagates without writing
			// esl_response.
			var serviceUrl = (string) targetEntity["esl_parameter1"];

			var result = "[Not Set]";
			try
			{
				var connector = Context.Container.Resolve<IEslConnectorService>();
				if (string.IsNullOrEmpty(Context.Settings.esl_clientid))
				{
					connector.RegisterEslNotifications(serviceUrl);
					result = "renmeRia Notification Service : callback URL has been set (Clientid empty)";
				}
				else
				{
					var organizationName = Context.PluginExecutionContext.OrganizationName;
					var request = new CallBackConfiguration(Context.ReadSettingsFromCrm())
					{
						Url = configUrl,
						ApiUrl = configUrl,
						OrganizationName = organizationName
					};
					result = connector.RegisterCallBackApi(request);
				}
			}
			catch (Exception e)
			{
				result = "error: " + e.Message;
				// The inner exception's message and any Url entry in the exception data are
				// appended after the message, separated by spaces.
				if (e.InnerException != null)
				{
					result += " " + e.InnerException.Message;
				}
				if (e.Data.Contains("Url")) 
				{
					result += " " + e.Data["Url"];
				}
				
			}
			finally
			{
				targetEntity["esl_response"] = result;
			}
		}

		#endregion Public Methods
	}
}

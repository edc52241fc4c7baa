/*
 * Runs one configurable package action. It loads the package whose id is in the first parameter
 * and checks its status against ValidStatus. It then calls the SynchWithEsl hook with the package
 * service and optionally moves the package to StatusToSet before writing a response to
 * esl_response. Callers set the behaviour through the public properties. An
 * InvalidOperationException is rethrown as renmeRiaException, carrying the package id and the
 * target status.
 */
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;
using Microsoft.Crm.Sdk.Messages;
using Microsoft.Xrm.Sdk;
using System;
using System.Linq;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Contract.Service;

namespace renmeRia.Connector.Commands
{
	public class PackageActionCommand : BaseCommand
	{
		#region Public Constructors

		public PackageActionCommand(ILocalPluginContext context) : base(context)
		{
		}

		#endregion Public Constructors

		/// <summary>
		/// Defaults to a no-op, so commands that need no synchronisation can leave it unset.
		/// </summary>
		public Action<ICommand, IPackageService, esl_package> SynchWithEsl { get; set; } = (c, s, p) => { };

			#region Public Methods

		public override void Execute(Entity targetEntity)
		{
			var packageIdText = "<Not Set>";
			try
			{
				// A missing parameter becomes an empty string, which fails GUID parsing and raises
				// renmeRiaException rather than InvalidOperationException.
				var id = GetParameters(targetEntity.GetAttributeValue<object>("esl_parameter1") as string ?? string.Empty);

				packageIdText = id.ToString();

				var package = Context.DataContext.LoadPackage(id, true);
				var status = package.statuscode.ToEnum<esl_package_statuscode>();
				if (!ValidStatus.Contains(status))
				{
					throw new InvalidOperationException(ErrorWrongStatus(package.FormattedValues["statuscode"]));
				}

				SynchWithEsl(this, GetConnector(), package);

				// A StatusToSet of zero or less skips the state change. Prepared and Draft pair
				// with the Active state and any other status with Completed; for example,
				// StatusToSet equal to Draft.ToInt() sets Active.
				if (StatusToSet > 0)
				{
					var state = (StatusToSet == esl_package_statuscode.Prepared.ToInt() || StatusToSet == esl_package_statuscode.Draft.ToInt()) ? esl_packageState.Active : esl_packageState.Completed;
					var request = new SetStateRequest
					{
						EntityMoniker = package.ToEntityReference(),
						State = state.ToOptionSetValue(),
						Status = StatusToSet.ToOptionSetValue()
					};
					Context.OrganizationService.Execute(request);
				}

				targetEntity["esl_response"] = GetResponse(package);
			}
			catch (InvalidOperationException e)
			{
				throw new renmeRiaException(string.Format(Resources.exception_CAN_NOT_BE, packageIdText, this.StatusToSet, e.Message), e);
			}
		}

		protected string GetResponse(esl_package package)
		{
			// A blank or whitespace Response falls back to the designer URL format, with {0}
			// filled by the sender session token and {1} by the web package id.
			if (string.IsNullOrWhiteSpace(Response))
			{
				return string.Format(Context.Settings.esl_designerurl, package.SenderSessionToken, package.esl_webpackageid);
			}
			return Response;
		}

		public esl_package_statuscode[] ValidStatus { get; set; }

		public Func<string, string> ErrorWrongStatus { get; set; }

		public int StatusToSet { get; set; }

		#endregion Public Methods

	}
}

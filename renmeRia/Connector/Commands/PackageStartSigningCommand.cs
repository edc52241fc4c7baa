/*
 * Produces a signer URL for a package that has already been sent, and writes it into the command
 * record's response field. Execute reads the package id from the first parameter and loads only
 * the package's web package id. GetSignerUrl then finds the initiating user's email and fetches
 * the remote package through the resolved connector service. If the package is in SENT status, it
 * requests a signer token for that email and fills the configured URL template. Bad id text and
 * InvalidOperationException are rethrown as renmeRiaException.
 */
namespace renmeRia.Connector.Commands
{
    using System;
    using System.Linq;
    using System.Reflection;

    using Contract;
    using Contract.Service;

    using Data;

    using Unity;
    using Microsoft.Xrm.Sdk;
    using Microsoft.Xrm.Sdk.Query;

    using Ralnevio.ESL.SDK;

    public class PackageStartSigningCommand : BaseCommand
    {
        public PackageStartSigningCommand(ILocalPluginContext context) : base(context)
        {
        }

        public override void Execute(Entity targetEntity)
        {
            // Declared outside the try so both catch blocks can report whatever id text was read,
            // or this placeholder if reading failed first.
            var packageIdText = "<Not Set>";

            try
            {
                // A missing or non-string parameter falls back to Guid.Empty's text, so the Guid
                // constructor never receives null.
                packageIdText = targetEntity.GetAttributeValue<object>(esl_plugincommand.Fields.esl_parameter1) as string ?? Guid.Empty.ToString();
                // Malformed text throws FormatException here, which the first catch turns into the
                // bad-Guid message.
                var packageId = new Guid(packageIdText);
                var package = Context.OrganizationService.Retrieve(esl_package.EntityLogicalName, packageId, new ColumnSet(new[] { esl_package.Fields.esl_webpackageid })).ToEntity<esl_package>();
                if (string.IsNullOrEmpty(package.esl_webpackageid))
                {
                    throw new renmeRiaException("Please send package before start signing.");
                }
                // The response field carries the formatted signer URL back to the caller of the
                // command.
                targetEntity[esl_plugincommand.Fields.esl_response] = GetSignerUrl(package);
            }
            catch (FormatException)
            {
                throw new renmeRiaException("Template can not be De-Activated" + packageIdText + "(Bad Guid)");
            }
            catch (InvalidOperationException)
            {
                // Also reached when First() in GetSignerUrl finds no matching system user, because
                // that catch rethrows the original exception.
                throw new renmeRiaException("Template can not be De-Activated" + packageIdText);
            }
        }

        private string GetSignerUrl(esl_package package)
        {
            // Returns a message as the response text instead of throwing, unlike the check in
            // Execute.
            if (string.IsNullOrWhiteSpace(package.esl_webpackageid))
            {
                return "esl_webpackageid is empty";
            }

            try
            {
                var userID = Context.PluginExecutionContext.InitiatingUserId;
                // The email is lowercased before being sent with the token request.
                var email = Context.DataContext.SystemUserSet.First(u => u.Id == userID).InternalEMailAddress.ToLowerInvariant();
                var service = Context.Container.Resolve<IEslConnectorService>();
                var documentPackage = service.Get(new PackageId(package.esl_webpackageid));

                // COMPLETED is tested first so a finished package gets its own message; every
                // other status except SENT gets the send-first message.
                if (documentPackage.Status == DocumentPackageStatus.COMPLETED)
                {
                    throw new renmeRiaException("You have already signed this document.");
                }

                if (documentPackage.Status != DocumentPackageStatus.SENT)
                {
                    throw new renmeRiaException("Please send package before start signing.");
                }

                // The token is kept only on the in-memory package object and used for formatting
                // below.
                var token = service.GetSignerAuthenticationToken(documentPackage.Id.ToString(), email);
                package.SenderSessionToken = token;
            }
            catch (Exception ex)
            {
                // Traces type, method and message, then rethrows with the original stack.
                Context.TracingService.Trace(string.Format("{0}.{1}|{2}", GetType().Name, MethodBase.GetCurrentMethod().Name, ex.Message));
                throw;
            }

            // esl_signerurl is a composite format string: {0} receives the token and {1} the web
            // package id, each replaced by "<not set>" when null.
            return string.Format(Context.Settings.esl_signerurl, package.SenderSessionToken ?? "<not set>", package.esl_webpackageid ?? "<not set>");
        }
    }
}

/*
 * Applies package events reported on esl_renmerianotification records to the matching CRM package
 * and its signers. A create is processed directly; an update is processed only when its message
 * starts with "$replay", and then the post-image supplies the full record. ProcessNotification
 * finds the package by its web package id, and ProcessFor links it to the notification, then
 * switches on the event to set package state or signer status or to run a workflow. The outcome is
 * written back onto the notification: success text, or "Failed" with the exception message. Remote
 * package data comes from the connector service and can be cached in the execution's shared
 * variables.
 */
using System;
using System.Linq;
using renmeRia.Connector;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Contract.Service;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;
using Microsoft.Crm.Sdk.Messages;
using Unity;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Query;
using Ralnevio.ESL.SDK;
using ArgumentOutOfRangeException = System.ArgumentOutOfRangeException;
using Entity = Microsoft.Xrm.Sdk.Entity;

namespace renmeRia.Crm.Plugins
{
    public class NotificationPlugin : PluginBase
    {
        public NotificationPlugin()
        {
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.POST_OPERATION, "Create", "esl_renmerianotification", ExecutePostCreate));
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.POST_OPERATION, "Update", "esl_renmerianotification", ExecutePostUpdate));
        }
        
        private void ExecutePostUpdate(ILocalPluginContext context)
        {
            var notification = context.GetTarget().ToEntity<esl_renmerianotification>();

            // The test runs on lowercased text, so "$REPLAY" also matches; a null message gives
            // null, which != true treats as no replay. The "Replayed on ..." text this handler
            // writes back does not start with "$replay", so when that update triggers this handler
            // again, it returns here.
            if (notification.esl_message?.ToLowerInvariant().StartsWith("$replay", StringComparison.InvariantCulture) != true)
                return;

            try
            {
                // An update target may hold only the changed fields, so the registered "PostImage"
                // image supplies the package id, status and session.
                ProcessNotification(context, context.PluginExecutionContext.PostEntityImages["PostImage"].ToEntity<esl_renmerianotification>());
                UpdateTarget(context.OrganizationService, notification.Id, "Notification processed successfully!", $"Replayed on {DateTime.Now:yyyy-MM-dd HH:mm:ss}");
            }
            catch (Exception e)
            {
                // Any exception, including an unaccepted event thrown by ProcessFor, is recorded
                // on the notification instead of failing the update.
                UpdateTarget(context.OrganizationService, notification.Id, "Failed", e.Message);
            }
        }

        private void ExecutePostCreate(ILocalPluginContext context)
        {
            var notification = context.GetTarget().ToEntity<esl_renmerianotification>();

            try
            {
                ProcessNotification(context, notification);
                // An empty message replaces whatever text the creator put in esl_message.
                UpdateTarget(context.OrganizationService, notification.Id, "Notification processed successfully!", string.Empty);
            }
            catch (Exception e)
            {
                UpdateTarget(context.OrganizationService, notification.Id, "Failed", e.Message);
            }
        }

        private void ProcessNotification(ILocalPluginContext context, esl_renmerianotification notification)
        {
            // When esl_ActionTriggerDisabled is true, or no package matches, nothing is done, yet
            // the callers still mark the notification as processed successfully.
            if (notification.esl_ActionTriggerDisabled == true)
                return;

            // Matches on the remote package id string, not the CRM record id; if several packages
            // share it, the first returned is used.
            var package =
                context.DataContext.esl_packageSet.FirstOrDefault(p => p.esl_webpackageid == notification.esl_packageid);

            if (package != null)
                ProcessFor(context, notification, package);
        }

        private void ProcessFor(ILocalPluginContext context, esl_renmerianotification notification, esl_package package)
        {
            // The link to the package is written before the event is handled, so it stays set even
            // when the switch throws and the caller records a failure.
            AddPackageToTarget(context.OrganizationService, notification.Id, package.ToEntityReference());

            var status = (notification["esl_status"] as string).ToEnum<PackageEvents>();
            switch (status)
            {
                case PackageEvents.PACKAGE_ARCHIVE:
                    UpdateRecordState(context.OrganizationService, package.ToEntityReference(),
                        esl_packageState.Completed.ToOptionSetValue(),
                        esl_package_statuscode.Archived.ToOptionSetValue());
                    break;
                case PackageEvents.PACKAGE_TRASH:
                    UpdateRecordState(context.OrganizationService, package.ToEntityReference(),
                        esl_packageState.Completed.ToOptionSetValue(),
                        esl_package_statuscode.Trashed.ToOptionSetValue());
                    break;
                case PackageEvents.PACKAGE_COMPLETE:
                    UpdateRecordState(context.OrganizationService, package.ToEntityReference(),
                        esl_packageState.Inactive.ToOptionSetValue(),
                        esl_package_statuscode.PendingDownload.ToOptionSetValue());
                    // Runs after the status change; if no workflow with this name is found, the
                    // step is skipped without error.
                    RunWorkflow(context.OrganizationService, package, "PackagePostCompleteWorkflow");
                    break;
                case PackageEvents.PACKAGE_ACTIVATE:
                    // Each signer with at least one signature in the remote package is marked no
                    // action taken and counts toward total; every other signer is marked email
                    // sent. For example, 3 signers of whom 1 has no signature give "0" of 2.
                    context.DataContext.LoadSigners(package);
                    // Collects one "FullName - label" line per signer, saved as the package's
                    // status details.
                    var statusDetails = new System.Text.StringBuilder();
                    int total = 0;
                    package.Signers.ToList().ForEach(crmSigner =>
                    {
                        var newStatus = SignerHasSignature(context, notification.esl_packageid, crmSigner.esl_emailaddress)
                            ? esl_signer_esl_signingstatus.Noactiontaken
                            : esl_signer_esl_signingstatus.Emailsent;

                        if (newStatus == esl_signer_esl_signingstatus.Noactiontaken)
                            total++;
                        
                        statusDetails.AppendLine($"{crmSigner.FullName} - " + (newStatus == esl_signer_esl_signingstatus.Noactiontaken ? Resources._Noactiontaken : Resources._Signaturenotrequired));
                        UpdateSigner(context.OrganizationService, crmSigner.Id, newStatus);
                    });
                    
                    UpdateRecordState(context.OrganizationService, package.ToEntityReference(),
                        esl_packageState.Inactive.ToOptionSetValue(),
                        esl_package_statuscode.Sent.ToOptionSetValue());

                    // A new entity holding only the id and two fields is sent, so no other package
                    // attributes are overwritten.
                    var target = new esl_package
                    {
                        Id = package.Id,
                        esl_completedsignercount = string.Format(Resources.MiddleOf, "0", total),
                        esl_statusdetails = statusDetails.ToString()
                    };
                    
                    context.OrganizationService.Update(target);
                    break;
                case PackageEvents.PACKAGE_EXPIRE:
                    UpdateRecordState(context.OrganizationService, package.ToEntityReference(),
                        esl_packageState.Active.ToOptionSetValue(),
                        esl_package_statuscode.Expired.ToOptionSetValue());
                    break;
                case PackageEvents.PACKAGE_OPT_OUT:
                    UpdateRecordState(context.OrganizationService, package.ToEntityReference(),
                        esl_packageState.Active.ToOptionSetValue(),
                        esl_package_statuscode.OptedOut.ToOptionSetValue());
                    context.DataContext.LoadSigners(package);
                    // The notification's session identifies the signer; the UpdateSigner overload
                    // below shows how it is matched.
                    UpdateSigner(context, package, notification.esl_session, esl_signer_esl_signingstatus.Optedout);
                    break;
                case PackageEvents.PACKAGE_DECLINE:
                    UpdateRecordState(context.OrganizationService, package.ToEntityReference(),
                        esl_packageState.Active.ToOptionSetValue(),
                        esl_package_statuscode.Declined.ToOptionSetValue());
                    context.DataContext.LoadSigners(package);
                    UpdateSigner(context, package, notification.esl_session, esl_signer_esl_signingstatus.Declined);
                    break;
                case PackageEvents.PACKAGE_DEACTIVATE:
                    UpdateRecordState(context.OrganizationService, package.ToEntityReference(),
                        esl_packageState.Active.ToOptionSetValue(),
                        esl_package_statuscode.Prepared.ToOptionSetValue());
                    break;
                case PackageEvents.SIGNER_COMPLETE:
                    // Only the signer's status changes; the package keeps its current state.
                    UpdateSigner(context, package, notification.esl_session, esl_signer_esl_signingstatus.Completed);
                    break;
                // These events are accepted but change nothing in CRM.
                case PackageEvents.PACKAGE_CREATE:
                case PackageEvents.PACKAGE_RESTORE:
                case PackageEvents.PACKAGE_DELETE:
                case PackageEvents.PACKAGE_READY_FOR_COMPLETE:
                case PackageEvents.DOCUMENT_SIGNED:
                case PackageEvents.AcceptedEvents:
                case PackageEvents.ROLE_REASSIGN:
                case PackageEvents.NonPackage:
                case PackageEvents.None:
                    break;
                // Any other value throws, and the callers' catch saves the exception message on
                // the notification, cut to 100 characters.
                default:
                    throw new ArgumentOutOfRangeException("[status] as a value that is not accepted:" + status);
            }
        }

        private void UpdateTarget(IOrganizationService service, Guid id, string processed, string message)
        {
            // For example, a 250-character exception message is cut to its first 100 characters
            // before saving.
            if (message.Length > 100)
                message = message.Substring(0, 100);

            var target = new esl_renmerianotification()
            {
                Id = id,
                EntityState = EntityState.Changed,
                esl_message = message,
                esl_processed = processed
            };

            service.Update(target);
        }

        private void AddPackageToTarget(IOrganizationService service, Guid id, EntityReference package)
        {
            var target = new esl_renmerianotification
            {
                Id = id,
                EntityState = EntityState.Changed,
                esl_Package = package
            };

            service.Update(target);
        }

        private void UpdateSigner(ILocalPluginContext context, esl_package package, string session,
            esl_signer_esl_signingstatus status)
        {
            context.DataContext.LoadSigners(package);

            // A blank session leaves every signer unchanged.
            if (!string.IsNullOrWhiteSpace(session))
            {
                // A session that is not a GUID yields Guid.Empty instead of throwing; sessions
                // that match no signer are handled by the email lookup below.
                var id = MakeGuid(session);

                // Matches either the CRM signer id or the stored remote signer id, which is
                // compared with the GUID's lowercase hyphenated string form.
                if (package.Signers.Any(s => s.Id == id || s.esl_eslsignerid == id.ToString()))
                {
                    var signer = package.Signers.First(s => s.Id == id || s.esl_eslsignerid == id.ToString());

                    UpdateSigner(context.OrganizationService, signer.Id, status);
                }
                else
                {
                    // The session is resolved to an email through the remote package, and the
                    // first CRM signer with exactly that address is updated; no match updates
                    // nothing.
                    var email = GetSignerFromSession(context, package.esl_webpackageid, session);
                    var signer = package.Signers.FirstOrDefault(s => s.esl_emailaddress == email);

                    if (signer != null)
                        UpdateSigner(context.OrganizationService, signer.Id, status);
                }
            }
        }

        private void UpdateSigner(IOrganizationService service, Guid id, esl_signer_esl_signingstatus status)
        {
            var target = new esl_signer
            {
                Id = id,
                EntityState = EntityState.Changed,
                ["esl_signingstatus"] = status.ToOptionSetValue()
            };

            service.Update(target);
        }


        private string GetSignerFromSession(ILocalPluginContext context, string packageId, string session)
        {
            DocumentPackage package;

            // Reads a package cached earlier by SignerHasSignature in the same execution, but
            // never stores one itself.
            if (context.PluginExecutionContext.SharedVariables.ContainsKey(packageId))
                package = context.PluginExecutionContext.SharedVariables[packageId] as DocumentPackage;
            else
                package = context.Container.Resolve<IEslConnectorService>().Get(new PackageId(packageId));

            // A session that matches no remote signer falls back to the sender's email, so the
            // status then goes to a CRM signer with the sender's address, if one exists.
            return package.Signers.FirstOrDefault(s => s.Id == session)?.Email ?? package.SenderInfo.Email;
        }

        private bool SignerHasSignature(ILocalPluginContext context, string packageId, string email)
        {
            DocumentPackage package;

            if (context.PluginExecutionContext.SharedVariables.ContainsKey(packageId))
                package = context.PluginExecutionContext.SharedVariables[packageId] as DocumentPackage;
            else
            {
                package = context.Container.Resolve<IEslConnectorService>().Get(new PackageId(packageId));
                // Caching here lets the PACKAGE_ACTIVATE loop fetch the remote package once
                // instead of once per signer.
                context.PluginExecutionContext.SharedVariables[packageId] = package;
            }

            // True when any signature on any document carries this email, compared with exact,
            // case-sensitive string equality.
            return package.Documents.SelectMany(d => d.Signatures).Any(s => s.SignerEmail == email);
        }

        /// <summary>
        /// Parsing failures of all three kinds become Guid.Empty, so callers need no try block.
        /// </summary>
        private Guid MakeGuid(string value)
        {
            try
            {
                return new Guid(value);
            }
            catch (ArgumentNullException)
            {
                return Guid.Empty;
            }
            catch (FormatException)
            {
                return Guid.Empty;
            }
            catch (OverflowException)
            {
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Starts the named workflow on the given record, identified only by its id.
        /// </summary>
        private void RunWorkflow(IOrganizationService service, Entity entity, string workflowName)
        {
            var workflowId = GetWorkflowId(service, workflowName);
            if (workflowId == Guid.Empty)
                return;

            var request = new ExecuteWorkflowRequest
            {
                WorkflowId = workflowId,
                EntityId = entity.Id,
            };

            service.Execute(request);
        }

        private Guid GetWorkflowId(IOrganizationService service, string workflowName)
        {
            var query = new QueryExpression("workflow")
            {
                ColumnSet = new ColumnSet(true),
            };
            query.Criteria.Conditions.Add(new ConditionExpression("name", ConditionOperator.Equal, workflowName));
            // A null parentworkflowid restricts the match to the workflow definition record; if
            // several share the name, the first returned is used, since no order is set.
            query.Criteria.Conditions.Add(new ConditionExpression("parentworkflowid", ConditionOperator.Null));

            var result = service.RetrieveMultiple(query);
            // A null result or no match gives Guid.Empty, which RunWorkflow treats as nothing to
            // run.
            if (result != null && result.Entities.Count > 0)
            {
                return result.Entities[0].Id;
            }

            return Guid.Empty;
        }
    }
}

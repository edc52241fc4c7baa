/*
 * Keeps signer records of a package consistent through their create, update and delete events. On
 * create, name, email and signer type are copied from a linked contact, lead or user. On update, a
 * new signing status is first stamped and described on the target; after the save, signer labels
 * change active state and the owning package's status summary and completed count are rewritten.
 * Deletes are refused for package owners and inactive signers, and after a delete the package's
 * remaining signers are reordered by signing order. The handlers share no state; each reads only
 * the target and the entity images of its own event.
 */
using renmeRia.Connector;
using renmeRia.Connector.Commands;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Contract.Service;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;
using Unity;
using Unity.Resolution;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Data = renmeRia.Connector.Data;

namespace renmeRia.Crm.Plugins
{
    /// <summary>
    /// Each handler is tied to a pipeline stage, a message and the esl_signer entity through a
    /// tuple added in the constructor.
    /// </summary>
    public class SignerPlugin : PluginBase
    {
        public SignerPlugin()
        {
            // Create and update use pre-operation handlers, so the fields they set on the target
            // are saved by the same request without a second update.
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.PRE_OPERATION, "Create", "esl_signer",
                ExecutePreCreate));
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.PRE_OPERATION, "Update", "esl_signer",
                ExecutePreUpdate));
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.POST_OPERATION, "Update", "esl_signer",
                ExecutePostOperation));
            // Delete checks run at pre-validation, before the database operation, so throwing
            // there cancels the delete.
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.PRE_VALIDATION, "Delete", "esl_signer",
                ExecutePreDeleteOperation));
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.POST_OPERATION, "Delete", "esl_signer",
                ExecutePostDeleteOperation));
        }

        private void ExecutePreDeleteOperation(ILocalPluginContext context)
        {
            var pluginContext = context.PluginExecutionContext;
            // A depth above 1 means the delete was started from inside another pipeline operation,
            // and then the checks are skipped. Without an image named PreImage there is nothing to
            // check, so the delete goes ahead.
            if (pluginContext.Depth > 1 || !pluginContext.PreEntityImages.ContainsKey("PreImage"))
            {
                return;
            }

            var record = pluginContext.PreEntityImages["PreImage"].ToEntity<Data.esl_signer>();
            // A missing owner flag counts as false, so only signers explicitly marked as package
            // owner are protected.
            if (record.esl_ispackageowner.GetValueOrDefault())
            {
                throw new renmeRiaException("Cannot delete the package owner");
            }

            if (record.statecode.ToInt() == Data.esl_signerState.Inactive.ToInt())
            {
                throw new renmeRiaException("Signer delete aborted because status does not allow it.");
            }
        }

        private void ExecutePostDeleteOperation(ILocalPluginContext context)
        {
            // The record no longer exists at post-operation, so its package is read from the
            // pre-image. If there is no pre-image, no reordering happens.
            if (context.PluginExecutionContext.PreEntityImages.ContainsKey("PreImage"))
            {
                // The ReorderChildren command is set up to load the package's signers and to order
                // them by esl_signingorder.
                var packageChildActionCommand = context.Container.Resolve<ICommand>("ReorderChildren",
                    new PropertyOverride("LoadChildren", PackageChildActionCommand.LoadPackageSigners),
                    new PropertyOverride("OrderField", "esl_signingorder"));

                var record = context.PluginExecutionContext.PreEntityImages["PreImage"].ToEntity<Data.esl_signer>();

                if (record.esl_packageId != null)
                {
                    // The command takes its arguments from this in-memory esl_plugincommand
                    // entity: parameter1 carries the package id and parameter2 an empty Guid.
                    var commandEntity = new Entity("esl_plugincommand")
                    {
                        ["esl_parameter1"] = record.esl_packageId.Id.ToString(),
                        ["esl_parameter2"] = Guid.Empty.ToString()
                    };
                    packageChildActionCommand.Execute(commandEntity);
                }
            }
        }

        private void ExecutePreCreate(ILocalPluginContext context)
        {
            // Only the first branch whose reference is present and that has no email on the target
            // runs, in the order contact, lead, user. If that referenced record is not found, the
            // target stays as it is and the later branches are not tried.
            var target = context.GetTarget().ToEntity<Data.esl_signer>();
            if (target.Contains("esl_contactid") && !target.Contains("esl_emailaddress"))
            {
                var contactRef = target["esl_contactid"] as EntityReference;
                var contact = context.DataContext.ContactSet.FirstOrDefault(c => c.Id == contactRef.Id);
                if (contact != null)
                {
                    target.esl_firstname = contact.FirstName;
                    target.esl_lastname = contact.LastName;
                    target.esl_emailaddress = contact.EMailAddress1;
                    target.esl_signertype = Data.esl_signertype.Contact.ToOptionSetValue();
                }
            }
            else if (target.Contains("esl_leadid") &&
                     !target.Contains("esl_emailaddress"))
            {
                var leadRef = target["esl_leadid"] as EntityReference;
                var lead = context.DataContext.LeadSet.FirstOrDefault(c => c.Id == leadRef.Id);
                if (lead != null)
                {
                    target.esl_firstname = lead.FirstName;
                    target.esl_lastname = lead.LastName;
                    target.esl_emailaddress = lead.EMailAddress1;
                    target.esl_signertype = Data.esl_signertype.Lead.ToOptionSetValue();
                }
            }
            else if (target.Contains("esl_userid") &&
                     !target.Contains("esl_emailaddress"))
            {
                var userRef = target["esl_userid"] as EntityReference;
                var user = context.DataContext.SystemUserSet.FirstOrDefault(c => c.Id == userRef.Id);
                if (user != null)
                {
                    target.esl_firstname = user.FirstName;
                    target.esl_lastname = user.LastName;
                    // Users take InternalEMailAddress, while contacts and leads take
                    // EMailAddress1.
                    target.esl_emailaddress = user.InternalEMailAddress;
                    target.esl_signertype = Data.esl_signertype.User.ToOptionSetValue();
                }
            }
        }

        private void ExecutePreUpdate(ILocalPluginContext context)
        {
            var target = context.GetTarget().ToEntity<Data.esl_signer>();
            // This runs only when the update sets the signing status, and the stamped fields go
            // into the same save.
            if (target.Contains("esl_signingstatus"))
            {
                target.esl_signingstatusmodifieddate = DateTime.Now;
                // esl_signerstatus holds the description text of the status enum. For example, a
                // change to Completed stores Completed's description followed by " on " and the
                // server's local time.
                target.esl_signerstatus = target.esl_signingstatus.Value
                    .ToEnum<Data.SignerSigningStatus>().GetDescription();
                if (new[]
                    {
                        Data.SignerSigningStatus.Declined.ToInt(),
                        Data.SignerSigningStatus.OptedOut.ToInt(),
                        Data.SignerSigningStatus.Completed.ToInt()
                    }.Contains(target.esl_signingstatus.Value))
                {
                    // The time is formatted with the current culture, so the stored text depends
                    // on the server's culture settings.
                    target.esl_signerstatus +=
                        " on " + DateTime.Now.ToString(CultureInfo.CurrentCulture);
                }
            }
        }

        private void ExecutePostOperation(ILocalPluginContext context)
        {
            context.Trace(string.Format(CultureInfo.InvariantCulture, "{0}.ExecutePostOperation()", GetType().Name));

            // This step needs both a pre-image and a post-image registered under the name
            // CustomImage, because they are indexed without a check.
            var preImage = context.PluginExecutionContext.PreEntityImages["CustomImage"].ToEntity<Data.esl_signer>();
            var postImage = context.PluginExecutionContext.PostEntityImages["CustomImage"].ToEntity<Data.esl_signer>();
            var target = context.GetTarget().ToEntity<Data.esl_signer>();

            // Lower-casing gives esl_signerlabelid, the attribute key used on the entities.
            var labelIdAttName = "esl_signerlabelId".ToLowerInvariant();
            if (target.Contains(labelIdAttName))
            {
                if (preImage.Contains(labelIdAttName))
                {
                    // A missing label compares as Guid.Empty, so setting, clearing or replacing
                    // the label all count as a change, and the previous label is set back to
                    // Active.
                    if ((preImage.esl_signerlabelId?.Id ?? Guid.Empty) != (postImage.esl_signerlabelId?.Id ?? Guid.Empty))
                    {
                        UpdateRecordState(context.OrganizationService, preImage.esl_signerlabelId,
                            Data.esl_signerlabelState.Active.ToOptionSetValue(), new OptionSetValue(-1));
                    }
                }

                if (postImage.Contains(labelIdAttName))
                {
                    // The label the signer holds after the save is set Inactive. This runs even
                    // when the label value did not change.
                    UpdateRecordState(context.OrganizationService, postImage.esl_signerlabelId,
                        Data.esl_signerlabelState.Inactive.ToOptionSetValue(), new OptionSetValue(-1));
                }
            }

            // These are the final signing statuses, the same set that pre-update stamps with a
            // time.
            var statuses = new[]
            {
                Data.SignerSigningStatus.Declined.ToInt(),
                Data.SignerSigningStatus.OptedOut.ToInt(),
                Data.SignerSigningStatus.Completed.ToInt()
            };

            // The summary is rebuilt only when this update reaches a final status, read from the
            // post-image rather than the target, for a signer of a package.
            if (target.Contains("esl_signingstatus") &&
                statuses.Contains(postImage.esl_signingstatus.Value) &&
                postImage.esl_packageId != null
            )
            {
                var packageId = postImage.esl_packageId.Id;
                // First throws if the package record cannot be found.
                var package = context.DataContext.esl_packageSet.First(p => p.Id == packageId);
                //load all the signers
                context.DataContext.LoadSigners(package, false);
                StringBuilder statusDetails = new StringBuilder();
                var count = 0;
                package.Signers.ToList().ForEach(s =>
                {
                    // Each signer adds one line of the form "FullName - signer status" to the
                    // summary.
                    statusDetails.AppendLine(string.Format("{0} - {1}", s.FullName, s.esl_signerstatus));
                    if (s.esl_signingstatus?.Value == Data.SignerSigningStatus.Completed.ToInt())
                    {
                        count++;
                    }
                });
                // A new entity object carries only the Id and the two summary fields, so the
                // update writes just those columns of the package.
                Data.esl_package records = new Data.esl_package
                {
                    Id = package.Id,
                    EntityState = Microsoft.Xrm.Sdk.EntityState.Changed,
                    esl_statusdetails = statusDetails.ToString(),
                    esl_completedsignercount = string.Format(Resources.MiddleOf,
                        count,
                        package.Signers.Count(s =>
                            (s.esl_signingstatus?.Value ??
                             Data.SignerSigningStatus.NoActionTaken.ToInt()) !=
                            Data.SignerSigningStatus.SignatureNotRequired.ToInt()
                        )
                    )
                };
                context.OrganizationService.Update(records);
            }
        }
    }
}

/*
 * Configures a Unity container with the services, validators and named plugin commands that
 * connect CRM package and template records to the ESL SDK client. Services use a hierarchical
 * lifetime, so each child container built from this one gets its own instances, while validators
 * are transient. Commands are named ICommand registrations resolved by a string key such as
 * CreatePackage. Most get their behaviour from injected properties: accepted status codes, an
 * error text builder, a target status code, and a delegate that drives IPackageService and writes
 * the command's Response. Child-record commands reuse PackageChildActionCommand with an order
 * field and loader delegates.
 */
using System;
using System.Linq;
using Microsoft.Crm.Sdk.Messages;
using Unity;
using Unity.Extension;
using Unity.Injection;
using Unity.Lifetime;
using Microsoft.Xrm.Sdk.Client;
using renmeRia.Connector;
using renmeRia.Connector.Commands;
using renmeRia.Connector.Connector;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Contract.Service;
using renmeRia.Connector.Core.SharePointConnector;
using renmeRia.Connector.Core.Validator;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;
using Ralnevio.ESL.SDK;

namespace renmeRia.Crm.Plugins
{
    /// <summary>
    /// Unity extension whose only work happens in Initialize, so adding it to a container applies
    /// every registration below to that container.
    /// </summary>
    public class EslUnityExtension : UnityContainerExtension
    {
        /// <summary>
        /// Unity calls Initialize when the extension is added to a container. A later registration
        /// with the same type and name replaces an earlier one, so another extension using the same
        /// command keys would override these.
        /// </summary>
        protected override void Initialize()
        {
            // EslClient is built through its constructor taking two strings, both resolved from
            // the container as named string registrations ApiKey and Url. Those values must
            // therefore be registered in the resolving container or a parent before EslClient is
            // resolved. Under HierarchicalLifetimeManager, a child container gets its own client
            // rather than sharing the parent's.
            Container.RegisterType<EslClient>(
                new HierarchicalLifetimeManager(),
                new InjectionConstructor(
                    new ResolvedParameter(typeof(string), "ApiKey"),
                    new ResolvedParameter(typeof(string), "Url"))
                );

            // Per-container lifetime: within one container every resolve returns the same
            // connector service instance, so all dependents resolved in one scope share it.
            Container.RegisterType<IEslConnectorService, EslConnectorService>(new HierarchicalLifetimeManager());

            // InjectionConstructor picks the EslContext constructor taking an
            // IOrganizationService, an IRalnevioSetting and an ISharePointService, each resolved
            // from the container, so all three must be resolvable there. MergeOption is then set
            // to NoTracking, which in the Xrm client means retrieved entities are not tracked for
            // changes.
            Container.RegisterType<IEslContext, EslContext>(
                new HierarchicalLifetimeManager(),
                new InjectionConstructor(typeof(Microsoft.Xrm.Sdk.IOrganizationService), typeof(IRalnevioSetting), typeof(ISharePointService)),
                new InjectionProperty("MergeOption", MergeOption.NoTracking));

            // Each SynchWithEsl delegate below takes an IPackageService parameter and calls
            // methods such as Validate, SyncToEsl, SendPackage, Archive, Trash and Restore on it.
            Container.RegisterType<IPackageService, PackageService>(new HierarchicalLifetimeManager());
            // Signer service, scoped per container like the package service, so one resolve scope
            // shares a single instance.
            Container.RegisterType<ISignerService, SignerService>(new HierarchicalLifetimeManager());
            // Convention service, also one instance per container.
            Container.RegisterType<IConventionService, ConventionService>(new HierarchicalLifetimeManager());
            // SharePointService is per scope like the services above: it needs the per-call
            // settings and auth provider, which only the child container holds.
            Container.RegisterType<ISharePointService, SharePointService>(new HierarchicalLifetimeManager());
            // Text tag service, one instance per container like the services above.
            Container.RegisterType<ITextTagService, TextTagService>(new HierarchicalLifetimeManager());

            // Validators have no lifetime manager, so Unity creates a new instance on every
            // resolve. Each maps IValidator of one entity type to its validator class, and
            // registering the same entity type again would replace that mapping.
            Container.RegisterType<IValidator<esl_package>, PackageValidator>();
            Container.RegisterType<IValidator<esl_signer>, SignerValidator>();
            Container.RegisterType<IValidator<esl_document>, DocumentValidator>();
            Container.RegisterType<IValidator<esl_convention>, ConventionValidator>();
            Container.RegisterType<IValidator<esl_signerlabel>, SignerLabelValidator>();
            Container.RegisterType<IValidator<esl_texttag>, TextTagValidator>();
            // Field reference validator completes the set of seven entity validators; like the
            // others it holds no shared state across resolves.
            Container.RegisterType<IValidator<esl_fieldreference>, FieldReferenceValidator>();

            #region esl_package
            /// <summary>
            /// Create package plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageActionCommand>(
                "CreatePackage",
                new InjectionProperty("ValidStatus", new[]
                {
                    esl_package_statuscode.Draft,
                    esl_package_statuscode.Prepared,
                    esl_package_statuscode.Declined,
                    esl_package_statuscode.OptedOut,
                    esl_package_statuscode.Expired
                }),
                new InjectionProperty("ErrorWrongStatus", new Func<string, string>(status => $"Package with status {status} cannot be Prepared.")),
                new InjectionProperty("StatusToSet", esl_package_statuscode.Prepared.ToInt()),
                new InjectionProperty("SynchWithEsl", new Action<ICommand, IPackageService, esl_package>((command, connector, package) =>
                {
                    // Validation comes first, so SyncToEsl is reached only after Validate returns.
                    // If Validate throws, the sync is never called and Response is not written.
                    connector.Validate(package);
                    // Pushes the package record to ESL; unlike the send command, no SendPackage
                    // call follows, so the package is prepared remotely but not sent.
                    connector.SyncToEsl(package);

                    // An empty Response marks a completed create, while the other package commands
                    // return named texts such as PackageSent.
                    command.Response = string.Empty;
                }))
            );

            /// <summary>
            /// Send package plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageActionCommand>(
                "SendPackage",
                new InjectionProperty("ValidStatus", new[]
                            {
                                 esl_package_statuscode.Draft,
                                 esl_package_statuscode.Prepared
                            }),
                new InjectionProperty("ErrorWrongStatus", new Func<string, string>(status => $"Package with status {status} cannot be Sent.")),
                new InjectionProperty("StatusToSet", esl_package_statuscode.Sent.ToInt()),
                new InjectionProperty("SynchWithEsl", new Action<ICommand, IPackageService, esl_package>((command, connector, package) =>
                {
                    // If package is already sent, stop the process
                    if (connector.IsAlreadySent(package.esl_webpackageid)) return;

                    // This line is reached only when the package is not already sent. On that
                    // early return Response is left unchanged, and no validation, sync or send
                    // takes place.
                    connector.Validate(package);
                    // The sync runs between validation and sending, so SendPackage acts on a
                    // remote package already updated from this record.
                    connector.SyncToEsl(package);
                    // Sending is the last remote step. If it throws, the sync above has already
                    // been applied and Response stays unset.
                    connector.SendPackage(package);

                    // PackageSent is written only after validate, sync and send have all returned.
                    command.Response = "PackageSent";
                }))
            );

            /// <summary>
            /// Start signing process plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageStartSigningCommand>("StartSigning");

            /// <summary>
            /// Deactivate package plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageActionCommand>(
                "DeactivatePackage",
                new InjectionProperty("ValidStatus", new[]
                {
                    esl_package_statuscode.Sent
                }),
                new InjectionProperty("ErrorWrongStatus", new Func<string, string>(status => $"Package with status {status} cannot be Deactivated.")),
                new InjectionProperty("StatusToSet", esl_package_statuscode.Prepared.ToInt()),
                new InjectionProperty("Response", "PackageDeactivated"),
                new InjectionProperty("SynchWithEsl", new Action<ICommand, IPackageService, esl_package>((command, connector, package) =>
                {
                    // Deactivation uses only the remote id esl_webpackageid, with no validation or
                    // sync before it. The status code injected for this command is the Prepared
                    // code, and Sent is the only accepted starting status.
                    connector.Deactivate(package.esl_webpackageid);

                    // Matches the Response value injected as a property for this command.
                    command.Response = "PackageDeactivated";
                }))
            );

            /// <summary>
            /// Archive package plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageActionCommand>(
                "ArchivePackage",
                new InjectionProperty("ValidStatus", new[]
                {
                    esl_package_statuscode.Draft,
                    esl_package_statuscode.Prepared,
                    esl_package_statuscode.Declined,
                    esl_package_statuscode.Expired,
                    esl_package_statuscode.OptedOut,
                    esl_package_statuscode.Completed
                }),
                new InjectionProperty("ErrorWrongStatus", new Func<string, string>(status => $"Package with status {status} cannot be Archived.")),
                new InjectionProperty("StatusToSet", esl_package_statuscode.Archived.ToInt()),
                new InjectionProperty("SynchWithEsl", new Action<ICommand, IPackageService, esl_package>((command, connector, package) =>
                {
                    // Archive works on the remote id. Completed is among the accepted statuses
                    // here, so a finished package can be archived, while Sent is not accepted.
                    connector.Archive(package.esl_webpackageid);

                    // Response text distinguishes archive from the trash and restore outcomes that
                    // share the same delegate shape.
                    command.Response = "PackageArchived";
                }))
            );

            /// <summary>
            /// Restore package plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageActionCommand>(
                "RestorePackage",
                new InjectionProperty("ValidStatus", new[]
                {
                    esl_package_statuscode.Archived,
                    esl_package_statuscode.Trashed
                }),
                new InjectionProperty("ErrorWrongStatus", new Func<string, string>(status => $"Package with status {status} cannot be Restored.")),
                new InjectionProperty("StatusToSet", (object)0),
                new InjectionProperty("SynchWithEsl", new Action<ICommand, IPackageService, esl_package>((command, connector, package) =>
                {
                    // Restore returns the status the package goes back to. StatusToSet is 0 for
                    // this command, and the real state and status are written by the
                    // SetStateRequest below.
                    var restoredStatus = connector.Restore(package.esl_webpackageid);

                    // The restored status chooses the state. Draft, Prepared, Declined, OptedOut
                    // and Expired map to Active, and any other value, for example Completed or
                    // Sent, maps to Completed. For example, a restore yielding Declined is written
                    // as state Active with status Declined.
                    var packageState = new[]
                        {
                            esl_package_statuscode.Draft,
                            esl_package_statuscode.Prepared,
                            esl_package_statuscode.Declined,
                            esl_package_statuscode.OptedOut,
                            esl_package_statuscode.Expired
                        }.Contains(restoredStatus)
                                ? esl_packageState.Active
                                : esl_packageState.Completed;

                    // Builds a state change for this same record. EntityMoniker comes from the
                    // package itself, and both state and status are converted to OptionSetValue,
                    // as SetStateRequest expects.
                    var restoreStatusReq = new SetStateRequest
                    {
                        EntityMoniker = package.ToEntityReference(),
                        State = packageState.ToOptionSetValue(),
                        Status = restoredStatus.ToOptionSetValue()
                    };
                    // Executed through the command's organization service, so the CRM record
                    // changes only after the remote Restore call above has returned.
                    command.OrganizationService.Execute(restoreStatusReq);

                    // Written only after both the remote restore and the local state change
                    // succeed.
                    command.Response = "PackageRestored";
                }))
            );

            /// <summary>
            /// Trash package plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageActionCommand>(
                "TrashPackage",
                new InjectionProperty("ValidStatus", new[]
                {
                    esl_package_statuscode.Draft,
                    esl_package_statuscode.Prepared,
                    esl_package_statuscode.Archived,
                    esl_package_statuscode.Declined,
                    esl_package_statuscode.Expired,
                    esl_package_statuscode.OptedOut,
                    esl_package_statuscode.Completed
                }),
                new InjectionProperty("ErrorWrongStatus", new Func<string, string>(status => $"Package with status {status} cannot be Trashed.")),
                new InjectionProperty("StatusToSet", esl_package_statuscode.Trashed.ToInt()),
                new InjectionProperty("SynchWithEsl", new Action<ICommand, IPackageService, esl_package>((command, connector, package) =>
                {
                    // The accepted list leaves out Sent and Trashed. The remote call uses
                    // esl_webpackageid, and the status code injected for this command is Trashed.
                    connector.Trash(package.esl_webpackageid);

                    command.Response = "PackageTrashed";
                }))
            );
            #endregion

            #region esl_template
            /// <summary>
            /// Create template plugin command
            /// </summary>
            Container.RegisterType<ICommand, TemplateActionCommand>(
                "CreateTemplate",
                new InjectionProperty("ValidStatus", new[]
                        {
                            esl_template_statuscode.Draft,
                            esl_template_statuscode.Prepared
                        }),
                new InjectionProperty("ErrorWrongStatus", new Func<string, string>(status => $"Template with status {status} cannot be Sent.")),
                new InjectionProperty("StatusToSet", esl_template_statuscode.Prepared.ToInt()),
                new InjectionProperty("SynchWithEsl", new Action<ICommand, IPackageService, esl_template>((command, connector, template) =>
                {
                    // Template create only syncs the template to ESL; the status code injected for
                    // this command is Prepared, and both Draft and Prepared templates are
                    // accepted.
                    connector.SyncToEsl(template);

                    // Empty Response, as with package create.
                    command.Response = string.Empty;
                }))
            );

            /// <summary>
            /// Activate template plugin command
            /// </summary>
            Container.RegisterType<ICommand, TemplateActionCommand>(
                "ActivateTemplate",
                new InjectionProperty("ValidStatus", new[]
                {
                    esl_template_statuscode.Draft,
                    esl_template_statuscode.Prepared
                }),
                new InjectionProperty("ErrorWrongStatus", new Func<string, string>(status => $"Template with status {status} cannot be Activated.")),
                new InjectionProperty("StatusToSet", esl_template_statuscode.Activated.ToInt()),
                new InjectionProperty("SynchWithEsl", new Action<ICommand, IPackageService, esl_template>((command, connector, template) =>
                {
                    // Activation requires a remote template id. A null, empty or whitespace
                    // esl_webtemplateid throws renmeRiaException with the message stored under the
                    // key ERR150, and Response is not written.
                    if (string.IsNullOrWhiteSpace(template.esl_webtemplateid)) throw new renmeRiaException(DataExtension.GetMessage("ERR150"));

                    // Apart from the id check, no remote call is made on activation; the status
                    // code injected for this command is Activated.
                    command.Response = "TemplateActivated";
                }))
            );

            /// <summary>
            /// Deactivate template plugin command
            /// </summary>
            Container.RegisterType<ICommand, TemplateActionCommand>(
                "DeactivateTemplate",
                new InjectionProperty("ValidStatus", new[]
                {
                    esl_template_statuscode.Prepared,
                    esl_template_statuscode.Activated
                }),
                new InjectionProperty("ErrorWrongStatus", new Func<string, string>(status => $"Template with status {status} cannot be Deactivated.")),
                new InjectionProperty("StatusToSet", esl_template_statuscode.Prepared.ToInt()),
                new InjectionProperty("Response", "TemplateDeactivated"),
                new InjectionProperty("SynchWithEsl", new Action<ICommand, IPackageService, esl_template>((command, connector, template) =>
                {
                })));

            /// <summary>
            /// Archive template plugin command
            /// </summary>
            Container.RegisterType<ICommand, TemplateActionCommand>(
                "ArchiveTemplate",
                new InjectionProperty("ValidStatus", new[]
                {
                    esl_template_statuscode.Draft,
                    esl_template_statuscode.Prepared,
                    esl_template_statuscode.Inactive,
                    esl_template_statuscode.Trashed
                }),
                new InjectionProperty("ErrorWrongStatus", new Func<string, string>(status => $"Template with status {status} cannot be Archived.")),
                new InjectionProperty("StatusToSet", esl_template_statuscode.Archived.ToInt()),
                new InjectionProperty("Response", "TemplateArchived"),
                new InjectionProperty("SynchWithEsl", new Action<ICommand, IPackageService, esl_template>((command, connector, template) =>
                {
                    // Archive uses the remote template id. Inactive and Trashed templates are also
                    // accepted here, unlike the trash command, which accepts only Draft, Prepared
                    // and Archived.
                    connector.Archive(template.esl_webtemplateid);

                    // Same text as the Response property injected for this command.
                    command.Response = "TemplateArchived";
                }))
            );

            /// <summary>
            /// Trash template plugin command
            /// </summary>
            Container.RegisterType<ICommand, TemplateActionCommand>(
                "TrashTemplate",
                new InjectionProperty("ValidStatus", new[]
                {
                    esl_template_statuscode.Draft,
                    esl_template_statuscode.Prepared,
                    esl_template_statuscode.Archived
                }),
                new InjectionProperty("ErrorWrongStatus", new Func<string, string>(status => $"Template with status {status} cannot be Trashed.")),
                new InjectionProperty("StatusToSet", esl_template_statuscode.Trashed.ToInt()),
                new InjectionProperty("Response", "TemplateTrashed"),
                new InjectionProperty("SynchWithEsl", new Action<ICommand, IPackageService, esl_template>((command, connector, template) =>
                {
                    // The remote trash call runs before Response is set, so a failing call leaves
                    // Response at its injected value.
                    connector.Trash(template.esl_webtemplateid);

                    // Same text as the Response property injected for this command.
                    command.Response = "TemplateTrashed";
                }))
            );

            /// <summary>
            /// Restore template plugin command
            /// </summary>
            Container.RegisterType<ICommand, TemplateActionCommand>(
                "RestoreTemplate",
                new InjectionProperty("ValidStatus", new[]
                {
                    esl_template_statuscode.Archived,
                    esl_template_statuscode.Trashed
                }),
                new InjectionProperty("ErrorWrongStatus", new Func<string, string>(status => $"Template with status {status} cannot be Restored.")),
                new InjectionProperty("StatusToSet", (object)0),
                new InjectionProperty("SynchWithEsl", new Action<ICommand, IPackageService, esl_template>((command, connector, template) =>
                {
                    // Unlike package restore, the value returned by Restore does not pick the
                    // status here. The template always goes back to Active with status Prepared,
                    // whichever of Archived or Trashed it started from.
                    connector.Restore(template.esl_webtemplateid);

                    // State Active with status Prepared is written for every restored template.
                    // StatusToSet is 0 for this command, so this request carries the actual
                    // values.
                    var restoreStatusReq = new SetStateRequest
                    {
                        EntityMoniker = template.ToEntityReference(),
                        State = esl_templateState.Active.ToOptionSetValue(),
                        Status = esl_template_statuscode.Prepared.ToOptionSetValue()
                    };
                    // Runs after the remote Restore, so the CRM record is changed only once that
                    // call returns without throwing.
                    command.OrganizationService.Execute(restoreStatusReq);

                    // Written only after both the remote restore and the local state change have
                    // completed.
                    command.Response = "TemplateRestored";
                }))
            );
            #endregion

            #region Callback
            /// <summary>
            /// Set Callback URL plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageSetCallBackCommand>("SetCallbackURL");
            #endregion

            #region Signer
            /// <summary>
            /// Reorder package signers plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageChildActionCommand>(
            "ReorderChildren",
                new InjectionProperty("OrderField", "esl_signingorder"),
                new InjectionProperty("ExecuteAction", PackageChildActionCommand.ExecuteReorder),
                new InjectionProperty("LoadChildren", PackageChildActionCommand.LoadPackageSigners)
            );

            /// <summary>
            /// Delete package signer plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageChildActionCommand>(
                "DeletePackageSigner",
                new InjectionProperty("CommandName", "DeletePackageSigner"),
                new InjectionProperty("OrderField", "esl_signingorder"),
                new InjectionProperty("ExecuteAction", PackageChildActionCommand.ExecuteDelete),
                new InjectionProperty("LoadChildren", PackageChildActionCommand.LoadPackageSigners)
            );

            /// <summary>
            /// Move package signer up plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageChildActionCommand>(
                "MoveSignerUp",
                new InjectionProperty("OrderField", "esl_signingorder"),
                new InjectionProperty("Direction", -1),
                new InjectionProperty("LoadChildren", PackageChildActionCommand.LoadPackageSigners)
            );

            /// <summary>
            /// Move package signer down plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageChildActionCommand>(
                "MoveSignerDown",
                new InjectionProperty("OrderField", "esl_signingorder"),
                new InjectionProperty("LoadChildren", PackageChildActionCommand.LoadPackageSigners)
            );

            /// <summary>
            /// Reorder package documents plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageChildActionCommand>(
                "ReorderPackageDocuments",
                new InjectionProperty("OrderField", "esl_documentorder"),
                new InjectionProperty("ExecuteAction", PackageChildActionCommand.ExecuteReorder),
                new InjectionProperty("LoadChildren", PackageChildActionCommand.LoadPackageDocuments)
            );

            /// <summary>
            /// Delete package document plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageChildActionCommand>(
                "DeletePackageDocument",
                new InjectionProperty("CommandName", "DeletePackageDocument"),
                new InjectionProperty("OrderField", "esl_documentorder"),
                new InjectionProperty("ExecuteAction", PackageChildActionCommand.ExecuteDelete),
                new InjectionProperty("LoadChildren", PackageChildActionCommand.LoadPackageDocuments)
            );

            /// <summary>
            /// Move package document up plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageChildActionCommand>(
                "MoveDocumentUp",
                new InjectionProperty("OrderField", "esl_documentorder"),
                new InjectionProperty("Direction", -1),
                new InjectionProperty("LoadChildren", PackageChildActionCommand.LoadPackageDocuments)
            );

            /// <summary>
            /// Move package document down plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageChildActionCommand>(
                "MoveDocumentDown",
                new InjectionProperty("OrderField", "esl_documentorder"),
                new InjectionProperty("LoadChildren", PackageChildActionCommand.LoadPackageDocuments)
            );
            #endregion

            #region Signer
            /// <summary>
            /// Delete template signer plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageChildActionCommand>(
                "DeleteTemplateSigner",
                new InjectionProperty("CommandName", "DeleteTemplateSigner"),
                new InjectionProperty("OrderField", "esl_signingorder"),
                new InjectionProperty("ExecuteAction", PackageChildActionCommand.ExecuteDelete),
                new InjectionProperty("LoadChildren", PackageChildActionCommand.LoadTemplateSigners)
            );

            /// <summary>
            /// Move template signer up plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageChildActionCommand>(
                "MoveTemplateSignerUp",
                new InjectionProperty("OrderField", "esl_signingorder"),
                new InjectionProperty("Direction", -1),
                new InjectionProperty("LoadChildren", PackageChildActionCommand.LoadTemplateSigners)
            );

            /// <summary>
            /// Move template signer down plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageChildActionCommand>(
                "MoveTemplateSignerDown",
                new InjectionProperty("OrderField", "esl_signingorder"),
                new InjectionProperty("LoadChildren", PackageChildActionCommand.LoadTemplateSigners)
            );

            /// <summary>
            /// Delete template document plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageChildActionCommand>(
                "DeleteTemplateDocument",
                new InjectionProperty("CommandName", "DeleteTemplateDocument"),
                new InjectionProperty("OrderField", "esl_documentorder"),
                new InjectionProperty("ExecuteAction", PackageChildActionCommand.ExecuteDelete),
                new InjectionProperty("LoadChildren", PackageChildActionCommand.LoadTemplateDocuments)
            );

            /// <summary>
            /// Move template document up plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageChildActionCommand>(
                "MoveTemplateDocumentUp",
                new InjectionProperty("OrderField", "esl_documentorder"),
                new InjectionProperty("Direction", -1),
                new InjectionProperty("LoadChildren", PackageChildActionCommand.LoadTemplateDocuments)
            );

            /// <summary>
            /// Move template document down plugin command
            /// </summary>
            Container.RegisterType<ICommand, PackageChildActionCommand>(
                "MoveTemplateDocumentDown",
                new InjectionProperty("OrderField", "esl_documentorder"),
                new InjectionProperty("LoadChildren", PackageChildActionCommand.LoadTemplateDocuments)
            );
            #endregion

            #region Account settings
            /// <summary>
            /// Validate settings plugin command
            /// </summary>
            Container.RegisterType<ICommand, ValidateSettingsCommand>("ValidateAccountSettings");

            /// <summary>
            /// Activate convention plugin command
            /// </summary>
            Container.RegisterType<ICommand, ActivateConventionCommand>("ActivateConvention");
            #endregion
        }
    }
}

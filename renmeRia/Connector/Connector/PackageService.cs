/*
 * Keeps CRM package and template records in step with the remote package service behind
 * _eslConnector, and passes lifecycle actions (send, archive, trash, restore, deactivate, delete)
 * through to it by package id. SyncToEsl maps a record into a DocumentPackage, numbers its signers
 * and documents, then either creates the remote package and writes the new id back to CRM, or
 * updates the existing one. It then syncs signers, orders them when enforced, re-reads the package
 * and syncs documents. Signer and document work is handed to the injected signer and document
 * services.
 */
namespace renmeRia.Connector.Connector
{
    using AutoMapper;
    using Extensions;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Ralnevio.ESL.SDK;
    using SDK = Ralnevio.ESL.SDK;
    using Contract;
    using Data;
    using Microsoft.Crm.Sdk.Messages;
    using Contract.Service;

    /// <summary>
    /// Every id-taking method ignores null, empty or whitespace ids, except SendPackage, which
    /// passes esl_webpackageid straight through.
    /// </summary>
    public class PackageService : IPackageService
    {
        private readonly ILocalPluginContext _context;
        private readonly IEslConnectorService _eslConnector;
        private readonly IValidator<esl_package> _validator;
        private readonly ISignerService _signerService;
        private readonly IDocumentService _documentService;
        private readonly IConventionService _conventionService;
        private readonly IMapper _mapper;

        public PackageService(
            ILocalPluginContext context,
            IEslConnectorService eslConnector,
            IValidator<esl_package> validator,
            ISignerService signerService,
            IDocumentService documentService,
            IConventionService conventionService,
            IMapper mapper)
        {
            _context = context;
            _eslConnector = eslConnector;
            _validator = validator;
            _signerService = signerService;
            _documentService = documentService;
            _conventionService = conventionService;
            _mapper = mapper;
        }
        
        /// <summary>
        /// A blank id counts as not sent; otherwise the remote package is fetched and only the SENT
        /// status returns true.
        /// </summary>
        public bool IsAlreadySent(string packageId)
        {
            if (string.IsNullOrWhiteSpace(packageId))
                return false;
            var p = _eslConnector.Get(new PackageId(packageId));
            return p.Status == DocumentPackageStatus.SENT;
        }

        public void Archive(string packageId)
        {
            if (string.IsNullOrWhiteSpace(packageId))
                return;
            _eslConnector.Archive(packageId);
        }

        /// <summary>
        /// Records with no esl_basedontemplate are left as they are.
        /// </summary>
        public void CopyFromTemplate(esl_package target)
        {
            if (target.esl_basedontemplate == null)
                return;

            // An already loaded esl_template_package is reused; otherwise the template is loaded
            // by the referenced id.
            var tp = target.esl_template_package ?? _context.DataContext.LoadTemplate(target.esl_basedontemplate.Id, true);
            _mapper.Map(tp, target);
            // The mapped fields are saved before cloning, so the cloned signers and documents
            // attach to an updated record.
            _context.OrganizationService.Update(target);

            // Uses First, so an owner id that matches no system user throws instead of cloning
            // with no sender.
            var sender = _context.DataContext.SystemUserSet.First(u => u.Id == target.OwnerId.Id);

            _signerService.CloneSigners(tp, target.ToEntityReference(), sender);
            _documentService.CloneDocuments(tp, target);
        }

        public void Deactivate(string packageId)
        {
            if (string.IsNullOrWhiteSpace(packageId))
                return;
            _eslConnector.Deactivate(packageId);
        }

        public void DeactivateTemplate(string packageId)
        {
            if (string.IsNullOrWhiteSpace(packageId))
                return;
            _eslConnector.DeactivateTemplate(packageId);
        }

        public void Delete(string packageid)
        {
            if (string.IsNullOrWhiteSpace(packageid))
                return;
            _eslConnector.Delete(packageid);
        }

        /// <summary>
        /// Only esl_issendpackage is written back, on a new entity that carries just the Id, so no
        /// other CRM field of the record is touched.
        /// </summary>
        public void SendPackage(esl_package package)
        {
            var packageId = new PackageId(package.esl_webpackageid);
            _eslConnector.Send(packageId);
            var request = new esl_package()
            {
                Id = package.Id,
                esl_issendpackage = true
            };
            _context.OrganizationService.Update(request);
        }
        
        /// <summary>
        /// The later steps depend on this order: create or update, sync signers, order signers,
        /// re-read, sync documents, get a session token.
        /// </summary>
        public void SyncToEsl(esl_package package)
        {
            // A null esl_enforcesignerorder is treated as false.
            var enforce = package.esl_enforcesignerorder ?? false;

            var pkg = _mapper.Map<DocumentPackage>(package, opts =>
            {
                opts.AfterMap((source, dest) =>
                {
                    var d = (DocumentPackage)dest;
                    var s = (esl_package)source;

                    var count = 0;
                    // With enforcement on, three signers get SigningOrder 1, 2 and 3; with it off,
                    // every signer gets 0.
                    d.Signers.ToList().ForEach(i => i.SigningOrder = enforce ? ++count : 0);
                    // Placeholder-type CRM signers are also mapped into Placeholders.
                    s.Signers.Where(x => x.esl_signertype.Value == (int)esl_signertype.Placeholder)
                        .ToList().ForEach(signer => d.Placeholders.Add(_mapper.Map<Signer>(signer)));

                    count = 0;
                    // The counter is reset so documents are numbered from 1 regardless of the
                    // signer count; with two documents the indexes are 1 and 2.
                    d.Documents.ToList().ForEach(doc => doc.Index = ++count);

                    // Runs inside AfterMap, so convention data is added after the numbering above.
                    _conventionService.AppendFromConvention(s, d);
                });
            });

            DocumentPackage created;
            // An empty web id means the record was never pushed, so the package is created
            // remotely and its new id is stored on the record.
            if (string.IsNullOrEmpty(package.esl_webpackageid))
            {
                var member = _mapper.Map<AccountMember>(pkg.SenderInfo);
                created = _eslConnector.Create(pkg, member);
                UpdatePackage(package, created.Id.ToString());
            }
            else
            {
                // Otherwise the existing remote package is fetched and only selected top-level
                // fields are overwritten.
                created = _eslConnector.Get(new PackageId(package.esl_webpackageid));
                created = UpdateEslPackage(pkg, created);
            }

            // Both calls receive the remote package as returned by create or update, before any
            // reordering.
            _signerService.SyncSignersOnEsl(pkg, created);
            _signerService.UpdateSigners(package, created);

            if (enforce)
                _eslConnector.OrderSigners(created);

            // Re-fetched so document sync and the session token work from the package state after
            // the signer changes and ordering.
            created = _eslConnector.Get(created.Id);
            _documentService.SyncDocumentsWithEsl(pkg, created);
            package.SenderSessionToken = _eslConnector.GetSenderSessionToken(created.Id.ToString());
        }

        /// <summary>
        /// Same flow as the package overload, without convention data, and keyed on
        /// esl_webtemplateid.
        /// </summary>
        public void SyncToEsl(esl_template package)
        {
            var enforce = package.esl_enforcesignerorder ?? false;

            var pkg = _mapper.Map<DocumentPackage>(package, opts =>
            {
                opts.AfterMap((source, dest) =>
                {
                    var d = (DocumentPackage)dest;
                    var s = (esl_template)source;

                    var count = 0;
                    d.Signers.ToList().ForEach(i => i.SigningOrder = enforce ? ++count : 0);
                    s.Signers.Where(x => x.esl_signertype.Value == (int)esl_signertype.Placeholder)
                        .ToList().ForEach(signer => d.Placeholders.Add(_mapper.Map<Signer>(signer)));

                    count = 0;
                    d.Documents.ToList().ForEach(doc => doc.Index = ++count);
                });
            });

            DocumentPackage created;

            if (string.IsNullOrEmpty(package.esl_webtemplateid))
            {
                var member = _mapper.Map<AccountMember>(pkg.SenderInfo);
                created = _eslConnector.Create(pkg, member);
                UpdatePackage(package, created.Id.ToString());
            }
            else
            {
                created = _eslConnector.Get(new PackageId(package.esl_webtemplateid));
                created = UpdateEslPackage(pkg, created);
            }

            _signerService.SyncSignersOnEsl(pkg, created);
            _signerService.UpdateSigners(package, created);

            if (enforce)
                _eslConnector.OrderSigners(created);

            created = _eslConnector.Get(created.Id);
            _documentService.SyncDocumentsWithEsl(pkg, created);
            package.SenderSessionToken = _eslConnector.GetSenderSessionToken(created.Id.ToString());
        }

        /// <summary>
        /// A blank id returns Draft without calling the remote service.
        /// </summary>
        public esl_package_statuscode Restore(string packageId)
        {
            if (string.IsNullOrWhiteSpace(packageId))
                return esl_package_statuscode.Draft;

            var status = _eslConnector.Restore(packageId);
            // The status returned by the remote restore is translated into the CRM status code.
            return GetStatus(status);
        }

        public void Trash(string packageId)
        {
            if (string.IsNullOrWhiteSpace(packageId))
                return;
            _eslConnector.Trash(packageId);
        }

        /// <summary>
        /// The validator fills results as key/message pairs. With {"name":"Name
        /// required","owner":"Owner required"}, the exception text is both messages on separate
        /// lines followed by "name,owner".
        /// </summary>
        public void Validate(esl_package package)
        {
            var results = new Dictionary<string, string>(0);
            _validator.Validate(package, results);
            // An empty result set means the package is valid and nothing is thrown.
            if (results.Count <= 0)
                return;

            var sb = new StringBuilder();
            results.ToList().ForEach(i => sb.AppendLine(i.Value));
            var stringKeys = string.Join(",", results.Keys);
            throw new renmeRiaException($"{sb} // EslConnectorService.Validate(): package is not valid. {Environment.NewLine}{stringKeys}");
        }

        public void WriteBack(esl_package package)
        {
        }

        /// <summary>
        /// Only description, settings, attributes, email message, expiry date and language are
        /// copied from the mapped package. Signers and documents are left to the signer and
        /// document services.
        /// </summary>
        private DocumentPackage UpdateEslPackage(DocumentPackage current, DocumentPackage eslPackage)
        {
            eslPackage.Description = current.Description;
            eslPackage.Settings = current.Settings;
            eslPackage.Attributes = current.Attributes;
            eslPackage.EmailMessage = current.EmailMessage;
            eslPackage.ExpiryDate = current.ExpiryDate;
            eslPackage.Language = current.Language;

            _eslConnector.Update(eslPackage);
            // The updated package is re-read so callers get the remote state rather than the local
            // copy.
            return _eslConnector.Get(eslPackage.Id);
        }
        
        /// <summary>
        /// The request starts as Unchanged and is only sent when the stored id differs. For
        /// example, a null esl_webpackageid becomes "", which differs from a new id "abc", so both
        /// the in-memory record and CRM get "abc".
        /// </summary>
        private void UpdatePackage(esl_package package, string id)
        {
            var request = new esl_package()
            {
                Id = package.Id,
                EntityState = Microsoft.Xrm.Sdk.EntityState.Unchanged
            };

            var eslid = package.esl_webpackageid ?? string.Empty;
            if (eslid != id)
            {
                package.esl_webpackageid = id;
                request.esl_webpackageid = id;
                request.EntityState = Microsoft.Xrm.Sdk.EntityState.Changed;
            }

            // A failed CRM update is traced and swallowed, so SyncToEsl goes on with signer and
            // document sync.
            try
            {
                if (request.EntityState == Microsoft.Xrm.Sdk.EntityState.Changed)
                {
                    _context.Trace($"{GetType().Name}.{System.Reflection.MethodInfo.GetCurrentMethod().Name}([{package.esl_name}], [{id}]) (CRM)");
                    _context.OrganizationService.Update(request);
                }
            }
            catch (Exception ex)
            {
                _context.Trace($"{GetType().Name}.{System.Reflection.MethodInfo.GetCurrentMethod().Name}([{package.esl_name}], [{id}]) (CRM)>> {ex.Message}");
            }
        }

        /// <summary>
        /// Unlike the package overload, an update failure here propagates to the caller.
        /// </summary>
        private void UpdatePackage(esl_template package, string id)
        {
            var request = new esl_template()
            {
                Id = package.Id,
                EntityState = Microsoft.Xrm.Sdk.EntityState.Unchanged
            };

            var eslid = package.esl_webtemplateid ?? string.Empty;
            if (eslid != id)
            {
                package.esl_webtemplateid = id;
                request.esl_webtemplateid = id;
                request.EntityState = Microsoft.Xrm.Sdk.EntityState.Changed;
            }

            if (request.EntityState == Microsoft.Xrm.Sdk.EntityState.Changed)
                _context.OrganizationService.Update(request);

            // A template still in Draft is moved to Active/Prepared after its first sync, whether
            // or not the id changed.
            if (package.statuscode.Value == (int)esl_template_statuscode.Draft)
            {
                var setStateRequest = new SetStateRequest()
                {
                    EntityMoniker = package.ToEntityReference(),
                    State = esl_templateState.Active.ToOptionSetValue(),
                    Status = esl_template_statuscode.Prepared.ToOptionSetValue()
                };
                _context.OrganizationService.Execute(setStateRequest);
            }
        }
        
        /// <summary>
        /// Maps the remote status by its integer value. For example, a status whose value is 1
        /// returns Sent.
        /// </summary>
        private static esl_package_statuscode GetStatus(DocumentPackageStatus status)
        {
            var values = new Dictionary<int, esl_package_statuscode>()
            {
                {0, esl_package_statuscode.Draft},
                {1, esl_package_statuscode.Sent},
                {2, esl_package_statuscode.Completed},
                {3, esl_package_statuscode.Archived},
                {4, esl_package_statuscode.Declined},
                {5, esl_package_statuscode.OptedOut},
                {6, esl_package_statuscode.Trashed}
            };

            // A status value outside 0 to 6 has no entry, and the dictionary indexer throws
            // KeyNotFoundException.
            return values[(int)status];
        }
    }
}

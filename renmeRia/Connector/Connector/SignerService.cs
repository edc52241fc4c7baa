/*
 * Keeps signers on the CRM side and signers on the e-signing package in step, in both directions.
 * SyncSignersOnEsl pushes the local DocumentPackage's signers and placeholders to the remote
 * package through the connector: it updates the matched entries and adds the unmatched ones.
 * CloneSigners copies template signers into new CRM records and associates them with a target
 * record. UpdateSigners goes the other way: each remote signer or placeholder is looked up among
 * the CRM signers. A match records the remote id, and no match removes it remotely. The sender's
 * email is never synced or removed, and connector failures during update or removal are traced
 * instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AutoMapper;
using renmeRia.Connector.Contract.Service;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;
using renmeRia.Connector.Helper;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Metadata;
using Microsoft.Xrm.Sdk.Query;
using Microsoft.Xrm.Sdk.Workflow;
using Ralnevio.ESL.SDK;

namespace renmeRia.Connector.Connector
{
    public class SignerService : ISignerService
    {
        private readonly IOrganizationService _service;
        private readonly IMapper _mapper;
        private readonly ITracingService _trace;
        private readonly IEslConnectorService _eslConnector;

        public SignerService(IOrganizationService service, IMapper mapper, ITracingService trace, IEslConnectorService eslConnector)
        {
            _service = service;
            _mapper = mapper;
            _trace = trace;
            _eslConnector = eslConnector;
        }

        /// <summary>
        /// Runs in two passes: regular signers first, skipping the one whose email equals the
        /// sender's, then placeholders. Every matched entry has its Id overwritten with the remote
        /// id, so afterwards current carries remote identifiers.
        /// </summary>
        public virtual void SyncSignersOnEsl(DocumentPackage current, DocumentPackage eslPackage)
        {
            // sync signers
            current.Signers.Where(s => s.Email != current.SenderInfo.Email)
                .ToList()
                .ForEach(signer =>
                {
                    // try matching the signer
                    var eslSigner = eslPackage.Signers.FirstOrDefault(s => s.Id == signer.Id);
                    // Matching falls through three keys in order: remote id, then email, then
                    // placeholder name. A blank email or placeholder name skips that step.
                    if (eslSigner == null && !string.IsNullOrWhiteSpace(signer.Email))
                    {
                        eslSigner = eslPackage.GetSigner(signer.Email);
                    }
                    if (eslSigner == null && !string.IsNullOrWhiteSpace(signer.PlaceholderName))
                    {
                        // A signer with a placeholder name can therefore match a remote
                        // placeholder instead of a remote signer.
                        eslSigner = eslPackage.Placeholders.FirstOrDefault(p => p.PlaceholderName == signer.PlaceholderName);
                    }

                    // if we didn't match a signer, it has to be added to the package
                    if (eslSigner == null)
                    {
                        // Only the regular-signer branch stores the id returned by the connector.
                        // The placeholder branch leaves signer.Id unchanged.
                        if (signer.IsPlaceholderSigner())
                        {
                            _eslConnector.AddPlaceHolder(eslPackage, signer);
                        }
                        else
                        {
                            signer.Id = _eslConnector.AddSigner(eslPackage.Id, signer);
                        }
                        // This return ends only this signer's lambda, so ForEach continues with
                        // the next signer. A newly added signer is not compared or updated.
                        return;
                    }

                    // update signer with whatever is matched
                    signer.Id = eslSigner.Id; // sync the identifier
                    UpdateEslSigner(eslPackage, eslSigner, signer);
                });



            // sync placeholders
            current.Placeholders
                .ToList()
                .ForEach(signer =>
                {
                    // Placeholders match only by placeholder name. One with a blank name never
                    // matches and is therefore always added.
                    Signer eslPlaceholder = null;
                    // try to find placeholders only
                    if (!string.IsNullOrWhiteSpace(signer.PlaceholderName))
                    {
                        eslPlaceholder = eslPackage.Placeholders.FirstOrDefault(p => p.PlaceholderName == signer.PlaceholderName);
                    }

                    // if we didn't match a placeholder, it has to be added to the package
                    if (eslPlaceholder == null)
                    {
                        _eslConnector.AddPlaceHolder(eslPackage, signer);
                        return;
                    }

                    // update signer with whatever is matched
                    signer.Id = eslPlaceholder.Id; // sync the identifier
                    UpdateEslSigner(eslPackage, eslPlaceholder, signer);
                });
        }

        /// <summary>
        /// Each template signer is mapped to a new esl_signer, created and collected, then all of
        /// them are associated with target in one request. Guard rejects null arguments before
        /// anything is created.
        /// </summary>
        public virtual void CloneSigners(esl_template template, EntityReference target, SystemUser owner)
        {
            Guard.ArgumentNotNull(template, "template");
            Guard.ArgumentNotNull(target, "target");
            Guard.ArgumentNotNull(owner, "owner");

            var signers = new EntityReferenceCollection();
            template.Signers.ToList().ForEach(s =>
            {
                var signer = _mapper.Map<esl_signer>(s);
                // Dropping the mapped remote signer id means the new record does not inherit the
                // template's remote link.
                signer.Attributes.Remove("esl_eslsignerid");
                // A package-owner signer takes name and internal email from the owner user. Title
                // and mobile phone are copied only when non-blank, so blank owner values keep
                // whatever was mapped.
                if (s.esl_ispackageowner.GetValueOrDefault())
                {
                    signer.esl_ispackageowner = true;
                    signer.esl_userId = owner.ToEntityReference();
                    signer.esl_firstname = owner.FirstName;
                    signer.esl_lastname = owner.LastName;
                    signer.esl_emailaddress = owner.InternalEMailAddress;
                    if (!string.IsNullOrWhiteSpace(owner.Title))
                    {
                        signer.esl_title = owner.Title;
                    }
                    if (!string.IsNullOrWhiteSpace(owner.MobilePhone))
                    {
                        signer.esl_smsphone = owner.MobilePhone;
                    }
                }

                // Create returns the new record id, which the reference built on the next line
                // needs.
                signer.Id = _service.Create(signer);
                signers.Add(signer.ToEntityReference());
            });
            // Skips the Associate request entirely when the template has no signers.
            if (signers.Count > 0)
            {
                // associate all signers to the package
                _service.Associate(target.LogicalName, target.Id, new Relationship("esl_package_signer"), signers);
            }
        }

        /// <summary>
        /// UpdateSignerWriteBack calls this once per matched signature field; this implementation
        /// performs no work.
        /// </summary>
        public virtual void CreateSignerWriteBack(esl_fieldreference mapping, Field documentField, esl_package package, esl_signer signer, string message)
        {

        }

        /// <summary>
        /// Returns early unless the package has a convention package and a lookup entity type. It
        /// then walks every CRM signer and every mapping whose related object type equals that
        /// lookup type. For each, it collects fields named by the mapping from signatures whose
        /// SignerEmail equals the signer's email.
        /// </summary>
        public virtual void UpdateSignerWriteBack(esl_package package, DocumentPackage eslPackage)
        {
            if (package.esl_convention_package == null)
            {
                // no convention package so we don't need to write back signer (audit) info
                return;
            }
            // have allowed field mappings
            if (string.IsNullOrWhiteSpace(package.esl_lookupentitytype))
            {
                // if there is no lookup entity
                return;
            }

            // The argument is replaced by a fresh fetch, so only its Id is used and the documents
            // reflect the remote state.
            eslPackage = _eslConnector.Get(eslPackage.Id);

            var mappings = package.esl_package_fieldreference.ToList();

            foreach (var signer in package.Signers)
            {
                //loop through the possible signers for this package
                foreach (var mapping in mappings.Where(m => package.esl_lookupentitytype == m.esl_relatedobjecttype))
                {
                    // take all matched signers of this type and their signatures
                    foreach (var documentField in eslPackage.Documents.SelectMany(s => s.Signatures.Where(signature => signature.SignerEmail == signer.esl_emailaddress)).SelectMany(i => i.Fields).Where(field => field.Name == mapping.esl_fieldname))
                    {
                        // For example, two signatures by the same email that each hold a field
                        // with the mapping's name produce two calls.
                        CreateSignerWriteBack(mapping, documentField, package, signer, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Matches each remote signer to a CRM signer by email and each remote placeholder by
        /// esl_placeholder. UpdateSigner then either records the link or removes the unmatched
        /// remote entry.
        /// </summary>
        public virtual void UpdateSigners(esl_template package, DocumentPackage eslPackage)
        {
            eslPackage.Signers.ToList().ForEach(s =>
            {
                // FirstOrDefault takes the first CRM signer with this email and ignores later
                // duplicates. A null result leads to removal.
                var signer = package.Signers.FirstOrDefault(sx => sx.esl_emailaddress == s.Email);
                UpdateSigner(signer, s, eslPackage);
            });
            eslPackage.Placeholders.ToList().ForEach(s =>
            {
                var signer = package.Signers.FirstOrDefault(sx => sx.esl_placeholder == s.PlaceholderName);
                UpdateSigner(signer, s, eslPackage);
            });
        }

        /// <summary>
        /// Uses the same matching as the template overload, but runs against the package's signers,
        /// with the UpdateSigner overload chosen by their type.
        /// </summary>
        public virtual void UpdateSigners(esl_package package, DocumentPackage eslPackage)
        {
            eslPackage.Signers.ToList().ForEach(s =>
            {
                var signer = package.Signers.FirstOrDefault(sx => sx.esl_emailaddress == s.Email);
                UpdateSigner(signer, s, eslPackage);
            });
            eslPackage.Placeholders.ToList().ForEach(s =>
            {
                // The same CRM list is searched again, so one CRM signer can match both a remote
                // signer and a remote placeholder.
                var signer = package.Signers.FirstOrDefault(sx => sx.esl_placeholder == s.PlaceholderName);
                UpdateSigner(signer, s, eslPackage);
            });
        }

        /// <summary>
        /// Without a CRM match, the remote signer is removed. Otherwise the update sends a new
        /// entity holding only Id and esl_eslsignerid, so no other columns of the record are
        /// written.
        /// </summary>
        private void UpdateSigner(esl_signer signer, Signer eslSigner, DocumentPackage eslPackage)
        {
            if (signer == null)
            {
                RemoveEslSigner(eslSigner, eslPackage);
                return;
            }

            _service.Update(new esl_signer()
            {
                Id = signer.Id,
                esl_eslsignerid = eslSigner.Id
            });
        }

        /// <summary>
        /// Handles only the unmatched case; a matched template signer is left untouched.
        /// </summary>
        private void UpdateSigner(esl_templatesigner signer, Signer eslSigner, DocumentPackage eslPackage)
        {
            if (signer == null)
            {
                RemoveEslSigner(eslSigner, eslPackage);
                return;
            }
        }

        private void RemoveEslSigner(Signer eslSigner, DocumentPackage eslPackage)
        {
            // The comparison is exact and case-sensitive, so the sender is kept only when the
            // emails match character for character.
            if (eslSigner.Email != eslPackage.SenderInfo.Email)
            {
                try
                {
                    _eslConnector.RemoveSigner(eslPackage.Id, eslSigner.Id);
                }
                catch (Exception ex)
                {
                    // Failures are traced with the runtime type name, method, package id and
                    // signer id, then swallowed so the calling loop keeps going.
                    _trace.Trace(
                        $"{GetType().Name}.{MethodBase.GetCurrentMethod().Name}([{eslPackage.Id}], {eslSigner.Id}) >> {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Calls the connector only when IsDifferentThan reports a change against the remote copy.
        /// Errors are traced and swallowed so the sync continues with the next signer.
        /// </summary>
        private void UpdateEslSigner(DocumentPackage eslPackage, Signer eslSigner, Signer current)
        {
            if (current.IsDifferentThan(eslSigner))
            {
                try
                {
                    _eslConnector.UpdateSigner(eslPackage, current);
                }
                catch (Exception ex)
                {
                    _trace.Trace(
                        $"{GetType().Name}.{MethodBase.GetCurrentMethod().Name}([{eslPackage.Id}], {current.Id}) >> {ex.Message}");
                }
            }
        }
    }
}

/*
 * Copies template documents into package document records, stores the evidence summary and signed
 * documents from the e-signature service as PDF notes on a package, and reconciles a local
 * DocumentPackage with its server copy. Server calls go through IEslConnectorService, record
 * writes through IOrganizationService, and relationship loading through IEslContext.
 * SyncDocumentsWithEsl uploads or re-uploads each local document first, so RemoveDeletedDocuments
 * checks names against a server list that already holds the replacements.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xrm.Sdk;
using Ralnevio.ESL.SDK;
using AutoMapper;
using renmeRia.Connector.Contract.Service;
using renmeRia.Connector.Data;
using renmeRia.Connector.Shared;

namespace renmeRia.Connector.Connector
{
    public class DocumentService : IDocumentService
    {
        #region Fields

        protected readonly IEslConnectorService _eslConnector;
        protected readonly IOrganizationService _service;
        protected readonly ITracingService _tracing;
        private readonly IEslContext _dataContext;
        private readonly IMapper _mapper;

        #endregion

        #region Constructors

        public DocumentService(IOrganizationService service, IEslContext dataContext, ITracingService tracing, IMapper mapper, IEslConnectorService eslConnector)
        {
            _service = service;
            _dataContext = dataContext;
            _tracing = tracing;
            _mapper = mapper;
            _eslConnector = eslConnector;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Renumbers the template's documents 1..n in sort order, with a missing order counting as
        /// 0 and ties keeping their sequence: orders 5, null, 2 sort as null, 2, 5 and become 1, 2,
        /// 3. The numbers are set before mapping, so each clone carries them. Failed clones are
        /// skipped, and the association is made in one call only when at least one clone succeeded.
        /// </summary>
        public void CloneDocuments(esl_template template, esl_package destination)
        {
            var position = 0;
            var result = new EntityReferenceCollection();
            template.Documents.OrderBy(d => d.esl_documentorder ?? 0).ToList().ForEach(d =>
            {
                d.esl_documentorder = ++position;
                var reference = CloneDocument(d);
                if (reference.IsNotNull()) result.Add(reference);
            });

            if (result.Count > 0)
            {
                _service.Associate(destination.LogicalName, destination.Id, new Relationship("esl_package_document"), result);
            }
        }

        /// <summary>
        /// A blank web package id ends the call after the first trace, with no download and no
        /// retrieved flag.
        /// </summary>
        public virtual void DownloadPackageDocuments(esl_package package)
        {
            _tracing.Trace("Starting download [{0}]", package.esl_webpackageid);
            if (string.IsNullOrWhiteSpace(package.esl_webpackageid)) return;

            var eslPackageId = new PackageId(package.esl_webpackageid);

            var summaryBytes = _eslConnector.DownloadEvidenceSummary(eslPackageId);

            // Loads the note relationship so AddOrUpdateNote can find and overwrite a note with
            // the same file name instead of adding a duplicate.
            _dataContext.LoadProperty(package, "esl_package_Annotations");
            var subject = "Evidence Summary - " + package.esl_name;
            var note = new Data.Annotation
            {
                Subject = subject,
                NoteText = $"renmeRia evidence summary - [{package.esl_webpackageid}]",
                FileName = "EvidenceSummary.pdf",
                DocumentBody = Convert.ToBase64String(summaryBytes)
            };
            AddOrUpdateNote(package, note);

            var pkg = _eslConnector.Get(eslPackageId);
            foreach (var doc in pkg.Documents.Where(d => !d.Id.Equals("default-consent")))
            {
                var documentBytes = _eslConnector.DownloadDocument(eslPackageId, doc.Id);
                if (documentBytes is null) continue;

                // The extension is dropped and ".pdf" appended, so "Offer.docx" becomes note
                // "Offer.pdf" with subject "Offer"; names differing only by extension land on the
                // same note.
                subject = Path.GetFileNameWithoutExtension(doc.Name);
                note = new Data.Annotation
                {
                    Subject = subject,
                    NoteText = $"renmeRia signed document - [{package.esl_webpackageid}]",
                    FileName = Path.GetFileNameWithoutExtension(doc.Name) + ".pdf",
                    DocumentBody = Convert.ToBase64String(documentBytes)
                };
                AddOrUpdateNote(package, note);
            }

            _tracing.Trace("Completed download [{0}]", package.esl_webpackageid);
            // A fresh entity holding only the id and the flag is sent, so no other package
            // attribute is written.
            var entity = new Entity(package.LogicalName) { Id = package.Id, ["esl_signeddocumentsretrieved"] = true };
            _service.Update(entity);
            _tracing.Trace("Update [{0}].[esl_signeddocumentsretrieved] >> ", package.esl_name);
        }

        /// <summary>
        /// First throws if no package has the id. Each related record is deleted in its own call;
        /// nothing on the e-signature server changes.
        /// </summary>
        public void RemoveDocuments(Guid id)
        {
            var package = _dataContext.esl_packageSet.First(p => p.Id == id);
            _dataContext.LoadProperty(package, "esl_package_document");

            package.Documents.ToList().ForEach(d => _service.Delete(d.LogicalName, d.Id));
        }

        /// <summary>
        /// Each local document is paired with the first server document sharing its id or its name.
        /// </summary>
        public void SyncDocumentsWithEsl(DocumentPackage current, DocumentPackage eslPackage)
        {
            current.Documents.ToList().ForEach(d => {
                var eslDoc = eslPackage.Documents.FirstOrDefault(x => (x.Id == d.Id) || (x.Name == d.Name));
                if (eslDoc is null)
                {
                    // new doc not on the server
                    var newDoc = _eslConnector.UploadDocument(eslPackage.Id, d);
                    d.Id = newDoc.Id;
                }
                else
                {
                    // Convention tags are stripped from the server copy before its QR codes,
                    // fields and signatures are merged into the local document, and the signature
                    // comparison then runs on the merged result.
                    eslDoc.RemoveConventionBasedTags();
                    d.AddMissingQr(eslDoc.QRCodes);
                    d.AddMissingFields(eslDoc.Fields);
                    d.AddMissingSignatures(eslDoc.Signatures);
                    // RemoveDocument also drops the old entry from eslPackage.Documents and the
                    // new upload is added back, so RemoveDeletedDocuments sees the replacement by
                    // name and keeps it.
                    if (!d.HasSameSignatures(eslDoc))
                    {
                        // document signatures has been moved/added
                        _eslConnector.RemoveDocument(eslPackage, eslDoc.Id);
                        var newDoc = _eslConnector.UploadDocument(eslPackage.Id, d);
                        eslPackage.Documents.Add(newDoc);
                    }
                }
            });

            RemoveDeletedDocuments(current, eslPackage);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// An update sends only id, subject, text and body, leaving the note's link and file name
        /// unchanged; a new note gets the package link, PDF MIME type and document flag.
        /// </summary>
        private void AddOrUpdateNote(esl_package package, Data.Annotation note)
        {
            if (package.Annotations.Any(a => a.FileName == note.FileName))
            {
                var id = package.esl_package_Annotations.First(a => a.FileName == note.FileName).Id;
                var doc = new Data.Annotation
                {
                    Id = id,
                    Subject = note.Subject,
                    NoteText = note.NoteText,
                    DocumentBody = note.DocumentBody
                };
                _service.Update(doc);
                _tracing.Trace($"{GetType().Name}.{System.Reflection.MethodInfo.GetCurrentMethod().Name}('{package.Id}'): Updated file [{note.Subject}] in CRM [{id}]");
            }
            else
            {
                note.ObjectId = package.ToEntityReference();
                note.ObjectTypeCode = "esl_package";
                note.MimeType = "application/pdf";
                note.IsDocument = true;
                var id = _service.Create(note);
                _tracing.Trace($"{GetType().Name}.{System.Reflection.MethodInfo.GetCurrentMethod().Name}('{package.Id}'): Put file [{note.Subject}] in CRM [{id}]");
            }
        }

        /// <summary>
        /// esl_esldocid is removed so the new record is created without that value. Any mapping or
        /// create failure is traced and yields null, which CloneDocuments skips.
        /// </summary>
        private EntityReference CloneDocument(esl_templatedocument d)
        {
            try
            {
                var document = _mapper.Map<esl_templatedocument, esl_document>(d);
                document.Attributes.Remove("esl_esldocid".ToLowerInvariant());
                document.Id = _service.Create(document);
                return document.ToEntityReference();
            }
            catch (Exception ex)
            {
                _tracing.Trace($"{GetType().Name}.{System.Reflection.MethodInfo.GetCurrentMethod().Name}|{ex.Message}");
                return null;
            }
        }

        private void RemoveDeletedDocuments(DocumentPackage current, DocumentPackage eslPackage)
        {
            // A server document is removed only if its id is non-blank, it is not the consent
            // document, and no local document has its name; localList is re-evaluated for each
            // candidate.
            var localList = current.Documents.Select(x => x.Name);
            var documentsToBeRemoved = eslPackage.Documents
                .Where(d => !string.IsNullOrWhiteSpace(d.Id))
                .Where(d => d.Id != eslPackage.Consent)
                .Where(d => localList.All(s => s != d.Name));

            // The query is materialized first because RemoveDocument removes entries from the
            // eslPackage.Documents list it enumerates.
            documentsToBeRemoved.ToList().ForEach(d => _eslConnector.RemoveDocument(eslPackage, d.Id));
        }

        #endregion
    }
}

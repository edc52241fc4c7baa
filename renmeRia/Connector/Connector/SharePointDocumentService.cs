/*
 * Moves a completed signing package's files into SharePoint and then flags the package record as
 * retrieved. The evidence summary is uploaded first under a fixed file name, followed by every
 * package document except "default-consent". All uploads are keyed by the package's web package
 * id. Only after every upload succeeds is the `esl_signeddocumentsretrieved` flag set, so a failed
 * upload leaves the package unflagged.
 */
using System;
using System.Linq;
using Microsoft.Xrm.Sdk;
using Ralnevio.ESL.SDK;
using renmeRia.Connector.Data;
using AutoMapper;
using renmeRia.Connector.Contract.Service;

namespace renmeRia.Connector.Connector
{
    public class SharePointDocumentService : DocumentService
    {
        private readonly ISharePointService _spService;
        public SharePointDocumentService(IOrganizationService service, IEslContext dataContext, ITracingService tracing,
            IMapper mapper, IEslConnectorService eslConnector, ISharePointService spService) 
            : base(service, dataContext, tracing, mapper, eslConnector)
        {
            _spService = spService;
        }

        public override void DownloadPackageDocuments(esl_package package)
        {
            _tracing.Trace("Starting download [{0}]", package.esl_webpackageid);
            var packageId = new PackageId(package.esl_webpackageid);
            var evidence = _eslConnector.DownloadEvidenceSummary(packageId);

            _spService.UploadDocument(package.esl_webpackageid, Resources.EvidenceFileName, evidence);
            _tracing.Trace("Uploaded document to SharePoint [{0}] >> [{1}]", package.esl_webpackageid, Resources.EvidenceFileName);
            var docPackage = _eslConnector.Get(packageId);
            // The consent document is identified by the literal Id "default-consent" and is not
            // uploaded.
            var documents = docPackage.Documents.Where(c => !c.Id.Equals("default-consent"));
            foreach (var doc in documents)
            {
                var data = _eslConnector.DownloadDocument(packageId, doc.Id);
                _spService.UploadDocument(package.esl_webpackageid, doc.Name, data);
                _tracing.Trace("Uploaded document to SharePoint [{0}] >> [{1}]", package.esl_webpackageid, doc.Name);
            }
            _tracing.Trace("Done downloading documents [{0}]",package.esl_webpackageid); 
              
            // A new entity holding only the flag is sent as the update, so no other package
            // attribute is written back.
            var e = new Entity(package.LogicalName) 
            { 
                Id =  package.Id, 
                Attributes =   
                {  
                    {"esl_signeddocumentsretrieved", true}     
                } 
            };  
            _service.Update(e);


        }
    }
}

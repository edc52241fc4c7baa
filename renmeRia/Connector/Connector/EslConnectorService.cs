/*
 * Wraps an EslClient so callers reach packages, templates, signers, documents, notifications and
 * tokens through IEslConnectorService, mostly by passing calls straight to the client's services.
 * Several methods write the id the server returns back onto the object passed in, and Create,
 * Update and Restore read the package back so callers see the server's state. Callback
 * registration bypasses the client and sends JSON through HttpWebRequest, posting first and
 * switching to PUT when the server answers 304.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using renmeRia.Connector.Contract.Service;
using renmeRia.Connector.Data;
using Newtonsoft.Json;
using Ralnevio.ESL.SDK;
using Document = Ralnevio.ESL.SDK.Document;

namespace renmeRia.Connector.Connector
{
    public class EslConnectorService : IEslConnectorService
    {
        #region Fields
        private readonly EslClient _client;
        #endregion

        #region Constructors
        /// <summary>
        /// ServicePointManager.SecurityProtocol is process-wide state, so this setting limits every
        /// connection in the application domain, not only this client's, to TLS 1.1 and 1.2.
        /// </summary>
        public EslConnectorService(EslClient client)
        {
            _client = client;
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }
        #endregion

        #region Public methods

        public void AddSignature(DocumentPackage eslPackage, Document document, Ralnevio.ESL.SDK.Signature signature)
        {
            _client.ApprovalService.AddApproval(eslPackage, document.Id, signature);
        }

        public void UpdateSignature(DocumentPackage eslPackage, Document document, Ralnevio.ESL.SDK.Signature signature)
        {
            _client.ApprovalService.ModifyApproval(eslPackage, document.Id, signature);
        }

        public void AddQrCode(DocumentPackage eslPackage, Document document, Ralnevio.ESL.SDK.Field code)
        {
            _client.QrCodeService.AddQRCode(eslPackage.Id, document.Id, code);
        }

        public byte[] DownloadEvidenceSummary(PackageId eslPackageId)
        {
            return _client.DownloadEvidenceSummary(eslPackageId);
        }

        public byte[] DownloadDocument(PackageId packageId, string documentId)
        {
            return _client.DownloadDocument(packageId, documentId);
        }

        public DocumentPackage Get(PackageId packageId)
        {
            return _client.GetPackage(packageId);
        }

        /// <summary>
        /// The sender is invited before anything is created. Attribute keys pick the path:
        /// "IsTemplate" creates a template, "TemplateId" creates a package from that template,
        /// anything else a plain package; "IsTemplate" wins when both keys exist. The package is
        /// fetched again so the returned copy reflects the server.
        /// </summary>
        public DocumentPackage Create(DocumentPackage eslPackage, AccountMember sender)
        {
            _client.AccountService.InviteUser(sender);

            if (eslPackage.Attributes.Contents.ContainsKey("IsTemplate"))
            {
                eslPackage.Id = _client.CreateTemplate(eslPackage);
            }
            else if (eslPackage.Attributes.Contents.ContainsKey("TemplateId"))
            {
                var templateId = eslPackage.Attributes.Contents["TemplateId"] as string;
                // The wrapper has no id, signers or documents and carries only name, autocomplete,
                // description, sender info and attributes, so the signers and documents on
                // eslPackage are not sent on this path.
                var wrappedPackage = new DocumentPackage(null, eslPackage.Name, eslPackage.Autocomplete,
                    new List<Signer>(), new List<Signer>(), new List<Document>())
                {
                    Description = eslPackage.Description,
                    SenderInfo = eslPackage.SenderInfo,
                    Attributes = eslPackage.Attributes
                };
                eslPackage.Id = _client.CreatePackageFromTemplate(new PackageId(templateId), wrappedPackage);
            }
            else
            {
                eslPackage.Placeholders
                    .Where(p => p.Id != null)
                    .ToList()
                    .ForEach(p => { p.Id = null; }); // Stop adding placeholders on package

                eslPackage.Id = _client.CreatePackage(eslPackage);
            }


            return _client.GetPackage(eslPackage.Id);
        }

        /// <summary>
        /// Uses the same "IsTemplate" key as Create to choose the template service, and returns the
        /// package as re-read from the server.
        /// </summary>
        public DocumentPackage Update(DocumentPackage eslPackage)
        {
            if (eslPackage.Attributes.Contents.Keys.Contains("IsTemplate"))
            {
                _client.TemplateService.Update(eslPackage);
            }
            else
            {
                _client.UpdatePackage(eslPackage.Id, eslPackage);
            }

            return _client.GetPackage(eslPackage.Id);
        }

        public void Send(PackageId packageId)
        {
            _client.SendPackage(packageId);
        }

        public void Deactivate(string packageId)
        {
            var eslPackageId = new PackageId(packageId);

            _client.PackageService.Edit(eslPackageId);
            _client.GetPackage(eslPackageId);
        }

        /// <summary>
        /// Template activation goes through SendPackage, the same call Send makes, and deactivation
        /// through PackageService.Edit.
        /// </summary>
        public void ActivateTemplate(string packageId)
        {
            var eslPackageId = new PackageId(packageId);
            _client.SendPackage(eslPackageId);
        }

        public void DeactivateTemplate(string packageId)
        {
            var eslPackageId = new PackageId(packageId);
            _client.PackageService.Edit(eslPackageId);
        }

        public void Delete(string packageId)
        {
            _client.PackageService.DeletePackage(new PackageId(packageId));
        }

        public void Archive(string packageId)
        {
            _client.PackageService.Archive(new PackageId(packageId));
        }

        public void Trash(string packageId)
        {
            _client.PackageService.Trash(new PackageId(packageId));
        }

        /// <summary>
        /// Restores, then reads the package back to report the status it ended in; RestoreTemplate
        /// makes the same two calls.
        /// </summary>
        public DocumentPackageStatus Restore(string packageId)
        {
            _client.PackageService.Restore(new PackageId(packageId));
            var pkg = _client.GetPackage(new PackageId(packageId));
            return pkg.Status;
        }

        public DocumentPackageStatus RestoreTemplate(string packageId)
        {
            _client.PackageService.Restore(new PackageId(packageId));
            var pkg = _client.GetPackage(new PackageId(packageId));
            return pkg.Status;
        }

        public string AddSigner(PackageId packageId, Signer signer)
        {
            // The id the server assigns is written onto the signer as well as returned.
            signer.Id = _client.PackageService.AddSigner(packageId, signer);
            return signer.Id;
        }

        public void OrderSigners(DocumentPackage package)
        {
            _client.PackageService.OrderSigners(package);
        }

        public void RemoveSigner(PackageId packageId, string signerId)
        {
            _client.PackageService.RemoveSigner(packageId, signerId);
        }

        /// <summary>
        /// Any upload failure is rethrown as renmeRiaException naming the file, with the original
        /// exception kept as the inner exception. On success the returned id is written onto the
        /// given document.
        /// </summary>
        public Document UploadDocument(PackageId packageId, Document document)
        {
            try
            {
                // this "try" is required because the order in which the ESL SDK throws exception with incorrect DOCX / Corrupted files is not deterministic
                var doc = _client.UploadDocument(document, packageId);
                document.Id = doc.Id;
                return doc;
            }
            catch (Exception ex)
            {
                throw new renmeRiaException(string.Format(Resources.exception_UnableToUpload, document.FileName), ex);
            }
        }

        /// <summary>
        /// A blank id is a no-op. The server delete runs first, and First throws if
        /// package.Documents has no entry with that id, after the server delete has already gone
        /// through.
        /// </summary>
        public void RemoveDocument(DocumentPackage package, string documentId)
        {
            if (string.IsNullOrWhiteSpace(documentId)) return;
            _client.PackageService.DeleteDocument(package.Id, documentId);

            var localDocument = package.Documents.First(d => d.Id == documentId);
            package.Documents.Remove(localDocument);
        }

        /// <summary>
        /// Checks every signature on every document; the email comparison is ordinal and
        /// case-sensitive, and a null senderEmail throws.
        /// </summary>
        public bool IsSenderSignatureRequired(string packageId, string senderEmail)
        {
            var package = Get(new PackageId(packageId));
            return package.Documents.SelectMany(d => d.Signatures).Any(s => senderEmail.Equals(s.SignerEmail));
        }

        public string GetSignerAuthenticationToken(string packageId, string senderEmail)
        {
            return _client.AuthenticationTokenService.CreateSignerAuthenticationToken(new PackageId(packageId),
                senderEmail);
        }

        public string GetSenderSessionToken(string packageId)
        {
            return _client.AuthenticationTokenService.CreateSenderAuthenticationToken(new PackageId(packageId));
        }

        public void AddPlaceHolder(DocumentPackage package, Signer place)
        {
            // The placeholder is built from the signer's current id and placeholder name, and the
            // id the template service returns then replaces the signer's id.
            var result = _client.TemplateService.AddPlaceholder(package.Id,
                new Placeholder(place.Id, place.PlaceholderName));
            place.Id = result.Id;
        }

        public void UpdateSigner(DocumentPackage eslPackage, Signer signer)
        {
            _client.PackageService.UpdateSigner(eslPackage.Id, signer);
        }

        public void UpdateDocumentMetadata(DocumentPackage eslPackage, Document doc)
        {
            _client.PackageService.UpdateDocumentMetadata(eslPackage, doc);
        }

        public string GetApplicationVersion()
        {
            return _client.SystemService.GetApplicationVersion();
        }

        /// <summary>
        /// Registers one callback URL for twelve package and signer events in a single call.
        /// </summary>
        public void RegisterEslNotifications(string serviceURL)
        {
            _client.EventNotificationService.Register(
                EventNotificationConfigBuilder.NewEventNotificationConfig(serviceURL)
                    .ForEvent(NotificationEvent.PACKAGE_ACTIVATE)
                    .ForEvent(NotificationEvent.PACKAGE_COMPLETE)
                    .ForEvent(NotificationEvent.PACKAGE_EXPIRE)
                    .ForEvent(NotificationEvent.PACKAGE_OPT_OUT)
                    .ForEvent(NotificationEvent.PACKAGE_DECLINE)
                    .ForEvent(NotificationEvent.SIGNER_COMPLETE)

                    .ForEvent(NotificationEvent.PACKAGE_CREATE)
                    .ForEvent(NotificationEvent.PACKAGE_DEACTIVATE)
                    .ForEvent(NotificationEvent.PACKAGE_READY_FOR_COMPLETION)
                    .ForEvent(NotificationEvent.PACKAGE_TRASH)
                    .ForEvent(NotificationEvent.PACKAGE_RESTORE)
                    .ForEvent(NotificationEvent.PACKAGE_DELETE));
        }

        public string RegisterCallBackApi(CallBackConfiguration config)
        {
            // Every "/api" becomes "/connectors/api", a trailing slash is ensured and "v2"
            // appended, so ".../api" gives ".../connectors/api/v2" and the target
            // ".../connectors/api/v2/configuration/dynamicscrm/" followed by the organization
            // name.
            var api = config.EslApiUrl.Replace("/api", "/connectors/api");
            if (!api.EndsWith("/")) api += "/";
            api += "v2";
            var url = new Uri(api + "/configuration/dynamicscrm/" + config.OrganizationName);
            try
            {
                // A 304 reply to the POST surfaces as a WebException that the catch turns into a
                // PUT to the same URL; the 304 response is disposed once the PUT returns.
                RunRequest(url, config, "POST");
            }
            catch (WebException ex)
            {
                // A WebException without a response, such as a connection failure, is rethrown.
                if ((ex.Response as HttpWebResponse)?.StatusCode == HttpStatusCode.NotModified)
                    using (ex.Response) RunRequest(url, config, "PUT");
                else
                {
                    // The request URL is in the exception data before rethrowing, for
                    // diagnostics; RunRequest has already put it there.
                    ex.Data["Url"] = url.ToString();
                    throw;
                }
            }

            // The doubled braces leave a literal "{redirectUri}" in the returned string for the
            // caller to fill; only the organization name and client id are substituted here.
            return $"{api}/authorization/oauth2/dynamicscrm/login/{config.OrganizationName}/?redirect_uri={{redirectUri}}&client_id={config.ClientId}";
        }

        /// <summary>
        /// Sends the whole configuration serialized as JSON, with EslApiKey placed after "Basic "
        /// exactly as given, and reads the response body to the end without using it.
        /// </summary>
        public static void RunRequest(Uri url, CallBackConfiguration config, string verb)
        {
            try
            {
                var httpWebRequest = (HttpWebRequest) WebRequest.Create(url);
                httpWebRequest.Method = verb;
                httpWebRequest.Accept = "application/json";
                httpWebRequest.ContentType = "application/json;odata=verbose";
                httpWebRequest.Headers.Add("Authorization", "Basic " + config.EslApiKey);
                var data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(config));
                // ContentLength comes from the UTF-8 byte count, not the string length, and is set
                // before the request stream is opened.
                httpWebRequest.ContentLength = data.Length;
                using (var requestStream = httpWebRequest.GetRequestStream())
                {
                    requestStream.Write(data, 0, data.Length);
                }

                using (var response = (HttpWebResponse) httpWebRequest.GetResponse())
                {
                    using (var responseStream = response.GetResponseStream())
                    {
                        using (var reader = new StreamReader( responseStream, Encoding.GetEncoding("utf-8"))) reader.ReadToEnd();
                    }
                }
            }
            catch (WebException ex)
            {
                // Every WebException gets the request URL in its Data. Only a 500 reply to a PUT
                // is swallowed, with its response disposed; any other failure, including one with
                // no response, is rethrown.
                ex.Data.Add("Url", url.ToString());
                var response = (HttpWebResponse) ex.Response;
                if (verb != "PUT" || response?.StatusCode != HttpStatusCode.InternalServerError) throw;
                response.Dispose();

            }
        }
        #endregion
    }
}

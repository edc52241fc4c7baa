using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Contract.Service;
using renmeRia.Connector.Data;

namespace renmeRia.Connector.Core.SharePointConnector
{
    /// <summary>
    /// SharePoint REST client for the account's documents and completed-documents libraries. The
    /// calls name files and folders by server-relative URL ("/sites/x/Documents/a.pdf").
    /// </summary>
    public class SharePointService : ISharePointService
    {
        private readonly IRalnevioSetting _settings;
        private readonly IAuthProvider _auth;

        public SharePointService(IRalnevioSetting settings, IAuthProvider auth)
        {
            _settings = settings;
            _auth = auth;
        }

        /// <summary>
        /// Lists the files of the library and of its folders, at most esl_SharePointFetchCount of
        /// them; a keyword keeps the names that contain it.
        /// </summary>
        public IEnumerable<SharePointListItem> GetAllfiles(string siteUrl, string docLib, string keyword)
        {
            var top = _settings.esl_SharePointFetchCount > 0 ? "&$top=" + _settings.esl_SharePointFetchCount : string.Empty;
            var json = Send(siteUrl, string.Format(
                "_api/web/GetList('{0}')/items?$select=GUID,Created,Modified,Author/Title,File/Name,File/ServerRelativeUrl,File/Length&$expand=File,Author&$filter=FSObjType eq 0{1}",
                Quote(ServerRelative(siteUrl, docLib)), top), null);
            var items = JsonConvert.DeserializeObject<JsonResponse>(Encoding.UTF8.GetString(json)).Result.Items;
            foreach (var item in items)
            {
                item.Name = item.File.Name;
                item.ServerRelativeUrl = item.File.ServerRelativeUrl;
                item.Length = item.File.Length;
                item.CreatedBy = item.Author?.Title;
            }
            return items.Where(i => string.IsNullOrEmpty(keyword) || i.Name.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>
        /// resourceUrl may be server-relative, site-relative or absolute; the file is read through
        /// the documents site, or the completed-documents site when isCompleted.
        /// </summary>
        public byte[] GetDocumentBody(string resourceUrl, bool isCompleted)
        {
            var site = _settings.SplitUrl(isCompleted ? _settings.esl_sharepointcompleteddocumentsurl : _settings.esl_sharepointdocumentsurl).SitePath;
            return Send(site, string.Format("_api/web/GetFileByServerRelativeUrl('{0}')/$value", Quote(ServerRelative(site, resourceUrl))), null);
        }

        public void CreateFolder(string siteUrl, string relativePath)
        {
            Send(siteUrl, string.Format("_api/web/folders/add('{0}')", Quote(relativePath)), new byte[0]);
        }

        /// <summary>
        /// The culture name ("en-US") of the site's regional settings.
        /// </summary>
        public string GetCultureName(string siteUrl)
        {
            var json = JObject.Parse(Encoding.UTF8.GetString(Send(siteUrl, "_api/web/RegionalSettings/LocaleId", null)));
            return new CultureInfo((int)json["d"]["LocaleId"]).Name;
        }

        /// <summary>
        /// Stores the file in the completed-documents library, in the folder named after the
        /// package, replacing a file of the same name.
        /// </summary>
        public void UploadDocument(string packageName, string fileName, byte[] fileBytes)
        {
            var parts = _settings.SplitUrl(_settings.esl_sharepointcompleteddocumentsurl);
            var folder = ServerRelative(parts.SitePath, parts.DocPath + "/" + packageName);
            CreateFolder(parts.SitePath, folder);
            Send(parts.SitePath, string.Format("_api/web/GetFolderByServerRelativeUrl('{0}')/Files/add(url='{1}',overwrite=true)",
                Quote(folder), Quote(fileName)), fileBytes);
        }

        /// <summary>
        /// GET without content, POST with it.
        /// </summary>
        private byte[] Send(string siteUrl, string api, byte[] content)
        {
            var uri = new Uri(siteUrl + api);
            return content == null
                ? _auth.SendHttpRequest(_auth.BuildRequest(uri))
                : _auth.SendHttpRequest(_auth.BuildRequest(uri, "POST"), content);
        }

        private static string ServerRelative(string siteUrl, string path)
        {
            return Uri.UnescapeDataString(new Uri(new Uri(siteUrl), path).AbsolutePath);
        }

        // A quote inside an OData string literal is doubled.
        private static string Quote(string value)
        {
            return value.Replace("'", "''");
        }
    }
}

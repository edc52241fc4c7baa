/*
 * Runs the SharePoint document-fetch request and the event receiver against separate processes
 * started with Start. Each process gets a free port and is killed in a finally block. The first
 * test serves three PDFs from a temp folder through HttpStandIns and points the account's two
 * library URLs at it. It then checks listing, filtering by package name, downloading by path,
 * sending a SharePoint-held package document to ESL, and a 401 on a wrong password. The second
 * test posts an event, checks the create line in the receiver's standard output, then reruns the
 * receiver from a copied folder whose config has no CRM Url.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Microsoft.Xrm.Sdk;
using Newtonsoft.Json.Linq;
using renmeRia.Connector.Data;
using Xunit;

namespace renmeRia.Tests
{
    public class SharePointAndReceiverJobTests : CrmTest
    {
        /// <summary>
        /// Executes esl_FetchSharePointDocuments and parses its SharePointDocumentList output, a
        /// JSON string, into a JArray; null arguments are passed on as they are.
        /// </summary>
        JArray Fetch(string documentUrl, string packageName) => JArray.Parse((string)Service.Execute(
            new OrganizationRequest("esl_FetchSharePointDocuments") { ["DocumentUrl"] = documentUrl, ["PackageName"] = packageName }).Results["SharePointDocumentList"]);

        [Fact]
        public void FetchSharePointDocumentsListsTheLibrariesAndDownloadsAFile()
        {
            // A GUID in the folder name keeps separate runs from sharing files; the folder is
            // deleted recursively in the finally block.
            var folder = Path.Combine(Path.GetTempPath(), "sp-" + Guid.NewGuid().ToString("N"));
            var port = FreePort();
            // The folder is quoted so a temp path with spaces stays one argument; "crm" and
            // "secret" match the credentials the account is given below, which is what the
            // wrong-password check relies on.
            var sharePoint = Start("HttpStandIns", $"{port} {FreePort()} \"{folder}\" crm secret");
            try
            {
                // Two libraries; Completed holds one subfolder per package, so the package-name
                // filter has two folders to choose from.
                foreach (var file in new[] { "Documents/contract.pdf", "Completed/Acme Contract/signed.pdf", "Completed/Other/other.pdf" })
                {
                    // WriteAllBytes needs the nested folder to exist first.
                    Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, file)));
                    System.IO.File.WriteAllBytes(Path.Combine(folder, file), Pdf);
                }
                // In the interpolated strings, {{Documents}} yields a literal {Documents}, the
                // braced last segment that SplitSharePointUrl takes as the library name.
                Service.Update(new esl_account
                {
                    Id = AccountId, esl_sharepointintegration = true, esl_issharepointonline = false, esl_sharepointusername = "crm", esl_sharepointpassword = "secret",
                    esl_sharepointdocumentsurl = $"http://127.0.0.1:{port}/sites/x/{{Documents}}", esl_sharepointcompleteddocumentsurl = $"http://127.0.0.1:{port}/sites/x/{{Completed}}"
                });
                // With neither a path nor a package name, only the Documents library is listed;
                // nothing from Completed comes back.
                Assert.Equal(new[] { "/sites/x/Documents/contract.pdf" }, Fetch(null, null).Select(d => (string)d["ServerRelativeUrl"]));
                // The package name differs from the folder name only in letter case, so the folder
                // match ignores case.
                Assert.Equal(new[] { "/sites/x/Completed/Acme Contract/signed.pdf" }, Fetch(null, "ACME contract").Select(d => (string)d["ServerRelativeUrl"]));
                // Given a document path, a single entry comes back whose DocumentBody is the
                // file's bytes in base64.
                Assert.Equal(Convert.ToBase64String(Pdf), (string)Fetch("/sites/x/Documents/contract.pdf", "false").Single()["DocumentBody"]);

                // A package document kept in SharePoint goes to ESL with the file's bytes.
                var package = Service.Create(new esl_package { esl_name = "From SharePoint" });
                Service.Create(new esl_document { esl_name = "contract.pdf", esl_filename = "sharepoint:///sites/x/Documents/contract.pdf", esl_packageId = new EntityReference("esl_package", package), esl_documentorder = 1 });
                Command("CreatePackage", package);
                // CreatePackage stores the ESL package id here, and that id is used to look the
                // package up in ESL.
                var webId = Get<esl_package>(package).esl_webpackageid;
                var document = Esl(webId).Documents.Single();
                // The document downloaded back from ESL must equal the bytes written to the
                // folder.
                Assert.Equal(Pdf, new Ralnevio.ESL.SDK.EslClient("a2V5", Get<esl_account>(AccountId).esl_apiurl).DownloadDocument(new Ralnevio.ESL.SDK.PackageId(webId), document.Id));

                // An update carrying only Id and the password changes just that field, so the URLs
                // and user name stay as set above.
                Service.Update(new esl_account { Id = AccountId, esl_sharepointpassword = "wrong" });
                Assert.StartsWith("The remote server returned an error: (401) Unauthorized.", Refused(() => Fetch(null, null)));
            }
            finally
            {
                // Waiting for exit before deleting lets the process release the served files.
                sharePoint.Kill();
                sharePoint.WaitForExit();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TheEventReceiverWritesAPostedEventIntoCrmAndEchoes()
        {
            // The trailing slash lets the action names below be appended directly.
            var url = $"http://127.0.0.1:{FreePort()}/";
            var receiver = Start("EventReceiverHost", url);
            string output;
            try
            {
                var web = new WebClient();
                web.Headers[HttpRequestHeader.ContentType] = "application/json";
                // The receiver answers with a JSON string, so the expected text includes the
                // quotes.
                Assert.Equal("\"SUCCESS!\"", web.UploadString(url + "PostESLEvent", "{\"name\":\"PACKAGE_COMPLETE\",\"sessionUser\":\"signer-1\",\"packageId\":\"pkg-42\",\"message\":\"done\"}"));
                Assert.Equal("\"You said hello\"", web.DownloadString(url + "EchoWithGet?s=hello"));
                // Set again before the second POST so the body is sent as JSON.
                web.Headers[HttpRequestHeader.ContentType] = "application/json";
                Assert.Equal("\"You said hi\"", web.UploadString(url + "EchoWithPost", "\"hi\""));
            }
            finally
            {
                receiver.Kill();
                receiver.WaitForExit();
                // Output is read only after the process exits, so every line it wrote is there;
                // this relies on Start having redirected standard output.
                output = receiver.StandardOutput.ReadToEnd();
            }
            // Single also asserts that exactly one create was logged for the notification entity.
            var create = output.Split('\n').Single(l => l.StartsWith("CRM Create esl_renmerianotification "));
            // packageId fills both esl_id and esl_packageid, name becomes esl_status and
            // sessionUser becomes esl_session.
            Assert.Contains("{esl_id=pkg-42, esl_status=PACKAGE_COMPLETE, esl_packageid=pkg-42, esl_session=signer-1, esl_message=done}", create);

            // With no CRM connection (its Url left out of Web.config) the event is answered as failed.
            var copy = Path.Combine(Path.GetTempPath(), "receiver-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(copy);
            // A copy of the whole host folder is edited, leaving the original config intact for
            // other runs.
            foreach (var file in Directory.GetFiles(StandInFolder("EventReceiverHost"))) System.IO.File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
            var config = Path.Combine(copy, "EventReceiverHost.exe.config");
            // Cutting the Url part out of the connection string leaves the receiver with no CRM to
            // write to.
            System.IO.File.WriteAllText(config, System.IO.File.ReadAllText(config).Replace(";Url=http://127.0.0.1/renmeria", ""));
            // The same URL can be reused because the first receiver has exited.
            receiver = Start("EventReceiverHost", url, copy);
            try
            {
                var web = new WebClient();
                web.Headers[HttpRequestHeader.ContentType] = "application/json";
                // A failed write is answered as a JSON string starting with FAILED, not as an HTTP
                // error.
                Assert.StartsWith("\"FAILED", web.UploadString(url + "PostESLEvent", "{\"name\":\"PACKAGE_COMPLETE\",\"packageId\":\"pkg-42\"}"));
            }
            finally
            {
                receiver.Kill();
                receiver.WaitForExit();
                Directory.Delete(copy, true);
            }
        }

        /// <summary>
        /// A braced last segment names the library and is cut from the site path; without braces
        /// the whole URL, with a trailing slash added, is the site and the library is Documents.
        /// </summary>
        [Theory]
        [InlineData("http://sp/sites/x/{Completed}", "http://sp/sites/x/", "Completed")]
        [InlineData("http://sp/sites/x", "http://sp/sites/x/", "Documents")]
        public void SplitSharePointUrlTakesTheLibraryFromTheBracedLastSegment(string url, string site, string library)
        {
            var parts = esl_account.SplitSharePointUrl(url);
            // Both parts are joined into one string so a failure shows both values at once.
            Assert.Equal(site + " " + library, parts.SitePath + " " + parts.DocPath);
        }
    }
}

/*
 * Base class for all the tests. Because xUnit creates a new instance for each test, each test gets
 * a fresh Crm.Organization loaded with the plug-in assembly. The constructor creates a user
 * through a service with no caller, opens a service as that user, then creates and updates the
 * account. The helpers read records by their lowercased type name, run commands by creating
 * esl_plugincommand records, catch plug-in refusals, set states, read packages straight from ESL,
 * build packages with PDF documents, and start helper programs under mono. The assembly turns test
 * parallelization off.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;
using renmeRia.Connector.Data;
using renmeRia.Crm.Plugins;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace renmeRia.Tests
{
    /// <summary>
    /// A new CRM organization with the plug-in steps registered, a user and the renmeRia account saved by that
    /// user (which seeds English and DefaultConvention); each test gets its own ESL service URL.
    /// </summary>
    public abstract class CrmTest
    {
        protected readonly global::Crm.Organization Org = new global::Crm.Organization(typeof(PluginBase).Assembly);
        protected readonly IOrganizationService Service;
        protected readonly Guid UserId, AccountId;

        protected CrmTest()
        {
            // Created with a null caller id; every later call goes through Service as this user.
            UserId = Org.CreateOrganizationService(null).Create(new SystemUser { FirstName = "Ada", LastName = "Admin", InternalEMailAddress = "ada@example.com" });
            Service = Org.CreateOrganizationService(UserId);
            // The "N" format gives 32 hex digits without hyphens, so no two tests share an ESL
            // URL. The designer and signer URLs take the token and package as {0} and {1}, and the
            // file types are separated by semicolons.
            AccountId = Service.Create(new esl_account
            {
                esl_name = "renmeRia",
                esl_apikey = "a2V5",
                esl_apiurl = "http://esl.test/" + Guid.NewGuid().ToString("N") + "/api",
                esl_designerurl = "designer?token={0}&package={1}",
                esl_signerurl = "sign?token={0}&package={1}",
                esl_maximumnumberofdocuments = 10,
                esl_acceptedfiletypes = ".pdf;.docx"
            });
            // An update follows the create, so both the create and the update steps run on the
            // account before any test body starts.
            Service.Update(new esl_account { Id = AccountId, esl_name = "renmeRia ESL" });
        }

        /// <summary>
        /// The logical name is the lowercased class name, and all columns are read.
        /// </summary>
        protected T Get<T>(Guid id) where T : Entity =>
            Service.Retrieve(typeof(T).Name.ToLowerInvariant(), id, new ColumnSet(true)).ToEntity<T>();

        /// <summary>
        /// With no attribute, every record of the type comes back. Otherwise a single Equal
        /// condition filters on the value.
        /// </summary>
        protected List<T> List<T>(string attribute = null, object value = null) where T : Entity
        {
            var query = new QueryExpression(typeof(T).Name.ToLowerInvariant()) { ColumnSet = new ColumnSet(true) };
            if (attribute != null) query.Criteria.AddCondition(attribute, ConditionOperator.Equal, value);
            return Service.RetrieveMultiple(query).Entities.Select(e => e.ToEntity<T>()).ToList();
        }

        /// <summary>Runs a named command as the form's ribbon does and answers its esl_response.</summary>
        protected string Command(string request, params object[] parameters)
        {
            var command = new esl_plugincommand { esl_request = request };
            // Parameters fill esl_parameter1, esl_parameter2 and so on in order, each as a string;
            // null stays null. Creating the record runs the command, and reading it back yields
            // esl_response.
            for (var i = 0; i < parameters.Length; i++) command["esl_parameter" + (i + 1)] = parameters[i]?.ToString();
            return Get<esl_plugincommand>(Service.Create(command)).esl_response;
        }

        /// <summary>
        /// Assert.Throws matches only this exact exception type, not subclasses.
        /// </summary>
        protected string Refused(Action action) => Assert.Throws<InvalidPluginExecutionException>(action).Message;

        protected void SetState(string entity, Guid id, int state, int status) =>
            Service.Execute(new Microsoft.Crm.Sdk.Messages.SetStateRequest
            {
                EntityMoniker = new EntityReference(entity, id), State = new OptionSetValue(state), Status = new OptionSetValue(status)
            });

        /// <summary>
        /// Uses the same key the account was saved with and the account's current API URL, so it
        /// follows any URL a test has set.
        /// </summary>
        protected Ralnevio.ESL.SDK.DocumentPackage Esl(string webId) =>
            new Ralnevio.ESL.SDK.EslClient("a2V5", Get<esl_account>(AccountId).esl_apiurl).GetPackage(new Ralnevio.ESL.SDK.PackageId(webId));

        /// <summary>A package with a document (its note holding a PDF) and the owner as signer.</summary>
        protected Guid NewPackage(string name = "Sales contract", Guid? convention = null)
        {
            // A null convention leaves the reference empty.
            var package = Service.Create(new esl_package { esl_name = name, esl_conventionId = convention == null ? null : new EntityReference("esl_convention", convention.Value) });
            AddDocument(package, "contract.pdf", 1);
            return package;
        }

        protected Guid AddDocument(Guid package, string name, int order)
        {
            var document = Service.Create(new esl_document { esl_name = name, esl_packageId = new EntityReference("esl_package", package), esl_documentorder = order });
            // The PDF bytes go in as a base64 note on the document.
            Service.Create(new Annotation
            {
                ObjectId = new EntityReference("esl_document", document), ObjectTypeCode = "esl_document", FileName = name,
                MimeType = "application/pdf", IsDocument = true, DocumentBody = Convert.ToBase64String(Pdf)
            });
            return document;
        }

        /// <summary>
        /// The smallest PDF these tests use: a catalog object and a trailer pointing to it.
        /// </summary>
        protected static readonly byte[] Pdf = System.Text.Encoding.ASCII.GetBytes("%PDF-1.1\n1 0 obj<</Type/Catalog>>endobj\ntrailer<</Root 1 0 R>>\n%%EOF\n");

        protected static int FreePort()
        {
            // Port 0 makes the OS pick a port. The listener is stopped before returning, so the
            // port is only known to be free at that moment.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>The folder one of the stand-in programs (stubs/&lt;name&gt;) is built into.</summary>
        protected static string StandInFolder(string name)
        {
            var here = AppDomain.CurrentDomain.BaseDirectory;
            var root = here;
            while (!System.IO.File.Exists(Path.Combine(root, "renmeRia.sln"))) root = Path.GetDirectoryName(root);
            // Release when the binary path contains a Release folder, otherwise Debug; the target
            // folder is net462.
            var configuration = here.Contains($"{Path.DirectorySeparatorChar}Release{Path.DirectorySeparatorChar}") ? "Release" : "Debug";
            return Path.Combine(root, "stubs", name, "bin", configuration, "net462");
        }

        /// <summary>Starts one of the stand-in programs (from its folder, or a copy of it) under mono, as README does.</summary>
        protected static Process Start(string name, string arguments, string folder = null)
        {
            var exe = Path.Combine(folder ?? StandInFolder(name), name + ".exe");
            // Standard output is redirected so that Start and the test can read what the program
            // writes.
            var process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" {arguments}") { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the first line arrives, so no request is sent before the program
            // listens. That line is consumed here and is not part of any later ReadToEnd.
            process.StandardOutput.ReadLine(); // the program says it is listening
            return process;
        }
    }
}

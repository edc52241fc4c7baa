// Stands in for the CRM tooling connector's CrmServiceClient: a connection to the process-wide in-memory CRM (stubs/Crm).
using System;
using System.Data.Common;
using System.Linq;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;

namespace Microsoft.Xrm.Tooling.Connector
{
    public class CrmServiceClient : IDisposable
    {
        static readonly global::Crm.Organization Organization = new global::Crm.Organization();

        // Like a failed connection, a connection string without a Url leaves the proxy null.
        public CrmServiceClient(string connectionString)
        {
            // Only the Url key is read, and only to test that it is an absolute URI. The server at
            // that Url is never contacted, credentials and AuthType are ignored, and every client
            // shares the one static organization, whereas the real client signs in to the
            // organization at that Url.
            var parts = new DbConnectionStringBuilder { ConnectionString = connectionString };
            if (parts.TryGetValue("Url", out var url) && Uri.IsWellFormedUriString((string)url, UriKind.Absolute))
                OrganizationServiceProxy = new LoggingService(Organization.CreateOrganizationService(null));
        }

        public IOrganizationService OrganizationServiceProxy { get; }

        // The in-memory connection holds nothing that needs releasing.
        public void Dispose() { }

        // Passes each call to the in-memory CRM and writes one line for it to standard output.
        class LoggingService : IOrganizationService
        {
            readonly IOrganizationService crm;
            public LoggingService(IOrganizationService crm) { this.crm = crm; }

            static void Write(string line) => Console.WriteLine("CRM " + line);
            static string Show(Entity e, Guid id) => e.LogicalName + " " + id + " {" + string.Join(", ", e.Attributes.Select(a => a.Key + "=" + a.Value)) + "}";

            public Guid Create(Entity entity) { var id = crm.Create(entity); Write("Create " + Show(entity, id)); return id; }
            public Entity Retrieve(string entityName, Guid id, ColumnSet columnSet) { Write("Retrieve " + entityName + " " + id); return crm.Retrieve(entityName, id, columnSet); }
            public void Update(Entity entity) { Write("Update " + Show(entity, entity.Id)); crm.Update(entity); }
            public void Delete(string entityName, Guid id) { Write("Delete " + entityName + " " + id); crm.Delete(entityName, id); }
            public OrganizationResponse Execute(OrganizationRequest request) { Write("Execute " + request.RequestName); return crm.Execute(request); }
            public void Associate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities) { Write("Associate " + entityName + " " + entityId + " " + relationship.SchemaName); crm.Associate(entityName, entityId, relationship, relatedEntities); }
            public void Disassociate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities) { Write("Disassociate " + entityName + " " + entityId + " " + relationship.SchemaName); crm.Disassociate(entityName, entityId, relationship, relatedEntities); }
            public EntityCollection RetrieveMultiple(QueryBase query) { Write("RetrieveMultiple " + query.GetType().Name); return crm.RetrieveMultiple(query); }
        }
    }
}

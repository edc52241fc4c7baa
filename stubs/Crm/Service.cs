// Stands in for the Dynamics CRM organization service and its event pipeline: each operation runs its
// registered plug-in steps (stages 10, 20, the operation, 40) inside the transaction of the top-level call.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Crm.Sdk.Messages;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Query;
using static Crm.Organization;

namespace Crm
{
    sealed class Transaction
    {
        public readonly Guid CorrelationId = Guid.NewGuid();
        public Guid InitiatingUserId;
        public Exception Failed;
    }

    sealed class Service : IOrganizationService
    {
        const int MaxDepth = 8;
        readonly Organization org;
        readonly Guid user;
        readonly Transaction tx;
        readonly int depth;

        internal Service(Organization org, Guid user, Transaction tx, int depth)
        {
            this.org = org;
            this.user = user;
            this.tx = tx;
            this.depth = depth;
        }

        public Guid Create(Entity entity) => (Guid)Execute(new CreateRequest { Target = entity }).Results["id"];

        public Entity Retrieve(string entityName, Guid id, ColumnSet columnSet) =>
            (Entity)Execute(new RetrieveRequest { Target = new EntityReference(entityName, id), ColumnSet = columnSet }).Results["Entity"];

        public void Update(Entity entity) => Execute(new UpdateRequest { Target = entity });

        public void Delete(string entityName, Guid id) => Execute(new DeleteRequest { Target = new EntityReference(entityName, id) });

        public void Associate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities) =>
            Execute(new AssociateRequest { Target = new EntityReference(entityName, entityId), Relationship = relationship, RelatedEntities = relatedEntities });

        public void Disassociate(string entityName, Guid entityId, Relationship relationship, EntityReferenceCollection relatedEntities) =>
            Execute(new DisassociateRequest { Target = new EntityReference(entityName, entityId), Relationship = relationship, RelatedEntities = relatedEntities });

        public EntityCollection RetrieveMultiple(QueryBase query) => (EntityCollection)Execute(new RetrieveMultipleRequest { Query = query }).Results["EntityCollection"];

        /// <summary>A top-level call is one transaction: any failed step rolls back all it and its nested calls changed.</summary>
        public OrganizationResponse Execute(OrganizationRequest request)
        {
            if (tx != null || request.RequestName == "ExecuteMultiple") return Dispatch(request);
            lock (org)
            {
                var t = new Transaction { InitiatingUserId = user };
                var before = org.Snapshot();
                try
                {
                    var response = new Service(org, user, t, 0).Dispatch(request);
                    if (t.Failed != null) throw t.Failed;
                    return response;
                }
                catch
                {
                    org.Restore(before);
                    throw;
                }
            }
        }

        OrganizationResponse Dispatch(OrganizationRequest r)
        {
            switch (r.RequestName)
            {
                case "Create": return Respond(new CreateResponse(), "id", DoCreate(P<Entity>(r, "Target")));
                case "Retrieve": return Respond(new RetrieveResponse(), "Entity", DoRetrieve(P<EntityReference>(r, "Target"), P<ColumnSet>(r, "ColumnSet"), P<RelationshipQueryCollection>(r, "RelatedEntitiesQuery")));
                case "RetrieveMultiple": return Respond(new RetrieveMultipleResponse(), "EntityCollection", DoRetrieveMultiple(P<QueryBase>(r, "Query")));
                case "Update": DoUpdate(P<Entity>(r, "Target")); return new UpdateResponse();
                case "Delete": DoDelete(P<EntityReference>(r, "Target")); return new DeleteResponse();
                case "Associate": DoAssociate(r, true); return new AssociateResponse();
                case "Disassociate": DoAssociate(r, false); return new DisassociateResponse();
                case "SetState": DoSetState(P<EntityReference>(r, "EntityMoniker"), P<OptionSetValue>(r, "State"), P<OptionSetValue>(r, "Status")); return new SetStateResponse();
                case "ExecuteMultiple": return DoExecuteMultiple(P<OrganizationRequestCollection>(r, "Requests"), P<ExecuteMultipleSettings>(r, "Settings"));
                case "RetrieveEntity": return Respond(new RetrieveEntityResponse(), "EntityMetadata", org.Metadata(P<string>(r, "LogicalName")));
                case "RetrieveRelationship": return Respond(new RetrieveRelationshipResponse(), "RelationshipMetadata", org.RelationshipMetadata(org.Link(P<string>(r, "Name"))));
                // The stub only checks that the workflow record exists and returns a new random
                // id. Dynamics CRM starts an asynchronous workflow job and returns that job's id,
                // but nothing runs here.
                case "ExecuteWorkflow":
                    var workflow = P<Guid>(r, "WorkflowId");
                    if (org.Find("workflow", workflow) == null) throw NotFound("workflow", workflow);
                    return Respond(new ExecuteWorkflowResponse(), "Id", Guid.NewGuid());
                default:
                    // A message with no built-in case is accepted only if some step is registered
                    // for it. Its response holds just what those steps put in the output
                    // parameters, and the operation itself does nothing.
                    if (!org.Steps.Any(s => s.Message == r.RequestName)) throw Fault($"The request {r.RequestName} is not supported");
                    var response = new OrganizationResponse { ResponseName = r.RequestName };
                    response.Results.AddRange(Run(r.RequestName, "none", Guid.Empty, Parameters(r.Parameters.ToArray()), _ => Guid.Empty));
                    return response;
            }
        }

        static T P<T>(OrganizationRequest r, string name) => r.Parameters.TryGetValue(name, out var v) ? (T)v : default(T);

        static OrganizationResponse Respond(OrganizationResponse response, string name, object value)
        {
            response.Results[name] = value;
            return response;
        }

        static ParameterCollection Parameters(params KeyValuePair<string, object>[] values)
        {
            var p = new ParameterCollection();
            p.AddRange(values);
            return p;
        }

        static KeyValuePair<string, object> Pair(string name, object value) => new KeyValuePair<string, object>(name, value);

        static Exception NotFound(string entity, Guid id) => Fault($"{entity} With Id = {id} Does Not Exist");

        Entity Existing(string entity, Guid id) => org.Find(entity, id) ?? throw NotFound(entity, id);

        static Entity Copy(Entity e)
        {
            var c = new Entity(e.LogicalName, e.Id);
            foreach (var a in e.Attributes) c[a.Key] = Clone(a.Value);
            return c;
        }

        /// <summary>The message's pipeline: steps of stage 10 and 20, the operation (it returns the record's id), steps of stage 40.</summary>
        ParameterCollection Run(string message, string entity, Guid id, ParameterCollection input, Func<ParameterCollection, Guid> operation)
        {
            if (depth + 1 > MaxDepth) throw Fault($"The operation was stopped: its plug-in calls went deeper than {MaxDepth} (an endless loop)");
            var target = input.TryGetValue("Target", out var t) ? t as Entity : null;
            var steps = org.Steps.Where(s => s.Runs(message, entity, target)).ToList();
            var output = new ParameterCollection();
            var shared = new ParameterCollection();
            var pre = id == Guid.Empty ? null : org.Find(entity, id);
            foreach (var s in steps.Where(s => s.Stage < 40).OrderBy(s => s.Stage)) RunStep(s, message, entity, id, input, output, shared, pre, null);
            id = operation(output);
            var post = org.Find(entity, id);
            foreach (var s in steps.Where(s => s.Stage == 40)) RunStep(s, message, entity, id, input, output, shared, pre, post);
            return output;
        }

        void RunStep(Step s, string message, string entity, Guid id, ParameterCollection input, ParameterCollection output, ParameterCollection shared, Entity pre, Entity post)
        {
            var context = new RemoteExecutionContext
            {
                Stage = s.Stage, MessageName = message, PrimaryEntityName = entity, PrimaryEntityId = id, Depth = depth + 1,
                UserId = user, InitiatingUserId = tx.InitiatingUserId, CorrelationId = tx.CorrelationId, OrganizationId = org.Id,
                OrganizationName = "renmeria", IsInTransaction = s.Stage > 10 || depth > 0, OperationCreatedOn = DateTime.UtcNow
            };
            context.InputParameters.AddRange(input);
            context.OutputParameters.AddRange(output);
            context.SharedVariables.AddRange(shared);
            if (s.Pre != null && pre != null) context.PreEntityImages[s.Pre] = org.Project(pre, s.PreColumns);
            if (s.Post != null && post != null) context.PostEntityImages[s.Post] = org.Project(post, s.PostColumns);
            try
            {
                s.Instance.Execute(new PluginServices(org, context, tx));
            }
            catch (Exception e)
            {
                if (tx.Failed == null) tx.Failed = e;
                throw;
            }
            foreach (var p in context.InputParameters) input[p.Key] = p.Value;
            foreach (var p in context.OutputParameters) output[p.Key] = p.Value;
            foreach (var p in context.SharedVariables) shared[p.Key] = p.Value;
        }

        Guid DoCreate(Entity given)
        {
            var target = Copy(given);
            var key = org.PrimaryKey(target.LogicalName);
            if (target.Id == Guid.Empty && target.Contains(key)) target.Id = (Guid)target[key];
            org.Complete(target, true);
            return (Guid)Run("Create", target.LogicalName, Guid.Empty, Parameters(Pair("Target", target)), output =>
            {
                org.Check(target);
                var id = target.Id == Guid.Empty ? Guid.NewGuid() : target.Id;
                if (org.Find(target.LogicalName, id) != null) throw Fault($"Cannot insert duplicate key: {target.LogicalName} {id}");
                target.Id = id;
                target[key] = id;
                org.Complete(target, false);
                var record = new Entity(target.LogicalName, id);
                foreach (var a in target.Attributes.Where(a => a.Value != null)) record[a.Key] = Clone(a.Value);
                var me = new EntityReference("systemuser", user);
                foreach (var d in new[] { Pair("statecode", new OptionSetValue(0)), Pair("statuscode", new OptionSetValue(1)), Pair("ownerid", me), Pair("createdby", me) })
                    if (!record.Contains(d.Key)) record[d.Key] = d.Value;
                record["createdon"] = record["modifiedon"] = DateTime.UtcNow;
                record["modifiedby"] = me;
                org.Records(target.LogicalName).Add(record);
                output["id"] = id;
                return id;
            })["id"];
        }

        void DoUpdate(Entity given)
        {
            var target = Copy(given);
            var key = org.PrimaryKey(target.LogicalName);
            if (target.Id == Guid.Empty && target.Contains(key)) target.Id = (Guid)target[key];
            Existing(target.LogicalName, target.Id);
            Run("Update", target.LogicalName, target.Id, Parameters(Pair("Target", target)), output =>
            {
                org.Check(target);
                var record = Copy(Existing(target.LogicalName, target.Id));
                foreach (var a in target.Attributes)
                    if (a.Value == null) record.Attributes.Remove(a.Key);
                    else record[a.Key] = Clone(a.Value);
                org.Complete(record, false);
                Modified(record);
                return target.Id;
            });
        }

        void Modified(Entity record)
        {
            record["modifiedon"] = DateTime.UtcNow;
            record["modifiedby"] = new EntityReference("systemuser", user);
            org.Replace(record);
        }

        /// <summary>
        /// Only the record itself is removed. Dynamics CRM applies each relationship's cascade
        /// behaviour on delete, deleting children, clearing their lookups or refusing the delete,
        /// and none of that happens in this stub.
        /// </summary>
        void DoDelete(EntityReference target)
        {
            Existing(target.LogicalName, target.Id);
            Run("Delete", target.LogicalName, target.Id, Parameters(Pair("Target", new EntityReference(target.LogicalName, target.Id))), output =>
            {
                org.Records(target.LogicalName).RemoveAll(e => e.Id == target.Id);
                return target.Id;
            });
        }

        /// <summary>Status -1 is the state's default status: 1 for state 0, 2 for state 1.</summary>
        void DoSetState(EntityReference moniker, OptionSetValue state, OptionSetValue status)
        {
            Existing(moniker.LogicalName, moniker.Id);
            var input = Parameters(Pair("EntityMoniker", moniker), Pair("State", state), Pair("Status", status));
            Run("SetStateDynamicEntity", moniker.LogicalName, moniker.Id, input, output =>
            {
                var record = Copy(Existing(moniker.LogicalName, moniker.Id));
                record["statecode"] = new OptionSetValue(state.Value);
                // The -1 default is worked out as state plus one for every entity, e.g. state 1
                // gives status 2. Dynamics CRM takes the default status from the entity's
                // metadata, so entities whose default statuses differ get other values there.
                record["statuscode"] = new OptionSetValue(status.Value == -1 ? state.Value + 1 : status.Value);
                Modified(record);
                return moniker.Id;
            });
        }

        /// <summary>A 1:N association is an Update of the child's lookup, whichever side the call names first.</summary>
        void DoAssociate(OrganizationRequest r, bool associate)
        {
            var target = P<EntityReference>(r, "Target");
            var link = org.Link(P<Relationship>(r, "Relationship").SchemaName);
            foreach (var other in P<EntityReferenceCollection>(r, "RelatedEntities"))
            {
                var parentFirst = target.LogicalName == link.Referenced && other.LogicalName == link.Referencing;
                if (!parentFirst && !(target.LogicalName == link.Referencing && other.LogicalName == link.Referenced))
                    throw Fault($"The relationship {link.Schema} does not link {target.LogicalName} and {other.LogicalName}");
                var child = parentFirst ? other : target;
                var parent = parentFirst ? target : other;
                DoUpdate(new Entity(child.LogicalName, child.Id) { [link.Lookup] = associate ? new EntityReference(parent.LogicalName, parent.Id) : null });
            }
        }

        Entity DoRetrieve(EntityReference target, ColumnSet columns, RelationshipQueryCollection related)
        {
            var record = Existing(target.LogicalName, target.Id);
            var result = org.Project(record, Columns(columns));
            foreach (var q in related ?? new RelationshipQueryCollection())
                result.RelatedEntities[q.Key] = Related(record, org.Link(q.Key.SchemaName), q.Value as QueryExpression);
            return result;
        }

        static string[] Columns(ColumnSet c) => c == null || c.AllColumns ? null : c.Columns.ToArray();

        /// <summary>Records related through a 1:N, from the parent (its children) or from the child (its parent).</summary>
        EntityCollection Related(Entity record, Link link, QueryExpression query)
        {
            var fromParent = record.LogicalName == link.Referenced && (string.IsNullOrEmpty(query?.EntityName) || query.EntityName == link.Referencing);
            if (!fromParent && record.LogicalName != link.Referencing)
                throw Fault($"The relationship {link.Schema} does not link {record.LogicalName}");
            var other = fromParent ? link.Referencing : link.Referenced;
            var parent = record.GetAttributeValue<object>(link.Lookup) as EntityReference;
            var found = org.Records(other).Where(e => fromParent
                ? e.GetAttributeValue<object>(link.Lookup) is EntityReference r && r.Id == record.Id && (string.IsNullOrEmpty(r.LogicalName) || r.LogicalName == record.LogicalName)
                : parent != null && e.Id == parent.Id);
            return new EntityCollection(found.Where(e => Matches(e, query?.Criteria)).Select(e => org.Project(e, Columns(query?.ColumnSet))).ToList()) { EntityName = other };
        }

        /// <summary>
        /// QueryExpression and QueryByAttribute are the only supported queries, so a
        /// FetchExpression fails here although Dynamics CRM accepts FetchXML. Orders, link entities
        /// and Distinct are ignored, so rows come in stored order.
        /// </summary>
        EntityCollection DoRetrieveMultiple(QueryBase query)
        {
            var q = query as QueryExpression;
            if (query is QueryByAttribute b)
            {
                q = new QueryExpression(b.EntityName) { ColumnSet = b.ColumnSet, TopCount = b.TopCount, PageInfo = b.PageInfo };
                for (var i = 0; i < b.Attributes.Count; i++) q.Criteria.AddCondition(b.Attributes[i], ConditionOperator.Equal, b.Values[i]);
            }
            if (q == null) throw Fault($"The query {query?.GetType().Name} is not supported");
            var all = org.Records(q.EntityName).Where(e => Matches(e, q.Criteria)).ToList();
            var count = q.PageInfo?.Count > 0 ? q.PageInfo.Count : int.MaxValue;
            var skip = count == int.MaxValue ? 0 : (Math.Max(q.PageInfo.PageNumber, 1) - 1) * count;
            var rows = all.Skip(skip).Take(Math.Min(count, q.TopCount ?? int.MaxValue)).ToList();
            return new EntityCollection(rows.Select(e => org.Project(e, Columns(q.ColumnSet))).ToList())
            {
                EntityName = q.EntityName, MoreRecords = skip + rows.Count < all.Count
            };
        }

        static bool Matches(Entity e, FilterExpression f)
        {
            if (f == null) return true;
            var results = f.Conditions.Select(c => Matches(e, c)).Concat(f.Filters.Select(x => Matches(e, x))).ToList();
            return f.FilterOperator == LogicalOperator.And ? results.All(x => x) : results.Count == 0 || results.Any(x => x);
        }

        /// <summary>
        /// Only the Null and Equal operators work here, and any other operator throws, whereas
        /// Dynamics CRM supports many more, such as NotEqual, In, Like and date operators. Equal
        /// compares references by id and option sets by number.
        /// </summary>
        static bool Matches(Entity e, ConditionExpression c)
        {
            e.Attributes.TryGetValue(c.AttributeName, out var v);
            switch (c.Operator)
            {
                case ConditionOperator.Null: return v == null;
                case ConditionOperator.Equal: return v != null && Equals(Comparable(v), Comparable(c.Values[0]));
                default: throw Fault($"The condition operator {c.Operator} is not supported");
            }
        }

        static object Comparable(object v) =>
            v is EntityReference r ? r.Id : v is OptionSetValue o ? o.Value : v is Money m ? m.Value
            : v is string s ? s.ToLowerInvariant() : v is Enum ? Convert.ToInt32(v) : v;

        /// <summary>Each request runs as it would alone; a failed one stops the rest unless ContinueOnError.</summary>
        OrganizationResponse DoExecuteMultiple(OrganizationRequestCollection requests, ExecuteMultipleSettings settings)
        {
            var items = new ExecuteMultipleResponseItemCollection();
            for (var i = 0; i < requests.Count; i++)
            {
                try
                {
                    var response = Execute(requests[i]);
                    if (settings.ReturnResponses) items.Add(new ExecuteMultipleResponseItem { RequestIndex = i, Response = response });
                }
                catch (Exception e)
                {
                    items.Add(new ExecuteMultipleResponseItem { RequestIndex = i, Fault = new OrganizationServiceFault { Message = e.Message } });
                    if (!settings.ContinueOnError) break;
                }
            }
            var result = new ExecuteMultipleResponse();
            result.Results["Responses"] = items;
            result.Results["IsFaulted"] = items.Any(x => x.Fault != null);
            return result;
        }
    }

    /// <summary>What a plug-in gets from its IServiceProvider: the context, a service factory for its calls (one level
    /// deeper, same transaction) and a tracing service (the trace goes to System.Diagnostics.Trace).</summary>
    sealed class PluginServices : IServiceProvider, IOrganizationServiceFactory, ITracingService
    {
        readonly Organization org;
        readonly RemoteExecutionContext context;
        readonly Transaction tx;

        public PluginServices(Organization org, RemoteExecutionContext context, Transaction tx)
        {
            this.org = org;
            this.context = context;
            this.tx = tx;
        }

        /// <summary>
        /// Only the execution context, the service factory and the tracing service are provided.
        /// Any other service type gives null, where Dynamics CRM offers more, such as the service
        /// endpoint notification service.
        /// </summary>
        public object GetService(Type type) =>
            type == typeof(IPluginExecutionContext) || type == typeof(IExecutionContext) ? context
            : type == typeof(IOrganizationServiceFactory) || type == typeof(ITracingService) ? (object)this : null;

        public IOrganizationService CreateOrganizationService(Guid? userId) => new Service(org, userId ?? org.SystemUserId, tx, context.Depth);

        public void Trace(string format, params object[] args) =>
            System.Diagnostics.Trace.WriteLine(args == null || args.Length == 0 ? format : string.Format(format, args));
    }
}

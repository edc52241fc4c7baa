// Stands in for a Dynamics CRM organization: its records (in memory), the entity metadata and relationships
// read from the early-bound classes of the plug-in assembly, and the plug-in steps registered for it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Client;
using Microsoft.Xrm.Sdk.Metadata;

namespace Crm
{
    public class Organization : IOrganizationServiceFactory
    {
        internal readonly Guid Id = Guid.NewGuid(), SystemUserId = Guid.NewGuid();
        internal readonly List<Step> Steps = new List<Step>();
        readonly Dictionary<string, List<Entity>> data = new Dictionary<string, List<Entity>>();
        readonly Dictionary<string, EntityType> types = new Dictionary<string, EntityType>();
        readonly Dictionary<string, Link> links = new Dictionary<string, Link>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Type> enums = new Dictionary<string, Type>();

        /// <summary>An organization without customizations: attributes are stored as given and no plug-in runs.</summary>
        public Organization() { }

        /// <summary>Entities, relationships, two-option defaults and option-set labels come from the early-bound
        /// classes in the assembly; the plug-in steps of PluginSteps are registered for its plug-in classes.</summary>
        public Organization(Assembly earlyBoundAndPlugins)
        {
            Type[] all;
            try { all = earlyBoundAndPlugins.GetTypes(); }
            catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
            foreach (var t in all.Where(t => t.IsEnum && !enums.ContainsKey(t.Name))) enums[t.Name] = t;
            foreach (var t in all.Where(t => typeof(Entity).IsAssignableFrom(t)))
            {
                var name = LogicalName(t);
                if (name != null) types[name] = new EntityType(t, name);
            }
            foreach (var t in types.Values)
                foreach (var p in t.Class.GetProperties())
                {
                    var schema = p.GetCustomAttribute<RelationshipSchemaNameAttribute>()?.SchemaName;
                    var oneToMany = p.PropertyType.IsGenericType;
                    var other = LogicalName(oneToMany ? p.PropertyType.GetGenericArguments()[0] : p.PropertyType);
                    if (schema == null || other == null) continue;
                    if (!links.TryGetValue(schema, out var link))
                        links[schema] = link = new Link { Schema = schema, Referenced = oneToMany ? t.Name : other, Referencing = oneToMany ? other : t.Name, Custom = schema.StartsWith("esl_") };
                    if (!oneToMany) link.Lookup = p.GetCustomAttribute<AttributeLogicalNameAttribute>()?.LogicalName;
                }
            // A 1:N seen only from its parent: the child's "<parent>id" lookup, or the notes' objectid.
            foreach (var l in links.Values.Where(l => l.Lookup == null))
                l.Lookup = AttributeType(l.Referencing, l.Referenced + "id") != null ? l.Referenced + "id" : "objectid";
            foreach (var s in PluginSteps.Table)
            {
                var plugin = all.FirstOrDefault(t => t.Name == s.Plugin && typeof(IPlugin).IsAssignableFrom(t));
                if (plugin != null) Steps.Add(s.For(plugin));
            }
        }

        public IOrganizationService CreateOrganizationService(Guid? userId) => new Service(this, userId ?? SystemUserId, null, 0);

        /// <summary>A customizer's N:1 relationship (lookup attribute on the referencing entity).</summary>
        public void AddRelationship(string schemaName, string referencedEntity, string referencingEntity, string lookupAttribute) =>
            links[schemaName] = new Link { Schema = schemaName, Referenced = referencedEntity, Referencing = referencingEntity, Lookup = lookupAttribute, Custom = true };

        /// <summary>The value type of an attribute (OptionSetValue for option sets), or null when it is not known.</summary>
        public Type AttributeType(string entity, string attribute)
        {
            if (types.TryGetValue(entity, out var t) && t.Attributes.TryGetValue(attribute, out var a)) return a.IsEnum ? typeof(OptionSetValue) : a;
            return links.Values.Any(l => l.Referencing == entity && l.Lookup == attribute) ? typeof(EntityReference) : null;
        }

        static string LogicalName(Type t) => t.GetCustomAttribute<EntityLogicalNameAttribute>()?.LogicalName;

        internal List<Entity> Records(string entity) => data.TryGetValue(entity, out var l) ? l : data[entity] = new List<Entity>();

        internal Entity Find(string entity, Guid id) => Records(entity).FirstOrDefault(e => e.Id == id);

        internal void Replace(Entity record)
        {
            var list = Records(record.LogicalName);
            list[list.FindIndex(e => e.Id == record.Id)] = record;
        }

        internal Dictionary<string, List<Entity>> Snapshot() => data.ToDictionary(d => d.Key, d => d.Value.ToList());

        internal void Restore(Dictionary<string, List<Entity>> snapshot)
        {
            data.Clear();
            foreach (var d in snapshot) data[d.Key] = d.Value;
        }

        internal Link Link(string schemaName) => links.TryGetValue(schemaName, out var l) ? l : throw Fault($"The relationship {schemaName} does not exist");

        internal string PrimaryKey(string entity) => types.TryGetValue(entity, out var t) ? t.PrimaryKey : entity + "id";

        string PrimaryName(string entity) => types.TryGetValue(entity, out var t) && t.PrimaryName != null ? t.PrimaryName : "name";

        /// <summary>Two-option attributes default to false; full names follow first and last names.</summary>
        internal void Complete(Entity e, bool create)
        {
            if (!types.TryGetValue(e.LogicalName, out var t)) return;
            if (create)
                foreach (var a in t.Attributes.Where(a => a.Value == typeof(bool) && !e.Contains(a.Key))) e[a.Key] = false;
            // In this stub, the full name is always the first name, a space and the last name,
            // trimmed when one is missing; the platform instead builds it by the organization's
            // full-name format setting.
            if (t.Attributes.ContainsKey("fullname") && (e.Contains("firstname") || e.Contains("lastname")))
                e["fullname"] = $"{e.GetAttributeValue<string>("firstname")} {e.GetAttributeValue<string>("lastname")}".Trim();
        }

        /// <summary>Refuses a value whose type does not match the attribute, as the platform does.</summary>
        internal void Check(Entity e)
        {
            if (!types.TryGetValue(e.LogicalName, out var t)) return;
            foreach (var a in e.Attributes)
                if (a.Value != null && t.Attributes.TryGetValue(a.Key, out var type) && !(type.IsEnum ? typeof(OptionSetValue) : type).IsInstanceOfType(a.Value))
                    throw Fault($"Incorrect type of attribute value {a.Key}: {a.Value.GetType().Name} given, {type.Name} expected");
        }

        /// <summary>The record as the service returns it to plug-ins: of its early-bound class (the assembly holds the proxy
        /// types), with the asked columns and the key, option-set and two-option labels and lookup names.</summary>
        internal Entity Project(Entity record, string[] columns)
        {
            var e = types.TryGetValue(record.LogicalName, out var t) ? (Entity)Activator.CreateInstance(t.Class) : new Entity(record.LogicalName);
            e.Id = record.Id;
            foreach (var a in record.Attributes.Where(a => columns == null || columns.Contains(a.Key) || a.Key == PrimaryKey(record.LogicalName)))
            {
                var v = e[a.Key] = Clone(a.Value);
                if (v is OptionSetValue o) e.FormattedValues[a.Key] = Label(record.LogicalName, a.Key, o.Value);
                if (v is bool b) e.FormattedValues[a.Key] = b ? "Yes" : "No"; // a two-option attribute's default labels
                if (v is EntityReference r && r.Name == null) r.Name = Find(r.LogicalName, r.Id)?.GetAttributeValue<object>(PrimaryName(r.LogicalName)) as string;
            }
            return e;
        }

        string Label(string entity, string attribute, int value)
        {
            var t = types.TryGetValue(entity, out var et) && et.Attributes.TryGetValue(attribute, out var a) && a.IsEnum ? a
                : enums.TryGetValue(entity + "_" + attribute, out var local) ? local
                : enums.TryGetValue(attribute, out var global) ? global : null;
            // Labels come from enum member names, else Active or Inactive for statecode 0 and 1 or
            // statuscode 1 and 2, else the number itself; the platform instead returns the
            // localized labels from the option set's metadata.
            var standard = attribute == "statecode" ? value : attribute == "statuscode" ? value - 1 : -1;
            return (t != null ? Enum.GetName(t, value) : null) ?? (standard == 0 ? "Active" : standard == 1 ? "Inactive" : value.ToString());
        }

        internal EntityMetadata Metadata(string entity)
        {
            types.TryGetValue(entity, out var t);
            if (t == null && !data.ContainsKey(entity) && !links.Values.Any(l => l.Referenced == entity || l.Referencing == entity))
                throw Fault($"Could not find an entity with the name {entity}");
            // Only the type code, primary id and name attributes and the N:1 relationships are
            // filled in; the platform's entity metadata, when asked for them, also holds
            // attributes, 1:N and N:N relationships and display names.
            var m = new EntityMetadata { LogicalName = entity };
            Set(m, nameof(m.ObjectTypeCode), t?.TypeCode);
            Set(m, nameof(m.PrimaryIdAttribute), PrimaryKey(entity));
            Set(m, nameof(m.PrimaryNameAttribute), PrimaryName(entity));
            Set(m, nameof(m.ManyToOneRelationships), links.Values.Where(l => l.Referencing == entity).Select(RelationshipMetadata).ToArray());
            return m;
        }

        internal OneToManyRelationshipMetadata RelationshipMetadata(Link l) => new OneToManyRelationshipMetadata
        {
            SchemaName = l.Schema, ReferencedEntity = l.Referenced, ReferencedAttribute = PrimaryKey(l.Referenced),
            ReferencingEntity = l.Referencing, ReferencingAttribute = l.Lookup, IsCustomRelationship = l.Custom
        };

        static void Set(object o, string property, object value) => o.GetType().GetProperty(property).SetValue(o, value);

        internal static object Clone(object v) =>
            v is EntityReference r ? new EntityReference(r.LogicalName, r.Id) { Name = r.Name }
            : v is OptionSetValue o ? new OptionSetValue(o.Value)
            : v is Money m ? new Money(m.Value)
            : v;

        internal static Exception Fault(string message) => new FaultException<OrganizationServiceFault>(new OrganizationServiceFault { Message = message }, message);
    }

    sealed class EntityType
    {
        public readonly Type Class;
        public readonly string Name, PrimaryKey, PrimaryName;
        public readonly int? TypeCode;
        public readonly Dictionary<string, Type> Attributes = new Dictionary<string, Type>();

        public EntityType(Type c, string name)
        {
            Class = c;
            Name = name;
            foreach (var p in c.GetProperties().Where(p => p.GetCustomAttribute<RelationshipSchemaNameAttribute>() == null))
            {
                var a = p.GetCustomAttribute<AttributeLogicalNameAttribute>()?.LogicalName;
                if (a != null && !Attributes.ContainsKey(a)) Attributes[a] = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
            }
            if (Attributes.ContainsKey("firstname")) Attributes["fullname"] = typeof(string);
            PrimaryKey = c.GetProperty("Id")?.GetCustomAttribute<AttributeLogicalNameAttribute>()?.LogicalName ?? name + "id";
            PrimaryName = new[] { "esl_name", "fullname", "name", "subject" }.FirstOrDefault(Attributes.ContainsKey);
            TypeCode = c.GetField("EntityTypeCode")?.GetValue(null) as int?;
        }
    }

    sealed class Link
    {
        public string Schema, Referenced, Referencing, Lookup;
        public bool Custom;
    }
}

// Stands in for Dynamics CRM's user interface: loads the plug-in assembly into the in-memory organization of
// stubs/Crm and runs a script of what users do in CRM, one line each, printing what CRM shows.
// Usage: CrmHost.exe <script> [<plug-in assembly>] (default: renmeRia.Crm.Plugins.dll beside CrmHost.exe).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Crm;
using Microsoft.Crm.Sdk.Messages;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Metadata;
using Microsoft.Xrm.Sdk.Query;

namespace CrmHost
{
    static class Program
    {
        static Organization org;
        static IOrganizationService service;
        static string folder;
        static readonly Dictionary<string, EntityReference> keys = new Dictionary<string, EntityReference>();

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: CrmHost.exe <script> [<plug-in assembly>]");
                return 2;
            }
            var plugins = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "renmeRia.Crm.Plugins.dll");
            org = new Organization(Assembly.LoadFrom(plugins));
            service = org.CreateOrganizationService(null);
            folder = Path.GetDirectoryName(Path.GetFullPath(args[0]));
            foreach (var line in File.ReadAllLines(args[0]).Select(l => l.Trim()))
            {
                Console.WriteLine(line.Length == 0 || line.StartsWith("#") ? line : "> " + line);
                if (line.Length == 0 || line.StartsWith("#")) continue;
                try
                {
                    Run(Split(line));
                }
                catch (Exception e)
                {
                    var lines = e.Message.Split('\n').Select(l => l.TrimEnd()).Where(l => l.Length > 0).ToList();
                    var last = lines.FindIndex(l => l.Contains("|  at "));
                    if (last >= 0) lines[last] = lines[last].Substring(0, lines[last].IndexOf("|  at "));
                    Console.WriteLine("  error: " + string.Join(Environment.NewLine + "         ", last >= 0 ? lines.Take(last + 1) : lines));
                }
            }
            return 0;
        }

        static void Run(List<string> w)
        {
            switch (w[0])
            {
                case "as":
                    service = org.CreateOrganizationService(Key(w[1]).Id);
                    break;
                case "create":
                    var id = service.Create(Record(w[1], Guid.Empty, w.Skip(3)));
                    keys[w[2]] = new EntityReference(w[1], id);
                    Console.WriteLine("  " + id);
                    break;
                case "update":
                    service.Update(Record(w[1], Key(w[2]).Id, w.Skip(3)));
                    Console.WriteLine("  ok");
                    break;
                case "delete":
                    service.Delete(w[1], Key(w[2]).Id);
                    Console.WriteLine("  ok");
                    break;
                case "setstate":
                    service.Execute(new SetStateRequest { EntityMoniker = Key(w[2]), State = new OptionSetValue(int.Parse(w[3])), Status = new OptionSetValue(int.Parse(w[4])) });
                    Console.WriteLine("  ok");
                    break;
                case "action":
                    var request = new OrganizationRequest(w[1]);
                    foreach (var p in w.Skip(2).Select(Pair)) request[p.Key] = Value(null, p.Key, p.Value);
                    foreach (var o in service.Execute(request).Results) Console.WriteLine($"  {o.Key} = {(o.Value is string text ? text : Show(o.Value))}");
                    break;
                case "show":
                    var record = service.Retrieve(w[1], Key(w[2]).Id, new ColumnSet(true));
                    foreach (var a in record.Attributes.OrderBy(a => a.Key))
                        Console.WriteLine($"  {a.Key} = {Show(a.Value)}" + (record.FormattedValues.Contains(a.Key) ? $" ({record.FormattedValues[a.Key]})" : ""));
                    break;
                case "list":
                    var name = ((RetrieveEntityResponse)service.Execute(new RetrieveEntityRequest { LogicalName = w[1], EntityFilters = EntityFilters.Entity })).EntityMetadata.PrimaryNameAttribute;
                    foreach (var e in Query(w[1], w.Skip(2), null).Entities)
                        Console.WriteLine($"  {Show(e.Id)} {Show(e.GetAttributeValue<object>(name))} [{(e.FormattedValues.TryGetValue("statuscode", out var status) ? status : "")}]");
                    break;
                case "find":
                    var found = Query(w[1], w.Skip(3), 1).Entities.FirstOrDefault() ?? throw new InvalidOperationException($"no {w[1]} with {string.Join(" ", w.Skip(3))}");
                    keys[w[2]] = found.ToEntityReference();
                    Console.WriteLine("  " + found.Id);
                    break;
                case "relationship":
                    org.AddRelationship(w[1], w[2], w[3], w[4]);
                    break;
                default:
                    throw new InvalidOperationException("unknown command " + w[0]);
            }
        }

        static EntityReference Key(string key) => keys.TryGetValue(key.TrimStart('@'), out var r) ? r : throw new InvalidOperationException("no record has the key " + key);

        static KeyValuePair<string, string> Pair(string word)
        {
            var i = word.IndexOf('=');
            return new KeyValuePair<string, string>(word.Substring(0, i), word.Substring(i + 1));
        }

        static Entity Record(string entity, Guid id, IEnumerable<string> values)
        {
            var e = new Entity(entity, id);
            foreach (var p in values.Select(Pair)) e[p.Key] = Value(entity, p.Key, p.Value);
            return e;
        }

        static EntityCollection Query(string entity, IEnumerable<string> conditions, int? top)
        {
            var query = new QueryExpression(entity) { ColumnSet = new ColumnSet(true), TopCount = top };
            foreach (var c in conditions.Select(Pair)) query.Criteria.AddCondition(c.Key, ConditionOperator.Equal, Value(entity, c.Key, c.Value));
            return service.RetrieveMultiple(query);
        }

        /// <summary>A script value typed by the attribute (entity null: an action parameter, always text). "" is null;
        /// @key.attribute is that attribute of the record as text.</summary>
        static object Value(string entity, string attribute, string text)
        {
            if (text.StartsWith("file:")) return Convert.ToBase64String(File.ReadAllBytes(Path.Combine(folder, text.Substring(5))));
            var type = entity == null ? typeof(string) : org.AttributeType(entity, attribute);
            if (text.Length == 0) return null;
            var dot = text.IndexOf('.');
            if (text.StartsWith("@") && dot > 0)
            {
                var r = Key(text.Substring(0, dot));
                var v = service.Retrieve(r.LogicalName, r.Id, new ColumnSet(true)).GetAttributeValue<object>(text.Substring(dot + 1));
                return v is EntityReference er ? er.Id.ToString() : Convert.ToString(v, CultureInfo.InvariantCulture);
            }
            if (text.StartsWith("@")) return type == typeof(string) ? Key(text).Id.ToString() : type == typeof(Guid) ? (object)Key(text).Id : Key(text);
            if (type == null || type == typeof(string)) return text;
            if (type == typeof(OptionSetValue)) return new OptionSetValue(int.Parse(text));
            if (type == typeof(Money)) return new Money(decimal.Parse(text, CultureInfo.InvariantCulture));
            if (type == typeof(DateTime)) return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
            return type == typeof(Guid) ? Guid.Parse(text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        static string Show(object v)
        {
            switch (v)
            {
                case null: return "";
                case OptionSetValue o: return o.Value.ToString();
                case EntityReference r: return keys.Values.Any(k => k.Id == r.Id) || r.Name == null ? Show(r.Id) : r.Name;
                case Guid g: return keys.Where(k => k.Value.Id == g).Select(k => "@" + k.Key).FirstOrDefault() ?? g.ToString();
                case bool b: return b ? "true" : "false";
                case Money m: return m.Value.ToString(CultureInfo.InvariantCulture);
                // Times are printed as the organization returns them. CRM's forms convert
                // user-local date and time attributes to the user's own time zone before showing
                // them; this host does no such conversion.
                case DateTime d: return d.ToString("yyyy-MM-dd HH:mm:ss");
                case string s:
                    s = s.TrimEnd().Replace("\r\n", "\n").Replace("\n", " | ");
                    // Line breaks are folded into " | " and text over 120 characters is cut, where
                    // CRM's forms show the whole text of a field.
                    return s.Length > 120 ? s.Substring(0, 120) + $"... ({s.Length} characters)" : s;
                default: return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>Words separated by spaces; "..." keeps spaces inside a word (the quotes are dropped).</summary>
        static List<string> Split(string line)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            bool quoted = false, any = false;
            foreach (var c in line)
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    any = true;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (word.Length > 0 || any) words.Add(word.ToString());
                    word.Clear();
                    any = false;
                }
                else word.Append(c);
            }
            if (word.Length > 0 || any) words.Add(word.ToString());
            return words;
        }
    }
}

/*
 * Fills text tag values on a package's signer labels from CRM data and turns labels into signature
 * definitions. PopulateInsertValues runs only when the package enables dynamic values and has
 * field mappings. It first links each signer, label and tag to its parent, then sets Value on the
 * tags matching each enabled insert mapping. GetTagValue walks a dotted schema path through
 * lookups recursively, reading one attribute per hop. GetSignatureList builds signatures in label
 * and tag order, attaching fields to the most recent signature.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using renmeRia.Connector.Contract.Service;
using renmeRia.Connector.Data;
using renmeRia.Connector.Data.TextTags;
using renmeRia.Connector.Helper;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Messages;
using Microsoft.Xrm.Sdk.Metadata;
using Microsoft.Xrm.Sdk.Query;
using Ralnevio.ESL.SDK;
using Attribute = Microsoft.Xrm.Sdk.Metadata.AttributeMetadata;

namespace renmeRia.Connector.Connector
{
    public class TextTagService : ITextTagService
    {
        private readonly IOrganizationService _service;
        private readonly ITracingService _tracing;

        public TextTagService(IOrganizationService service, ITracingService tracing)
        {
            _service = service;
            _tracing = tracing;
        }

        public void PopulateInsertValues(esl_package package)
        {
            // A null flag counts as false, so insertion must be explicitly enabled.
            if (!(package.esl_insertdynamiccrmvalues ?? false))
            {
                return; // not allowed to insert dynamic values
            }

            // A null relationship becomes an empty list and hits the early return.
            var mappings = package.esl_package_fieldreference?.ToList() ?? new List<esl_fieldreference>();
            if (!mappings.Any())
            {
                return; // nothing to do here
            }

            // Signers without a label have no tags and are skipped.
            var signers = package.Signers.Where(s => s.Label != null).ToList();
            // These parent links are set before any tag is resolved below, where GetRelated is
            // called on each tag.
            signers.ForEach(s =>
            {
                s.Package = package;
                s.Label.Signer = s;
                s.Label.Tags.ForEach(t => t.Label = s.Label);
            });

            // A mapping needs both flags true, and null counts as false. If several such mappings
            // share a field name, each overwrites the tag's Value and the last one wins.
            mappings.Where(m => m.esl_enabled.GetValueOrDefault() && m.esl_insert.GetValueOrDefault())
                .ToList().ForEach(m =>
                {
                    signers.Select(s => s.Label).SelectMany(l => l.Tags).Where(t => t.esl_name == m.esl_fieldname)
                        .ToList().ForEach(t =>
                        {
                            var entityRef = t.GetRelated(m);

                            // A null schema path is passed as null and resolves to the primary
                            // name attribute. A path such as "a.b" splits into two hops.
                            t.Value = GetTagValue(entityRef, m.esl_fieldschemapath?.Split('.'), m.esl_defaultinsertvalue, t.esl_name);
                        });
                });
        }

        /// <summary>
        /// Other block types are ignored. For example, tags Field, Signature, Field yield one
        /// signature holding only the second field.
        /// </summary>
        public IList<Signature> GetSignatureList(IEnumerable<esl_signerlabel> labels)
        {
            var signatures = new List<Signature>();
            // Shared across all labels, so the current signature carries over from one label to
            // the next.
            Signature currentSignature = null;
            labels.ToList().ForEach(label =>
            {
                label.Tags.ForEach(t =>
                {
                    var builder = new TexTagBuilder(t, label.Email);
                    switch (builder.GetTextBlockType())
                    {
                        case "Signature":
                            currentSignature = builder.GetSignature();
                            signatures.Add(currentSignature);
                            break;
                        case "Autofill":
                        case "Field":
                            var textField = builder.GetField();
                            currentSignature?.Fields.Add(textField);
                            break;
                    }
                });
            });

            return signatures;
        }

        private static bool IsArrayEmpty(string[] data)
        {
            // Splitting an empty string yields one blank element, which also counts as empty here.
            return data == null || data.Length == 0 || (string.IsNullOrWhiteSpace(data[0]));
        }

        /// <summary>
        /// Returns defaultValue when entityRef is null or when anything fails. With an empty path,
        /// it reads the entity's primary name attribute; otherwise it reads path[0].
        /// </summary>
        public string GetTagValue(EntityReference entityRef, string[] path, string defaultValue, string ttname)
        {
            var value = defaultValue;
            if (entityRef == null)
            {
                return value;
            }
            try
            {
                string primaryNameAttr = string.Empty;

                if (IsArrayEmpty(path))
                {
                    // need to get the primary field description
                    var metadata = RetrieveMetadata(entityRef);
                    primaryNameAttr = metadata.PrimaryNameAttribute;
                }
                else
                {
                    // note this will also take the first element in the array... 
                    primaryNameAttr = path[0];
                }
                var entity = Retrieve(entityRef, new ColumnSet(primaryNameAttr));
                // An attribute with no value is absent from the retrieved entity, so the indexer
                // throws and the catch keeps the default.
                var attrValue = entity[primaryNameAttr];
                if (attrValue is EntityReference)
                {
                    // A lookup recurses with the rest of the path. For "a.b", it reads a here and
                    // then b on the related record; an empty remainder falls back to that record's
                    // primary name.
                    value = GetTagValue(attrValue as EntityReference, path.Skip(1).ToArray(), defaultValue, ttname);
                }
                else if (attrValue is OptionSetValue || attrValue is bool)
                {
                    // Option sets and booleans use the display label instead of the raw value.
                    var formattedValue = entity.FormattedValues[path[0]];
                    if (!string.IsNullOrEmpty(formattedValue))
                    {
                        value = formattedValue;
                    }
                }
                else if (attrValue is Money)
                {
                    // Invariant culture keeps a period as the decimal separator regardless of
                    // locale.
                    value = (attrValue as Money).Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    value = attrValue.ToString();
                }
                _tracing.Trace($"{GetType().Name}.{MethodBase.GetCurrentMethod().Name}([{entityRef.LogicalName}] {string.Join(",", path)} [{ttname}])) >> [{value}]");
            }
            catch (Exception ex)
            {
                // Any retrieval or formatting failure is traced, and value keeps what it already
                // held.
                _tracing.Trace($"{GetType().Name}.{MethodBase.GetCurrentMethod().Name}([{entityRef.LogicalName}] [{value}])) [{ttname}] >> {ex.Message}");
                // couldn't set the default value, oh well
            }
            return value;
        }

        public virtual Entity Retrieve(EntityReference related, ColumnSet columns)
        {
            return _service.Retrieve(related.LogicalName, related.Id, columns);
        }

        /// <summary>
        /// EntityFilters.Entity fetches only entity-level metadata, which is enough to read
        /// PrimaryNameAttribute.
        /// </summary>
        public virtual EntityMetadata RetrieveMetadata(EntityReference related)
        {
            var request = new RetrieveEntityRequest
            {
                LogicalName = related.LogicalName,
                EntityFilters = EntityFilters.Entity
            };
            var response = (RetrieveEntityResponse)_service.Execute(request);
            return response.EntityMetadata;
        }
    }
}

/*
 * Exposes two custom actions as post-operation handlers. One clones a convention, signer label or
 * text tag record and returns the new record's id. The other either lists SharePoint files or
 * fetches one file's content. Both read their arguments from the execution context's input
 * parameters, resolve a service from the context's container, and return their result in one
 * output parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Contract.Service;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;
using Unity;
using Microsoft.Xrm.Sdk;
using Newtonsoft.Json;

namespace renmeRia.Crm.Plugins
{
    public class GlobalPlugin : PluginBase 
    {
        public GlobalPlugin()
        {
            // Each tuple gives the pipeline stage, the message name, the entity name and the
            // handler; the entity name is empty for both actions.
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.POST_OPERATION, "esl_cloneentity", string.Empty, CloneEntity));
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.POST_OPERATION, "esl_FetchSharePointDocuments", string.Empty, FetchSharePointDocuments));
        }

        private void CloneEntity(ILocalPluginContext context)
        {
            var input = context.PluginExecutionContext.InputParameters;
            var conventionService = context.Container.Resolve<IConventionService>();
            var fieldId = string.Empty;
            var entity = new EntityReference();
            
            // Inputs are checked in a fixed order and the first non-blank one wins, so if both
            // esl_convention and esl_texttag are set, only the convention is cloned.
            try
            {
                if (!string.IsNullOrWhiteSpace(input["esl_convention"] as string))
                {
                    fieldId = "esl_convention";
                    entity = conventionService.CloneConvention(new Guid(input[fieldId].ToString()));
                }
                else if (!string.IsNullOrWhiteSpace(input["esl_signerlabel"] as string))
                {
                    fieldId = "esl_signerlabel";
                    entity = conventionService.CloneSignerLabel(new Guid(input[fieldId] as string), true);
                }
                else if (!string.IsNullOrWhiteSpace(input["esl_texttag"] as string))
                {
                    fieldId = "esl_texttag";
                    entity = conventionService.CloneTextTag(new Guid(input[fieldId].ToString()), true);
                }
                else
                {
                    // Reached when all three inputs are blank; this is not a FormatException, so
                    // the catch below lets it pass out unchanged.
                    throw new InvalidPluginExecutionException("unable to clone entity");
                }

                context.PluginExecutionContext.OutputParameters["entityid"] = entity.Id;
            }
            catch (FormatException e)
            {
                // fieldId is set just before each Guid parse, so the message names the input whose
                // value was not a valid id.
                throw new InvalidPluginExecutionException(string.Format(
                        "Unable to parse id [{0}] of entity {1} ", input[fieldId], fieldId), e);
            }
        }

        private void FetchSharePointDocuments(ILocalPluginContext context)
        {
            var input = context.PluginExecutionContext.InputParameters;
            var spService = context.Container.Resolve<ISharePointService>();
            var documentList = new List<SharePointListItem>();
            // A null DocumentUrl selects list mode; any other value fetches that single document.
            var documentUrl = input["DocumentUrl"]?.ToString();
            if (documentUrl == null)
            {
                documentUrl = context.Settings.esl_sharepointdocumentsurl;
                
                // The filter is lowercased and matched against the lowercased server-relative URL.
                var filter = context
                    .PluginExecutionContext
                    .InputParameters["PackageName"]
                    ?.ToString()
                    .ToLowerInvariant() ?? string.Empty;
                
                if (!string.IsNullOrWhiteSpace(filter))
                {
                    // A non-empty package name switches the listing to the completed-documents
                    // location, so filtering only ever runs there.
                    documentUrl = context.Settings.esl_sharepointcompleteddocumentsurl;
                }

                var parts = context.Settings.SplitUrl(documentUrl);

                var documents = spService.GetAllfiles(parts.SitePath, parts.DocPath, null);
                // With filter "abc", a file at "/Docs/ABC_final.pdf" is kept because both sides
                // are lowercased; with no filter every file is kept.
                documentList.AddRange(
                    documents.Where(r => string.IsNullOrWhiteSpace(filter) || r.ServerRelativeUrl.ToLowerInvariant().Contains(filter)));
            }
            else
            {
                // In this mode PackageName carries a boolean flag for GetDocumentBody; a value
                // TryParse rejects, such as "yes", leaves it false.
                bool renamed = false;
                if (input["PackageName"]?.ToString().Length > 0)
                {
                    bool.TryParse(input["PackageName"].ToString(), out renamed);
                }
                
                var document = new SharePointListItem
                {
                    DocumentBody = Convert.ToBase64String(spService.GetDocumentBody(documentUrl, renamed))
                };

                documentList.Add(document);
            }

            // Null properties are left out of the JSON, so the caller must treat absent fields as
            // unset.
            var output = JsonConvert.SerializeObject(documentList, new JsonSerializerSettings {NullValueHandling = NullValueHandling.Ignore});
            context.PluginExecutionContext.OutputParameters["SharePointDocumentList"] = output;
        }
    }
}

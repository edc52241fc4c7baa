/*
 * Validates a package and appends an error code to the shared results for each failed rule,
 * handing its documents and signers to their own validators. Checks run in this order: package
 * fields, template and lookup rules, a dynamic-package mapping warning, document count and
 * content, then signer rules and language. The mapping warning loads the package's field
 * references through the data context and also adds its text to the package Response messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;
using Microsoft.Xrm.Sdk;

namespace renmeRia.Connector.Core.Validator
{
    public class PackageValidator : IValidator<esl_package>
    {
        private readonly ILocalPluginContext _context;
        private readonly IValidator<esl_signer> _signerValidator;
        private readonly IValidator<esl_document> _documentValidator;
        
        public PackageValidator(ILocalPluginContext context, IValidator<esl_signer> signerValidator,
            IValidator<esl_document> documentValidator)
        {
            _context = context;
            _signerValidator = signerValidator;
            _documentValidator = documentValidator;
        }

        public void Validate(esl_package package, IDictionary<string, string> results)
        {
            _context.Trace($"{GetType().Name}.{MethodBase.GetCurrentMethod().Name}(): {package.esl_name}");
            // An expiration date that is now or already past raises ERR113, compared against local
            // DateTime.Now. A null date compares false and raises nothing.
            if (package.esl_expirationdate <= DateTime.Now) results.AppendMessage("ERR113");
            if (string.IsNullOrEmpty(package.esl_name)) results.AppendMessage("ERR114");

            // Documents are listed once, so the empty test, the count limit and the per-document
            // loop all see the same items.
            var documents = package.Documents.ToList();
            if (package.IsBasedOnTemplate && string.IsNullOrWhiteSpace(package.esl_template_package.esl_webtemplateid))
            {
                results.AppendMessage("ERR148");
            }
            // The nullable flags are compared with == true, so a null flag counts as false and an
            // empty package passes unless one flag is true.
            if (!documents.Any() && (package.esl_autopreparewithtexttags == true || package.esl_issendpackage == true))
                results.AppendMessage("Err102");

            if (package.esl_lookupentitytype != null && package.esl_lookuprecordname == null)
            {
                results.AppendMessage("ERR117");
            }

            // The mapping check runs only for a dynamic package that has a convention and both the
            // lookup entity type and the record name set.
            if (package.esl_lookupentitytype != null && package.esl_lookuprecordname != null && package.esl_convention_package != null && package.IsDynamicPackage)
            {
                // The field references are loaded explicitly because the condition below reads
                // them from the package.
                _context.DataContext.LoadProperty(package, "esl_package_fieldreference");
                var packageReference = package.esl_package_fieldreference;
                // Warns when some enabled mapping has type RelatedEntity but no enabled mapping
                // targets the package's lookup entity type. The comparison ignores case.
                if (packageReference.Any(m =>
                        m.esl_enabled.GetValueOrDefault() && m.esl_mappingtype?.Value == (int)esl_fieldreference_esl_mappingtype.RelatedEntity) &&
                    !packageReference.Any(m =>
                        m.esl_enabled.GetValueOrDefault() &&
                        package.esl_lookupentitytype.ToLowerInvariant() ==
                        m.esl_relatedobjecttype?.ToLowerInvariant()))
                {
                    _context.Trace($"{GetType().Name}.{MethodBase.GetCurrentMethod().Name}|Info|" + "Dynamic Package Creation|" +
                                       string.Format(Resources.MappedRelatedEntityDifferent, package.esl_name));
                    // Response may not exist yet. Its Messages are copied into a list, extended
                    // and assigned back, so the warning lands both in the response and in results
                    // under NOCODE.
                    if (package.Response == null) package.Response = new PluginResponse();
                    var messages = package.Response.Messages.ToList();
                    messages.Add(string.Format(Resources.MappedRelatedEntityDifferent, package.esl_name));
                    package.Response.Messages = messages;
                    results.AppendMessage("NOCODE", string.Format(Resources.MappedRelatedEntityDifferent, package.esl_name));
                }              
            }

            // With no configured maximum the limit is 0, so any document raises ERR107. When the
            // limit is exceeded, no document is validated on its own. For example, a limit of 5
            // with 6 documents gives only ERR107.
            if (documents.Count > (_context.Settings.esl_maximumnumberofdocuments ?? 0)) results.AppendMessage("ERR107");
            else documents.ForEach(d => _documentValidator.Validate(d, results));

            var signers = package.Signers.ToList();
            signers.ForEach(s => _signerValidator.Validate(s, results));
            // A placeholder signer is rejected only when the package is also marked to be sent.
            if (signers.Any(s => s.esl_signertype.ToEnum<esl_signertype>() == esl_signertype.Placeholder) &&
                package.esl_issendpackage == true)
                results.AppendMessage("ERR147");
            if (signers.Count == 0) results.AppendMessage("ERR103");
            // Signers without an email address are skipped. Grouping uses the default
            // case-sensitive string comparison, so addresses that differ only in case do not count
            // as duplicates.
            if (signers
                .Where(s => s.esl_emailaddress != null)
                .GroupBy(s => s.esl_emailaddress)
                .Select(g => new { Key = g.Key, Count = g.Count() })
                .Where(g => g.Count > 1)
                .Any())
                results.AppendMessage("ERR122");
            if (package.esl_languageId == null) results.AppendMessage("ERR146");
        }
    }
}

/*
 * Checks a document's content size and file extension against the plugin settings and appends
 * error codes to the shared results. Content that is empty is first reloaded through the data
 * context.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;

namespace renmeRia.Connector.Core.Validator
{
    public class DocumentValidator : IValidator<esl_document>
    {
        private readonly ILocalPluginContext _context;

        public DocumentValidator(ILocalPluginContext context)
        {
            _context = context;
        }

        public void Validate(esl_document document, IDictionary<string, string> results)
        {
            if (document.DocumentBytes.Length == 0) _context.DataContext.Load(document);
            // This test runs after the reload above, so ERR105 is reported only when the content
            // is still empty after loading.
            if (document.DocumentBytes.Length < 1)
            {
                results.AppendMessage("ERR105");
            }
            if (document.DocumentBytes.Length > _context.Settings.MaximumDocumentSize)
            {
                results.AppendMessage("ERR106");
            }

            // A null name or a name with no extension gives an empty string, which passes only if
            // AcceptedFileTypes contains it. For example, 'Contract.PDF' becomes '.pdf'.
            var documentExtension = Path.GetExtension(document.esl_name)?.ToLowerInvariant() ?? string.Empty;
            const string errCode = "ERR101";
            var acceptedExtensions = _context.Settings.AcceptedFileTypes;
            if (!acceptedExtensions.Contains(documentExtension))
            {
                // The message is the code's base text followed by every accepted extension, joined
                // by semicolons.
                var errorMessage = errCode.GetMessage() + string.Join(";", acceptedExtensions);
                results.AppendMessage(errCode, errorMessage);
            }
        }
    }
}

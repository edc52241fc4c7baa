/*
 * Rejects a note whose attached file extension is not in the configured accepted list, but only
 * for notes on document or template-document records. It runs at pre-validation of Create and
 * Update, so the thrown exception stops the save before anything is written.
 */
using System;
using System.Linq;
using System.IO;
using renmeRia.Connector;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;

namespace renmeRia.Crm.Plugins
{
    [Obsolete("This plugin is attached to OOB entities, should not")]
    public class NotePlugin : PluginBase
    {
        public NotePlugin()
        {
            this.RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.PRE_VALIDATION, "Create", "annotation", this.ExecutePreValidation));
            this.RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.PRE_VALIDATION, "Update", "annotation", this.ExecutePreValidation));
        }

        private void ExecutePreValidation(ILocalPluginContext context)
        {
            string[] checkedEntityNames = new string[] { "esl_document", "esl_templatedocument" };

            var note = context.GetTarget().ToEntity<renmeRia.Connector.Data.Annotation>();

            if (!checkedEntityNames.Contains(note.ObjectTypeCode))
            {
                return;
            }

            // Notes with no file name pass unchecked, including text-only notes and updates whose
            // target does not carry FileName.
            if (string.IsNullOrWhiteSpace(note.FileName))
            {
                return;
            }

            // GetExtension keeps the leading dot and the result is lowercased, so 'Report.PDF'
            // becomes '.pdf', and entries in AcceptedFileTypes must be lowercase with a dot to
            // match.
            string fileExtension = Path.GetExtension(note.FileName).ToLowerInvariant();

            if (!context.Settings.AcceptedFileTypes.Contains(fileExtension))
            {
                throw new renmeRiaException(string.Format("Only files of type ({0}) are allowed.", string.Join(",", context.Settings.AcceptedFileTypes)));
            }
        }
    }
}

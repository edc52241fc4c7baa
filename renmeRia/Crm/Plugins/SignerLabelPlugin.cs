/*
 * Keeps signer labels and their text tags in step. After a label is created, it adds one text tag
 * for each boolean flag set to true on the label, using a static map from flag attribute name to
 * output type. Before a label is deleted, it blocks the delete when the label's convention has the
 * Activated status. Both handlers read entity images registered under the names 'PostImage' and
 * 'PreImage'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xrm.Sdk;
using renmeRia.Connector;
using renmeRia.Connector.Data;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Extensions;

namespace renmeRia.Crm.Plugins
{
    public class SignerLabelPlugin : PluginBase
    {
        /// <summary>
        /// Filled once in the static constructor and only read afterwards; adding an entry here is
        /// all it takes for a new flag to produce a tag on create.
        /// </summary>
        private static readonly IDictionary<string, esl_texttag_esl_outputtype> Fields;

        static SignerLabelPlugin()
        {
            Fields = new Dictionary<string, esl_texttag_esl_outputtype>();
            Fields.Add("esl_labelsigned", esl_texttag_esl_outputtype.AutofillSignedDate);
            Fields.Add("esl_labelsignercompany", esl_texttag_esl_outputtype.AutofillSignerCompany);
            Fields.Add("esl_labelsignername1", esl_texttag_esl_outputtype.AutofillSignerName);
            Fields.Add("esl_labelsignertitle", esl_texttag_esl_outputtype.AutofillSignerTitle);
            Fields.Add("esl_inputlabel", esl_texttag_esl_outputtype.InputLabel);
            Fields.Add("esl_inputlist", esl_texttag_esl_outputtype.InputList);
            Fields.Add("esl_inputcheckbox", esl_texttag_esl_outputtype.InputCheckbox);
            Fields.Add("esl_inputradio", esl_texttag_esl_outputtype.InputRadio);
            Fields.Add("esl_inputtextarea", esl_texttag_esl_outputtype.InputTextArea);
            Fields.Add("esl_inputtextfield", esl_texttag_esl_outputtype.InputTextField);
            Fields.Add("esl_qrcode", esl_texttag_esl_outputtype.QRCode);
            Fields.Add("esl_signaturecapture", esl_texttag_esl_outputtype.SignatureCapture);
            Fields.Add("esl_signaturefullname", esl_texttag_esl_outputtype.SignatureFullName);
            Fields.Add("esl_signatureinitials", esl_texttag_esl_outputtype.SignatureInitials);
            Fields.Add("esl_signaturemobilecapture1", esl_texttag_esl_outputtype.SignatureMobileCapture);
        }

        public SignerLabelPlugin()
        {
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.POST_OPERATION, "Create", esl_signerlabel.EntityLogicalName, ExecutePostCreateOperation));
            RegisteredEvents.Add(new Tuple<int, string, string, Action<ILocalPluginContext>>(Constants.PRE_VALIDATION, "Delete", esl_signerlabel.EntityLogicalName, ExecutePreDeleteOperation));
        }

        private void ExecutePreDeleteOperation(ILocalPluginContext context)
        {
            var pluginExecutionContext = context.PluginExecutionContext;

            // Deletes raised from inside another pipeline operation (depth above 1), and
            // registrations without a pre-image, skip the check entirely.
            if (pluginExecutionContext.Depth > 1 || !pluginExecutionContext.PreEntityImages.ContainsKey("PreImage"))
            {
                return;
            }

            esl_signerlabel preImage = pluginExecutionContext.PreEntityImages["PreImage"].ToEntity<esl_signerlabel>();

            // A label with no convention, or with an empty convention id, is never blocked here.
            if (preImage.esl_conventionId != null && preImage.esl_conventionId.Id != Guid.Empty)
            {
                // The convention's current status is read through the data context, because the
                // pre-image holds only the label's own fields.
                esl_convention_statuscode conventionStatus = context.DataContext.esl_conventionSet.First(c => c.Id == preImage.esl_conventionId.Id).statuscode.ToEnum<esl_convention_statuscode>();

                if (conventionStatus == esl_convention_statuscode.Activated)
                {
                    throw new renmeRiaException("ACTIVATED convention, label delete operation aborted.");
                }
            }
        }

        private void ExecutePostCreateOperation(ILocalPluginContext context)
        {
            var postImage = context.PluginExecutionContext.PostEntityImages["PostImage"].ToEntity<esl_signerlabel>();

            if (postImage.esl_conventionId != null)
            {
                // Only flags whose value is true count, and false or unset ones are skipped; for
                // example, a label with esl_inputradio and esl_qrcode true gets two tags.
                foreach (var field in Fields.Where(f => postImage.GetAttributeValue<bool?>(f.Key) == true))
                {
                    this.AddTextTag(context, postImage, field.Value);
                }
            }
        }

        private void AddTextTag(ILocalPluginContext context, esl_signerlabel target, esl_texttag_esl_outputtype type)
        {
            esl_texttag textTag = new esl_texttag();
            // The name joins the label name with the enum member's name, so label 'Signer 1' with
            // InputRadio gives 'Signer 1_InputRadio'.
            textTag.esl_name = string.Format("{0}_{1}", target.esl_name, type);
            textTag.esl_type = target.esl_texttagtype;
            textTag.esl_outputtype = type.ToOptionSetValue();

            // Layout defaults depend on the placement kind. Static position tags go on page 1 with
            // a 200 by 50 box and zero offsets. Anchor tags get the same box and offsets, with
            // character index and occurrence set to 0. Any other kind leaves the layout fields
            // unset.
            switch (target.esl_texttagtype.Value.ToEnum<esl_texttagtype>())
            {
                case esl_texttagtype.StaticPosition:
                    textTag.esl_page = 1;
                    textTag.esl_width = 200;
                    textTag.esl_height = 50;
                    textTag.esl_topoffset = textTag.esl_leftoffset = 0;
                    break;

                case esl_texttagtype.TextAnchor:
                    textTag.esl_width = 200;
                    textTag.esl_height = 50;
                    textTag.esl_topoffset = textTag.esl_leftoffset = 0;
                    textTag.esl_characterindex = textTag.esl_occurrence = 0;
                    break;
            }

            context.Trace(string.Format("SignerLabelPlugin.AddTextTag(): {0}", textTag.esl_name));

            textTag.Id = context.OrganizationService.Create(textTag);
            // The tag is created first so its id exists, then linked to the label through the
            // esl_label_texttag relationship; that link comes from this association, not from a
            // lookup field set on the tag.
            context.OrganizationService.Associate(target.LogicalName, target.Id, new Relationship("esl_label_texttag"), new EntityReferenceCollection(new[] { textTag.ToEntityReference() }));
        }
    }
}

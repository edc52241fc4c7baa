/*
 * Seeds default reference data once an Update has completed. It checks by name whether an English
 * language record and a default convention exist, and creates only the missing ones. The
 * convention is built in a fixed order: first the convention row, then ten signer labels, each
 * owning one PDF form field text tag, and last a state change. That order follows the links, since
 * each child needs its parent's id before it can point to it.
 */
using System;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;
using Microsoft.Crm.Sdk.Messages;
using renmeRia.Connector.Data;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Extensions;

namespace renmeRia.Crm.Plugins
{
    public class EslAccountPlugin : IPlugin
    {
        public void Execute(IServiceProvider serviceProvider)
        {
            IPluginExecutionContext context = serviceProvider.GetService(typeof(IPluginExecutionContext)) as IPluginExecutionContext;

            // Any other stage or message returns at once, so seeding runs only in the
            // post-operation stage of an Update, and the updated target entity is never read.
            if (context.Stage != Constants.POST_OPERATION
                || context.MessageName != "Update")
            {
                return;
            }

            IOrganizationServiceFactory factory = serviceProvider.GetService(typeof(IOrganizationServiceFactory)) as IOrganizationServiceFactory;
            // The service runs as the user who triggered the message, so every create and state
            // change below is subject to that user's privileges.
            IOrganizationService organizationService = factory.CreateOrganizationService(context.UserId);

            // Both steps return early when a record with the expected name already exists, so
            // repeated updates add nothing once the defaults are in place.
            CreateDefaultLanguage(organizationService);
            CreateDefaultConvention(organizationService);
        }

        private static void CreateDefaultLanguage(IOrganizationService service)
        {
            // Only existence matters, so the query matches the exact name 'English', returns at
            // most one row and reads a single column.
            EntityCollection result = service.RetrieveMultiple(new QueryByAttribute(esl_language.EntityLogicalName)
            {
                Attributes = { esl_language.Fields.esl_name },
                ColumnSet = new ColumnSet(esl_language.Fields.esl_name),
                TopCount = 1,
                Values = { "English" }
            });

            if (result.Entities.Count > 0)
            {
                return;
            }

            var defaultItem = new esl_language()
            {
                esl_name = "English",
                esl_value = "en-US"
            };

            service.Create(defaultItem);
        }

        private static void CreateDefaultConvention(IOrganizationService service)
        {
            // A convention named DefaultConvention in any state counts as present, so once one
            // exists no further labels or tags are seeded.
            EntityCollection collection = service.RetrieveMultiple(new QueryByAttribute(esl_convention.EntityLogicalName)
            {
                Attributes = { esl_convention.Fields.esl_name },
                ColumnSet = new ColumnSet(esl_convention.Fields.esl_name),
                TopCount = 1,
                Values = { "DefaultConvention" }
            });

            if (collection.Entities.Count > 0)
            {
                return;
            }

            // Pairs each output-type option value with the suffix used in tag names; the loop
            // below indexes this list by its counter, so it must keep at least ten entries.
            var fieldList = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>>()
            {
                new System.Collections.Generic.KeyValuePair<int, string>(esl_texttag_esl_outputtype.AutofillSignerTitle.ToInt(), "Title"),
                new System.Collections.Generic.KeyValuePair<int, string>(esl_texttag_esl_outputtype.AutofillSignerName.ToInt(), "Signer Name"),
                new System.Collections.Generic.KeyValuePair<int, string>(esl_texttag_esl_outputtype.AutofillSignerCompany.ToInt(), "Signer Company"),
                new System.Collections.Generic.KeyValuePair<int, string>(esl_texttag_esl_outputtype.AutofillSignedDate.ToInt(), "Signed Date"),
                new System.Collections.Generic.KeyValuePair<int, string>(esl_texttag_esl_outputtype.InputLabel.ToInt(), "Label"),
                new System.Collections.Generic.KeyValuePair<int, string>(esl_texttag_esl_outputtype.InputRadio.ToInt(), "Radio"),
                new System.Collections.Generic.KeyValuePair<int, string>(esl_texttag_esl_outputtype.InputList.ToInt(), "List"),
                new System.Collections.Generic.KeyValuePair<int, string>(esl_texttag_esl_outputtype.InputCheckbox.ToInt(), "Checkbox"),
                new System.Collections.Generic.KeyValuePair<int, string>(esl_texttag_esl_outputtype.InputTextField.ToInt(), "Text Field"),
                new System.Collections.Generic.KeyValuePair<int, string>(esl_texttag_esl_outputtype.InputTextArea.ToInt(), "Text Area"),
            };

            var convention = new esl_convention()
            {
                esl_name = "DefaultConvention",
            };

            // The returned id is stored back so that ToEntityReference can link the labels and the
            // final state request to the new row.
            convention.Id = service.Create(convention);

            // Each pass creates label 'Signer n' and one tag for the n-th list entry; for example
            // i = 0 gives label 'Signer 1' with tag 'Signer 1_Title', and i = 5 gives 'Signer 6'
            // with tag 'Signer 6_Radio'.
            for (int i = 0; i < 10; i++)
            {
                esl_signerlabel signerLabel = new esl_signerlabel()
                {
                    esl_name = string.Format("Signer {0}", i + 1),
                    esl_conventionId = convention.ToEntityReference()
                };

                // The label's id must be known before its tag is created, since the tag refers to
                // it through esl_signerlabelId.
                signerLabel.Id = service.Create(signerLabel);

                var pair = fieldList[i];

                var textTag = new esl_texttag()
                {
                    esl_name = string.Format("Signer {0}_{1}", i + 1, pair.Value),
                    esl_type = esl_texttagtype.PDFFormField.ToOptionSetValue(),
                    esl_outputtype = new OptionSetValue(pair.Key),
                    esl_signerlabelId = signerLabel.ToEntityReference()
                };

                if (pair.Key == esl_texttag_esl_outputtype.InputRadio.ToInt())
                {
                    // Only the radio entry is given a group name; the other kinds leave
                    // esl_radiogroup unset.
                    textTag.esl_radiogroup = "default";
                }

                if (pair.Key == esl_texttag_esl_outputtype.InputTextField.ToInt() || pair.Key == esl_texttag_esl_outputtype.InputTextArea.ToInt())
                {
                    // Both text input kinds are capped at 4000 characters; every other kind leaves
                    // esl_maximumlength unset.
                    textTag.esl_maximumlength = 4000;
                }

                textTag.Id = service.Create(textTag);
            }

            // publish convention
            var request = new SetStateRequest()
            {
                EntityMoniker = convention.ToEntityReference(),
                State = esl_conventionState.Inactive.ToOptionSetValue(),
                Status = esl_convention_statuscode.Activated.ToOptionSetValue(),
            };

            // Runs after all labels and tags exist, so the convention receives its Activated
            // status code with its full set of children already attached.
            service.Execute(request);
        }
    }
}

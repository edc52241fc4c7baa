/*
 * Tests templates. It checks what creating one adds, how its state spreads to its signers and
 * documents and gates deletes, and how its commands copy it to ESL and move it through statuses.
 * It also checks the status table each command uses to refuse a request. NewTemplate builds a
 * template with an invited signer and a document whose note holds a PDF; ChildStates collects the
 * children's statecodes, signers first and documents after.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xrm.Sdk;
using renmeRia.Connector.Data;
using Xunit;

namespace renmeRia.Tests
{
    public class TemplateJobTests : CrmTest
    {
        /// <summary>A template with the owner, an invited signer and a document (its note holding a PDF).</summary>
        Guid NewTemplate()
        {
            var template = Service.Create(new esl_template { esl_name = "NDA template" });
            var parent = new EntityReference("esl_template", template);
            // Signing order 2 leaves order 1 to the owner that creating the template adds.
            Service.Create(new esl_templatesigner
            {
                esl_templateId = parent, esl_name = "Sam Signer", esl_firstname = "Sam", esl_lastname = "Signer", esl_emailaddress = "sam@example.com",
                esl_signingorder = 2, esl_signertype = new OptionSetValue((int)esl_signertype.SomeoneIInvite), esl_authenticationmethod = new OptionSetValue((int)esl_authenticationmethod.Email)
            });
            var document = Service.Create(new esl_templatedocument { esl_name = "nda.pdf", esl_templateId = parent, esl_documentorder = 1 });
            // This PDF is what CreateTemplate must upload; the later test compares the download
            // from ESL with it.
            Service.Create(new Annotation
            {
                ObjectId = new EntityReference("esl_templatedocument", document), ObjectTypeCode = "esl_templatedocument", FileName = "nda.pdf",
                MimeType = "application/pdf", IsDocument = true, DocumentBody = Convert.ToBase64String(Pdf)
            });
            return template;
        }

        /// <summary>
        /// The cast to int? lets the list be compared with an int?[]; the owner, the invited signer
        /// and the document give three entries.
        /// </summary>
        List<int?> ChildStates(Guid template) =>
            List<esl_templatesigner>("esl_templateid", template).Select(s => (int?)s.statecode)
                .Concat(List<esl_templatedocument>("esl_templateid", template).Select(d => (int?)d.statecode)).ToList();

        [Fact]
        public void CreatingATemplateAddsTheOwnerAndEnglishAndItsStateCascadesAndGuardsDeletes()
        {
            var template = NewTemplate();
            var owner = List<esl_templatesigner>("esl_templateid", template).Single(s => s.esl_ispackageowner == true);
            // The owner added on create is "Default Signer" at order 1, linked to the calling
            // user, with that user's email.
            Assert.Equal(("Default Signer", "ada@example.com", 1, UserId), (owner.esl_name, owner.esl_emailaddress, owner.esl_signingorder, owner.esl_userId.Id));
            Assert.Equal(List<esl_language>("esl_name", "English").Single().Id, Get<esl_template>(template).esl_languageId.Id);
            // Trim drops whitespace around the refusal message, so only its text is compared.
            Assert.Equal("Cannot delete the package owner", Refused(() => Service.Delete("esl_templatesigner", owner.Id)).Trim());

            // Setting the template to state 1 with status 2 puts all three children in state 1.
            SetState("esl_template", template, 1, 2);
            Assert.Equal(new int?[] { 1, 1, 1 }, ChildStates(template));
            var signer = List<esl_templatesigner>("esl_templateid", template).Single(s => s.esl_ispackageowner != true);
            var document = List<esl_templatedocument>("esl_templateid", template).Single();
            Assert.Equal("Signer delete aborted because status does not allow it.", Refused(() => Service.Delete("esl_templatesigner", signer.Id)).Trim());
            Assert.Equal("Document delete aborted because status does not allow it.", Refused(() => Service.Delete("esl_templatedocument", document.Id)).Trim());
            // After that SetState the template is in none of the listed statuses, so its own
            // delete is refused as well.
            Assert.Equal("Only a template in Draft, Prepared or Trashed status can be deleted.", Refused(() => Service.Delete("esl_template", template)).Trim());

            // Returning to state 0 puts the children back in state 0. CreateTemplate then leaves
            // the template Prepared, so the delete goes through and removes the ESL copy, which
            // Esl then no longer finds.
            SetState("esl_template", template, 0, 1);
            Assert.Equal(new int?[] { 0, 0, 0 }, ChildStates(template));
            Command("CreateTemplate", template);
            var webId = Get<esl_template>(template).esl_webtemplateid;
            Service.Delete("esl_template", template);
            // No template at all may remain, so this assertion expects a store holding only this
            // test's data.
            Assert.Empty(List<esl_template>());
            Assert.Throws<KeyNotFoundException>(() => Esl(webId));
        }

        [Fact]
        public void TemplateCommandsSyncToEslAndMoveTheTemplateThroughItsStatuses()
        {
            var template = NewTemplate();
            // Every ESL command needs the ESL id, so a template that was never created is refused.
            Assert.Equal("The template has not been created in the e-signature service; run CreateTemplate first.", Refused(() => Command("ActivateTemplate", template)).Trim());

            var designer = Command("CreateTemplate", template);
            var created = Get<esl_template>(template);
            var esl = Esl(created.esl_webtemplateid);
            // CreateTemplate answers with a designer link holding a token and the template's ESL
            // id.
            Assert.Matches("^designer\\?token=\\w+&package=" + created.esl_webtemplateid + "$", designer);
            Assert.Equal((int)esl_template_statuscode.Prepared, created.statuscode.Value);
            Assert.True(esl.Attributes.Contents.ContainsKey("IsTemplate"));
            // Both the owner and the invited signer are sent to ESL; sorting the emails makes the
            // comparison independent of signer order.
            Assert.Equal(new[] { "ada@example.com", "sam@example.com" }, esl.Signers.Select(s => s.Email).OrderBy(e => e));
            var client = new Ralnevio.ESL.SDK.EslClient("a2V5", Get<esl_account>(AccountId).esl_apiurl);
            Assert.Equal(Pdf, client.DownloadDocument(esl.Id, esl.Documents.Single().Id));

            // Rows run in sequence, each on the result of the one before. The CRM state alternates
            // between 1 and 0, and ESL shows DRAFT for both Activated and Prepared.
            foreach (var (command, response, state, status, eslStatus) in new[]
            {
                ("ActivateTemplate", "TemplateActivated", 1, esl_template_statuscode.Activated, "DRAFT"),
                ("DeactivateTemplate", "TemplateDeactivated", 0, esl_template_statuscode.Prepared, "DRAFT"),
                ("ArchiveTemplate", "TemplateArchived", 1, esl_template_statuscode.Archived, "ARCHIVED"),
                ("RestoreTemplate", "TemplateRestored", 0, esl_template_statuscode.Prepared, "DRAFT"),
                ("TrashTemplate", "TemplateTrashed", 1, esl_template_statuscode.Trashed, "TRASHED"),
                ("RestoreTemplate", "TemplateRestored", 0, esl_template_statuscode.Prepared, "DRAFT"),
            })
            {
                Assert.Equal(response, Command(command, template));
                var now = Get<esl_template>(template);
                // The command name in the tuple tells which step failed.
                Assert.Equal((command, state, (int)status, eslStatus), (command, now.GetAttributeValue<OptionSetValue>("statecode").Value, now.statuscode.Value, Esl(now.esl_webtemplateid).Status.ToString()));
            }
        }

        /// <summary>The template status table: each command refuses the statuses outside its list, with its message.</summary>
        [Theory]
        [InlineData("CreateTemplate", "Activated", "Sent", "CreateTemplate", "ActivateTemplate")]
        [InlineData("ActivateTemplate", "Archived", "Activated", "CreateTemplate", "ArchiveTemplate")]
        [InlineData("DeactivateTemplate", "Draft", "Deactivated")]
        [InlineData("ArchiveTemplate", "Activated", "Archived", "CreateTemplate", "ActivateTemplate")]
        [InlineData("TrashTemplate", "Activated", "Trashed", "CreateTemplate", "ActivateTemplate")]
        [InlineData("RestoreTemplate", "Prepared", "Restored", "CreateTemplate")]
        public void ATemplateCommandRefusesAStatusOutsideItsList(string command, string status, string verb, params string[] before)
        {
            var template = NewTemplate();
            // The before steps bring the template to the status under test; for the first row,
            // CreateTemplate then ActivateTemplate leave it Activated, and a second CreateTemplate
            // is refused as "cannot be Sent".
            foreach (var step in before) Command(step, template);
            Assert.Equal($"Template with status {status} cannot be {verb}.", Refused(() => Command(command, template)).Trim());
            // A refused command leaves the status as it was.
            Assert.Equal(status, ((esl_template_statuscode)Get<esl_template>(template).statuscode.Value).ToString());
        }
    }
}

/*
 * Tests the convention rules the plug-ins enforce. A signer label gets one text tag per flag it
 * has set, and deleting a label is blocked while its convention is activated. Activation, whether
 * by state change or by the ActivateConvention command, cascades to labels and tags, and a refused
 * activation lists each fault. The esl_cloneentity request copies records together with their
 * children, and GetMessage looks up error codes. NewConvention, NewLabel and Clone build records
 * through CrmTest's service, which runs as the test user.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Xrm.Sdk;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;
using Xunit;

namespace renmeRia.Tests
{
    public class ConventionJobTests : CrmTest
    {
        /// <summary>
        /// The convention gets only a name; tests activate it on purpose when they need it
        /// activated.
        /// </summary>
        Guid NewConvention(string name) => Service.Create(new esl_convention { esl_name = name });

        /// <summary>A TextAnchor label of the convention with a SignatureCapture tag, or no tag.</summary>
        Guid NewLabel(Guid convention, string name, bool tag = true) => Service.Create(new esl_signerlabel
        {
            esl_name = name, esl_conventionId = new EntityReference("esl_convention", convention),
            esl_texttagtype = new OptionSetValue((int)esl_texttagtype.TextAnchor), esl_signaturecapture = tag
        });

        /// <summary>
        /// Sends esl_cloneentity with one of its three parameters set, the others left null, and
        /// ids passed as strings. The label id is taken as a raw string so that an unparsable id
        /// can be tried. The new record's id comes from Results["entityid"].
        /// </summary>
        Guid Clone(Guid? convention = null, string label = null, Guid? tag = null) =>
            (Guid)Service.Execute(new OrganizationRequest("esl_cloneentity")
            {
                ["esl_convention"] = convention?.ToString(), ["esl_signerlabel"] = label, ["esl_texttag"] = tag?.ToString()
            }).Results["entityid"];

        [Fact]
        public void ASignerLabelGetsATextTagPerFlagAndIsKeptWhileItsConventionIsActivated()
        {
            // A StaticPosition label with three flags true and QR code false.
            var label = Service.Create(new esl_signerlabel
            {
                esl_name = "Buyer", esl_conventionId = new EntityReference("esl_convention", NewConvention("Sales")),
                esl_texttagtype = new OptionSetValue((int)esl_texttagtype.StaticPosition),
                esl_signaturecapture = true, esl_labelsignername1 = true, esl_labelsigned = true, esl_qrcode = false
            });
            var tags = List<esl_texttag>("esl_signerlabelid", label);
            // One tag per true flag, each named label name, underscore, flag name; the false QR
            // code flag adds no tag. The names are sorted before they are compared.
            Assert.Equal(new[] { "Buyer_AutofillSignedDate", "Buyer_AutofillSignerName", "Buyer_SignatureCapture" }, tags.Select(t => t.esl_name).OrderBy(n => n));
            // Each tag takes the label's text tag type.
            Assert.All(tags, t => Assert.Equal((int)esl_texttagtype.StaticPosition, t.esl_type.Value));

            // "Signer 1" belongs to DefaultConvention, which the constructor's save seeded as
            // activated.
            var activated = List<esl_signerlabel>("esl_name", "Signer 1").Single().Id;
            Assert.StartsWith("ACTIVATED convention, label delete operation aborted.", Refused(() => Service.Delete("esl_signerlabel", activated)));
            // The refused delete leaves the record in place.
            Assert.NotNull(Get<esl_signerlabel>(activated));
            // Sales was never activated, so its label deletes without a refusal.
            Service.Delete("esl_signerlabel", label);
            Assert.Empty(List<esl_signerlabel>("esl_name", "Buyer"));
        }

        [Fact]
        public void ActivatingAConventionFromTheFormOrByCommandCascadesToItsLabelsAndTags()
        {
            var convention = NewConvention("Sales");
            var label = NewLabel(convention, "Buyer");
            // State 1 with the Activated status; the label and its tag turn inactive as a result.
            SetState("esl_convention", convention, 1, (int)esl_convention_statuscode.Activated);
            Assert.Equal((int)esl_convention_statuscode.Activated, Get<esl_convention>(convention).statuscode.Value);
            Assert.Equal(esl_signerlabelState.Inactive, Get<esl_signerlabel>(label).statecode);
            Assert.Equal(esl_texttagState.Inactive, List<esl_texttag>("esl_signerlabelid", label).Single().statecode);

            // Going back to state 0 with status 1 makes the tag active again, which sets up the
            // command path below.
            SetState("esl_convention", convention, 0, 1);
            Assert.Equal(esl_texttagState.Active, List<esl_texttag>("esl_signerlabelid", label).Single().statecode);
            // The command answers "OK" and repeats the same cascade, so the label is inactive once
            // more.
            Assert.Equal("OK", Command("ActivateConvention", convention));
            Assert.Equal((int)esl_convention_statuscode.Activated, Get<esl_convention>(convention).statuscode.Value);
            Assert.Equal(esl_signerlabelState.Inactive, Get<esl_signerlabel>(label).statecode);
            // The command reports a fault as "ERR167: message", whereas the SetState path at 173
            // throws "message  (ERR167)".
            Assert.Equal("ERR167: The convention has no signer labels.", Command("ActivateConvention", NewConvention("Empty")));
        }

        [Fact]
        public void ConventionActivationReportsEachFaultOnceAndLeavesTheConventionADraft()
        {
            var empty = NewConvention("Empty");
            // Trim strips the whitespace around the thrown message before comparing.
            Assert.Equal("The convention has no signer labels.  (ERR167)", Refused(() => SetState("esl_convention", empty, 1, (int)esl_convention_statuscode.Activated)).Trim());

            var convention = NewConvention("Faulty");
            // Each line below adds one fault: a label with no tag, two labels with the same name
            // (whose tags also share a name), and two field references with the same field name.
            NewLabel(convention, "Bare", tag: false);
            NewLabel(convention, "Twin");
            NewLabel(convention, "Twin");
            var mapping = Service.Create(new esl_fieldmapping { esl_name = "Contact", esl_conventionId = new EntityReference("esl_convention", convention) });
            for (var i = 0; i < 2; i++)
                Service.Create(new esl_fieldreference { esl_fieldname = "email", esl_fieldmappingid = new EntityReference("esl_fieldmapping", mapping) });
            var message = Refused(() => SetState("esl_convention", convention, 1, (int)esl_convention_statuscode.Activated));
            // Each fault must appear exactly once, even where two records share the duplicate.
            foreach (var line in new[]
            {
                "The signer label Bare has no text tags.  (ERR155)", "The signer label name Twin is used more than once.  (ERR162)",
                "The text tag name Twin_SignatureCapture is used more than once.  (ERR163)", "The field name email is used more than once in the field references.  (ERR164)"
            })
                Assert.Single(Regex.Matches(message, Regex.Escape(line)).Cast<Match>());
            // Exactly four coded lines in total, so no other fault is reported.
            Assert.Equal(4, Regex.Matches(message, @"\(ERR\d+\)").Count);
            // A refused activation leaves the convention a Draft.
            Assert.Equal((int)esl_convention_statuscode.Draft, Get<esl_convention>(convention).statuscode.Value);
        }

        [Fact]
        public void CloneEntityCopiesAConventionASignerLabelAndATextTag()
        {
            var convention = NewConvention("Sales");
            var label = NewLabel(convention, "Buyer");
            var tag = List<esl_texttag>("esl_signerlabelid", label).Single().Id;
            var mapping = Service.Create(new esl_fieldmapping { esl_name = "Contact", esl_conventionId = new EntityReference("esl_convention", convention) });
            Service.Create(new esl_fieldreference { esl_fieldname = "email", esl_fieldmappingid = new EntityReference("esl_fieldmapping", mapping) });

            // Cloning a convention prefixes its name with "Clone of ". It copies the labels with
            // their tags and the field mappings with their references.
            var conventionClone = Clone(convention: convention);
            Assert.Equal("Clone of Sales", Get<esl_convention>(conventionClone).esl_name);
            var clonedLabel = List<esl_signerlabel>("esl_conventionid", conventionClone).Single();
            Assert.Equal("Buyer", clonedLabel.esl_name);
            Assert.Equal("Buyer_SignatureCapture", List<esl_texttag>("esl_signerlabelid", clonedLabel.Id).Single().esl_name);
            var clonedMapping = List<esl_fieldmapping>("esl_conventionid", conventionClone).Single();
            Assert.Equal("email", List<esl_fieldreference>("esl_fieldmappingid", clonedMapping.Id).Single().esl_fieldname);

            // A label clone stays under the same convention, and its tag keeps the original name
            // without any prefix.
            var labelClone = Clone(label: label.ToString());
            Assert.Equal("Clone of Buyer", Get<esl_signerlabel>(labelClone).esl_name);
            Assert.Equal(convention, Get<esl_signerlabel>(labelClone).esl_conventionId.Id);
            Assert.Equal("Buyer_SignatureCapture", List<esl_texttag>("esl_signerlabelid", labelClone).Single().esl_name);

            // A tag clone wraps the original name in brackets and stays on the same label.
            var tagClone = Get<esl_texttag>(Clone(tag: tag));
            Assert.Equal("Clone of [Buyer_SignatureCapture]", tagClone.esl_name);
            Assert.Equal(label, tagClone.esl_signerlabelId.Id);
            // This tag is created directly with no esl_type, and the clone keeps that type null.
            var untyped = Service.Create(new esl_texttag
            {
                esl_name = "Note", esl_signerlabelId = new EntityReference("esl_signerlabel", label), esl_outputtype = new OptionSetValue((int)esl_texttag_esl_outputtype.InputTextField)
            });
            Assert.Null(Get<esl_texttag>(Clone(tag: untyped)).esl_type);

            // An id that is not a GUID is refused with a message naming the entity.
            Assert.Contains("Unable to parse id [no-guid] of entity esl_signerlabel", Refused(() => Clone(label: "no-guid")));
        }

        /// <summary>
        /// Codes match in any case, and an unknown code comes back unchanged. ERR155 also comes
        /// back as the bare code, although activation reports a worded ERR155 line that includes
        /// the label's name.
        /// </summary>
        [Theory]
        [InlineData("err167", "The convention has no signer labels.")]
        [InlineData("ERR999", "ERR999")]
        [InlineData("ERR155", "ERR155")]
        public void GetMessageFindsTheCodeInAnyCaseOrFallsBackToTheCode(string code, string expected) =>
            Assert.Equal(expected, code.GetMessage());
    }
}

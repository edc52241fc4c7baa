/*
 * Checks the rules that guard package commands. It covers the status each command refuses and
 * every validation code CreatePackage reports when one rule is broken. It also covers what a
 * prepared package carries to ESL, how dynamic text tag values are filled, how documents are
 * reordered, and how delete commands refuse a child of another package. Each test arranges records
 * through Service, runs a command through Command, and then inspects the refusal message, the CRM
 * records or the ESL package that Esl returns.
 */
using System;
using System.Linq;
using Microsoft.Xrm.Sdk;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;
using Xunit;

namespace renmeRia.Tests
{
    public class PackageRuleTests : PackageTest
    {
        /// <summary>
        /// Each row gives a command, a status it must refuse, the target status whose number
        /// appears in the message, and the verb used in the message. Restore's target is 0.
        /// </summary>
        [Theory]
        [InlineData("CreatePackage", esl_package_statuscode.Sent, esl_package_statuscode.Prepared, "Prepared")]
        [InlineData("SendPackage", esl_package_statuscode.Archived, esl_package_statuscode.Sent, "Sent")]
        [InlineData("DeactivatePackage", esl_package_statuscode.Draft, esl_package_statuscode.Prepared, "Deactivated")]
        [InlineData("ArchivePackage", esl_package_statuscode.Sent, esl_package_statuscode.Archived, "Archived")]
        [InlineData("RestorePackage", esl_package_statuscode.Prepared, (esl_package_statuscode)0, "Restored")]
        [InlineData("TrashPackage", esl_package_statuscode.Sent, esl_package_statuscode.Trashed, "Trashed")]
        public void PackageCommandRefusesAWrongStatus(string command, esl_package_statuscode status, esl_package_statuscode target, string verb)
        {
            var id = NewPackage();
            // Draft and Prepared are set with state 0 and every other status with state 1,
            // matching the active and completed pairs that AssertStatus expects in
            // PackageJobTests.
            var state = status == esl_package_statuscode.Draft || status == esl_package_statuscode.Prepared ? 0 : 1;
            SetState("esl_package", id, state, (int)status);

            // For CreatePackage from Sent the expected text is "{id} cannot be set to status
            // {(int)Prepared}: Package with status Sent cannot be Prepared."
            Assert.StartsWith($"{id} cannot be set to status {(int)target}: Package with status {status} cannot be {verb}.", Refused(() => Command(command, id)));
            // A refused command must leave the status untouched.
            Assert.Equal((int)status, Get<esl_package>(id).statuscode.Value);
        }

        /// <summary>Each rule of PackageValidator, SignerValidator and DocumentValidator broken alone: CreatePackage reports that code only.</summary>
        [Theory]
        [InlineData("ERR113 expired")]
        [InlineData("ERR114 no name")]
        [InlineData("ERR148 template not in ESL")]
        [InlineData("Err102 text tags without documents")]
        [InlineData("ERR117 linked type without record")]
        [InlineData("ERR107 too many documents")]
        [InlineData("ERR147 placeholder in a package to send")]
        [InlineData("ERR103 no signers")]
        [InlineData("ERR122 same email twice")]
        [InlineData("ERR146 no language")]
        [InlineData("ERR104 local signer without email")]
        [InlineData("ERR104 contact signer without contact")]
        [InlineData("ERR115 placeholder without name")]
        [InlineData("ERR116 placeholder name with a space")]
        [InlineData("ERR129 questions without the first")]
        [InlineData("ERR131 second question without answer")]
        [InlineData("ERR126 SMS without phone")]
        [InlineData("ERR101 file type not accepted")]
        [InlineData("ERR105 empty file")]
        [InlineData("ERR106 file too large")]
        [InlineData("NOCODE related-record mapping without its type")]
        public void CreatePackageReportsTheBrokenRule(string rule)
        {
            // The first six characters are the code, such as "ERR113", "Err102" or "NOCODE".
            // Err102 keeps its mixed case because GetMessage is looked up with it.
            var code = rule.Substring(0, 6);
            // The Err102 and ERR148 cases build their own packages in the switch, so they start
            // from Guid.Empty instead of a default package.
            var id = code == "Err102" || code == "ERR148" ? Guid.Empty : NewPackage();
            // Edits to the package itself are collected here and applied in one Update after the
            // switch. The other cases write their records directly.
            Action<esl_package> change = null;
            switch (rule)
            {
                case "ERR113 expired": change = p => p.esl_expirationdate = DateTime.Now.AddDays(-1); break;
                case "ERR114 no name": change = p => p.esl_name = null; break;
                // The template is only created in CRM, so it has no ESL counterpart.
                case "ERR148 template not in ESL": id = Service.Create(new esl_package { esl_name = "NDA", esl_basedontemplate = new EntityReference("esl_template", NewTemplate()) }); break;
                case "Err102 text tags without documents": id = Service.Create(new esl_package { esl_name = "Empty", esl_autopreparewithtexttags = true }); break;
                case "ERR117 linked type without record": change = p => p.esl_lookupentitytype = "contact"; break;
                // A limit of 0 documents is broken by the one document that the default package
                // already has.
                case "ERR107 too many documents": Service.Update(new esl_account { Id = AccountId, esl_maximumnumberofdocuments = 0 }); break;
                case "ERR147 placeholder in a package to send":
                    change = p => p.esl_issendpackage = true;
                    // The placeholder signer is created before the send flag is applied, so the
                    // package holds both when CreatePackage runs.
                    AddSigner(id, "Witness", 2, esl_signertype.Placeholder, s => s.esl_placeholder = "Witness");
                    break;
                // Clearing the owner's package reference leaves the package with no signers at
                // all.
                case "ERR103 no signers": Service.Update(new esl_signer { Id = List<esl_signer>("esl_packageid", id).Single().Id, esl_packageId = null }); break;
                case "ERR122 same email twice": AddSigner(id, "Ada", 2); break;
                case "ERR146 no language": change = p => p.esl_languageId = null; break;
                case "ERR104 local signer without email": AddSigner(id, "Bob", 2, esl_signertype.LocalSigner, s => s.esl_emailaddress = null); break;
                // A Contact signer is added without any contact reference.
                case "ERR104 contact signer without contact": AddSigner(id, "Bob", 2, esl_signertype.Contact); break;
                case "ERR115 placeholder without name": AddSigner(id, "Witness", 2, esl_signertype.Placeholder); break;
                case "ERR116 placeholder name with a space": AddSigner(id, "Witness", 2, esl_signertype.Placeholder, s => s.esl_placeholder = "First witness"); break;
                case "ERR129 questions without the first":
                    AddSigner(id, "Bob", 2, more: s => s.esl_authenticationmethod = new OptionSetValue((int)esl_authenticationmethod.QA));
                    break;
                case "ERR131 second question without answer":
                    AddSigner(id, "Bob", 2, more: s =>
                    {
                        s.esl_authenticationmethod = new OptionSetValue((int)esl_authenticationmethod.QA);
                        (s.esl_question1, s.esl_answer1, s.esl_question2) = ("Pet?", "Rex", "City?");
                    });
                    break;
                case "ERR126 SMS without phone": AddSigner(id, "Bob", 2, more: s => s.esl_authenticationmethod = new OptionSetValue((int)esl_authenticationmethod.SMS)); break;
                case "ERR101 file type not accepted": Service.Update(new esl_account { Id = AccountId, esl_acceptedfiletypes = ".docx" }); break;
                case "ERR105 empty file":
                    // The document gets an attachment whose body is an empty string.
                    var empty = Service.Create(new esl_document { esl_name = "empty.pdf", esl_packageId = new EntityReference("esl_package", id), esl_documentorder = 2 });
                    Service.Create(new Annotation { ObjectId = new EntityReference("esl_document", empty), ObjectTypeCode = "esl_document", FileName = "empty.pdf", IsDocument = true, DocumentBody = "" });
                    break;
                case "ERR106 file too large": Service.Update(new esl_account { Id = AccountId, esl_maximumdocumentsize = 0 }); break;
                case "NOCODE related-record mapping without its type":
                    // Dynamic values are turned on with a linked contact, but the related-entity
                    // field reference below has no related object type, so no code is reported.
                    var convention = new EntityReference("esl_convention", NewConvention("Sales", "email", "Buyer"));
                    Service.Update(new esl_package { Id = id, esl_lookupentitytype = "contact", esl_lookuprecordname = "Jane Doe", esl_insertdynamiccrmvalues = true, esl_conventionId = convention });
                    Service.Create(new esl_fieldreference { esl_fieldname = "email", esl_enabled = true, esl_mappingtype = new OptionSetValue((int)esl_fieldreference_esl_mappingtype.RelatedEntity), esl_packageId = new EntityReference("esl_package", id) });
                    break;
            }
            // Cases that set no change skip the Update entirely.
            if (change != null)
            {
                var package = new esl_package { Id = id };
                change(package);
                Service.Update(package);
            }

            var message = Refused(() => Command("CreatePackage", id));

            // The expected text comes from the code's GetMessage, with ".docx" appended only for
            // ERR101. NOCODE is matched on a fixed prefix instead.
            Assert.StartsWith(code == "NOCODE" ? "Package Sales contract: no enabled field mapping" : code.GetMessage() + (code == "ERR101" ? ".docx" : ""), message);
            // Trim drops the trailing newline, so the message's last line must be the code itself.
            Assert.Equal(code, message.Trim().Split('\n').Last());
        }
    

        [Fact]
        public void PreparedPackageCarriesSigningOrderPlaceholdersDocumentIndexAndSettingsToEsl()
        {
            var id = NewPackage();
            Service.Update(new esl_package { Id = id, esl_enforcesignerorder = true, esl_inpersonsigning = true, esl_description = "For Jane", esl_autocomplete = true });
            AddSigner(id, "Carol", 9);
            AddSigner(id, "Bob", 5);
            // The owner is at 1, Bob at 5, this placeholder at 7 and Carol at 9. Closing the gaps
            // gives 2, 3 and 4, so Carol's 4 shows that placeholders take part in the numbering.
            Service.Create(new esl_signer
            {
                esl_packageId = new EntityReference("esl_package", id), esl_name = "Witness", esl_placeholder = "Witness", esl_signingorder = 7,
                esl_signertype = new OptionSetValue((int)esl_signertype.Placeholder)
            });
            AddDocument(id, "annex.pdf", 8);
            // The documents renumber the same way: contract stays 1, terms moves from 3 to 2, and
            // annex moves from 8 to 3.
            AddDocument(id, "terms.pdf", 3);

            Command("CreatePackage", id);

            var esl = Esl(Get<esl_package>(id).esl_webpackageid);
            Assert.Equal(new[] { ("Ada", 1), ("Bob", 2), ("Carol", 4) }, esl.Signers.OrderBy(s => s.SigningOrder).Select(s => (s.FirstName, s.SigningOrder)));
            Assert.Equal(new[] { "Witness" }, esl.Placeholders.Select(p => p.PlaceholderName));
            Assert.Equal(new[] { ("contract", 1), ("terms", 2), ("annex", 3) }, esl.Documents.OrderBy(d => d.Index).Select(d => (d.Name, d.Index)));
            // The expected tuple is in-person signing and opt-out enabled, with the session bar
            // off.
            Assert.Equal((true, true, false), (esl.Settings.EnableInPerson, esl.Settings.EnableOptOut, esl.Settings.CeremonyLayoutSettings.SessionBar));
            // The English language record is expected as en-US, and the owner's email as the
            // sender.
            Assert.Equal(("en-US", "For Jane", "ada@example.com", true), (esl.Language.Name, esl.Description, esl.SenderInfo.Email, esl.Autocomplete));
        }

        [Fact]
        public void TextTagsOfADynamicPackageTakeTheLinkedRecordsValuesAndLabels()
        {
            Org.AddRelationship("new_contact_package", "contact", "esl_package", "new_contactid");
            // The contact's donotemail flag is set true so that its value can be traced into the
            // text tag.
            var jane = Service.Create(new Contact { FirstName = "Jane", LastName = "Doe", ["donotemail"] = true });
            var convention = Service.Create(new esl_convention { esl_name = "Sales" });
            var label = Service.Create(new esl_signerlabel
            {
                esl_name = "Buyer", esl_conventionId = new EntityReference("esl_convention", convention),
                esl_texttagtype = new OptionSetValue((int)esl_texttagtype.TextAnchor), esl_signaturecapture = true
            });
            Service.Create(new esl_texttag
            {
                esl_name = "Buyer_NoEmail", esl_signerlabelId = new EntityReference("esl_signerlabel", label), esl_text = "No email",
                esl_type = new OptionSetValue((int)esl_texttagtype.TextAnchor), esl_outputtype = new OptionSetValue((int)esl_texttag_esl_outputtype.InputTextField)
            });
            var id = Service.Create(new esl_package
            {
                esl_name = "Sales contract", esl_conventionId = new EntityReference("esl_convention", convention), esl_autopreparewithtexttags = true,
                esl_insertdynamiccrmvalues = true, ["new_contactid"] = new EntityReference("contact", jane)
            });
            AddDocument(id, "contract.pdf", 1);
            // Links the owner signer to the package's copy of the Buyer label, which the text tag
            // hangs under.
            Service.Update(new esl_signer { Id = List<esl_signer>("esl_packageid", id).Single().Id, esl_signerlabelId = new EntityReference("esl_signerlabel", List<esl_signerlabel>("esl_packageid", id).Single().Id) });
            // The field reference shares the text tag's name and reads the linked contact's
            // donotemail attribute.
            Service.Create(new esl_fieldreference
            {
                esl_fieldname = "Buyer_NoEmail", esl_enabled = true, esl_insert = true, esl_mappingtype = new OptionSetValue((int)esl_fieldreference_esl_mappingtype.RelatedEntity),
                esl_relatedobjecttype = "contact", esl_fieldschemapath = "donotemail", esl_packageId = new EntityReference("esl_package", id)
            });

            Command("CreatePackage", id);

            var fields = Esl(Get<esl_package>(id).esl_webpackageid).Documents.Single().Signatures.SelectMany(s => s.Fields);
            // A true boolean is expected to reach the ESL field as "Yes".
            Assert.Equal("Yes", fields.Single().Value);
        }

        [Fact]
        public void ReorderPutsADocumentWithoutOrderFirstAndClosesTheGaps()
        {
            var id = NewPackage();
            AddDocument(id, "annex.pdf", 8);
            // The document has no order at all, so reordering must put it first.
            Service.Create(new esl_document { esl_name = "loose.pdf", esl_packageId = new EntityReference("esl_package", id) });

            // Guid.Empty is passed as the child argument, and the expected result is the plain
            // "OK".
            Assert.Equal("OK", Command("ReorderPackageDocuments", id, Guid.Empty));

            Assert.Equal(new[] { "loose.pdf", "contract.pdf", "annex.pdf" }, Names<esl_document>("esl_packageid", id, "esl_documentorder"));
            // The resulting order is loose 1, contract 2 and annex 3, replacing annex's 8 and
            // closing the gaps.
            Assert.Equal(new[] { 1, 2, 3 }, List<esl_document>("esl_packageid", id).Select(d => d.esl_documentorder.Value).OrderBy(o => o));
        }

        [Theory]
        [InlineData("DeletePackageSigner", "Cannot delete the package/template owner")]
        [InlineData("DeletePackageDocument", "Cannot delete this record (not in children list).")]
        public void DeleteCommandRefusesAChildOfAnotherPackage(string command, string error)
        {
            var id = NewPackage();
            var other = NewPackage("Lease");
            var entity = command.Contains("Signer") ? "esl_signer" : "esl_document";
            // The child belongs to the other package: either a new signer or that package's single
            // document.
            var child = entity == "esl_signer" ? AddSigner(other, "Bob", 2) : List<esl_document>("esl_packageid", other).Single().Id;

            // Command returns the failure text instead of throwing.
            Assert.Equal("Failed to perform Action: " + error, Command(command, id, child));
            // The child must still belong to the other package after the refused delete.
            Assert.Equal(other, Service.Retrieve(entity, child, new Microsoft.Xrm.Sdk.Query.ColumnSet(true)).GetAttributeValue<EntityReference>("esl_packageid").Id);
        }
    }
}

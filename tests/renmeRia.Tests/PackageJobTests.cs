/*
 * Tests the package plugins and package commands by creating records through Service and then
 * reading back what those calls changed. PackageTest holds the shared setup: it adds signers,
 * builds conventions with labels and one field mapping, creates templates, lists child names, and
 * asserts a package's CRM status together with the status of its ESL counterpart. PackageJobTests
 * covers several cases. It checks what creation fills in and what a template copies. It checks
 * refusals to change a template or delete a package. It checks the cascades on convention, lookup
 * and state changes. It also walks one package through every command, comparing the CRM and ESL
 * statuses after each step.
 */
using System;
using System.Linq;
using Microsoft.Xrm.Sdk;
using Ralnevio.ESL.SDK;
using renmeRia.Connector.Data;
using Xunit;

namespace renmeRia.Tests
{
    /// <summary>Records the package jobs and rules share: signers, a convention with a field reference, a template, a package's status.</summary>
    public abstract class PackageTest : CrmTest
    {
        protected Guid AddSigner(Guid package, string name, int order, esl_signertype type = esl_signertype.SomeoneIInvite, Action<esl_signer> more = null)
        {
            var signer = new esl_signer
            {
                esl_packageId = new EntityReference("esl_package", package), esl_name = name, esl_firstname = name, esl_lastname = "Signer",
                esl_emailaddress = name.ToLowerInvariant() + "@example.com", esl_signingorder = order,
                esl_signertype = new OptionSetValue((int)type), esl_authenticationmethod = new OptionSetValue((int)esl_authenticationmethod.Email)
            };
            // The callback runs after the defaults are set and before Create, so it can overwrite
            // or clear any of them. For example, the rule tests use it to null the email or switch
            // authentication to QA or SMS. When it is null, no change is made.
            more?.Invoke(signer);
            return Service.Create(signer);
        }

        /// <summary>A convention with signer labels and one field mapping holding one field reference.</summary>
        protected Guid NewConvention(string name, string field, params string[] labels)
        {
            // The convention is created first because the labels and the mapping both point at it.
            // Each label in the params array becomes its own signer label.
            var convention = Service.Create(new esl_convention { esl_name = name });
            foreach (var label in labels) Service.Create(new esl_signerlabel { esl_name = label, esl_conventionId = new EntityReference("esl_convention", convention) });
            // The mapping must exist before the field reference that points to it. The same field
            // string is used as the mapping's name, its field name and the reference's field name.
            var mapping = Service.Create(new esl_fieldmapping { esl_name = field, esl_fieldname = field, esl_conventionId = new EntityReference("esl_convention", convention) });
            Service.Create(new esl_fieldreference { esl_fieldname = field, esl_fieldmappingid = new EntityReference("esl_fieldmapping", mapping) });
            return convention;
        }

        /// <summary>
        /// The default name serves tests that never look at the template's name.
        /// </summary>
        protected Guid NewTemplate(string name = "NDA template") => Service.Create(new esl_template { esl_name = name });

        /// <summary>
        /// Returns the names of the T records that List gives for the parent attribute and id. When
        /// an order attribute is named, records are sorted by it, and a missing value counts as 0,
        /// so such a record sorts first. Without one every key is 0 and the listed order is kept.
        /// Field references have no esl_name here, so the name falls back to esl_fieldname.
        /// </summary>
        protected string[] Names<T>(string parent, Guid id, string order = null) where T : Entity =>
            List<T>(parent, id).OrderBy(e => order == null ? 0 : e.GetAttributeValue<int?>(order) ?? 0)
                .Select(e => e.GetAttributeValue<string>("esl_name") ?? e.GetAttributeValue<string>("esl_fieldname")).ToArray();

        protected void AssertStatus(Guid package, esl_package_statuscode status, esl_packageState state, DocumentPackageStatus eslStatus)
        {
            var p = Get<esl_package>(package);
            // All three values are compared as one tuple, so a failure shows every mismatch at
            // once. The ESL status is read through the package's stored web package id.
            Assert.Equal(((int)status, state, eslStatus), (p.statuscode.Value, p.statecode.Value, Esl(p.esl_webpackageid).Status));
        }
    }

    public class PackageJobTests : PackageTest
    {
        [Fact]
        public void CreatedPackageGetsEnglishTheOwnerAsSignerTheConventionsLabelsAndFieldReferencesAndTheLinkedRecordsDetails()
        {
            // The relationship must be registered before a package is created with new_contactid,
            // or the attribute has no link to follow.
            Org.AddRelationship("new_contact_package", "contact", "esl_package", "new_contactid");
            var jane = Service.Create(new Contact { FirstName = "Jane", LastName = "Doe", EMailAddress1 = "jane@example.com" });
            var convention = NewConvention("Sales", "new_amount", "Buyer", "Seller");
            var id = Service.Create(new esl_package { esl_name = "Sales contract", esl_conventionId = new EntityReference("esl_convention", convention), ["new_contactid"] = new EntityReference("contact", jane) });

            var package = Get<esl_package>(id);
            Assert.Equal("English", package.esl_languageId.Name);
            var signer = List<esl_signer>("esl_packageid", id).Single();
            // Creation is expected to add exactly one signer: the current user as package owner at
            // signing order 1, named Default Signer.
            Assert.Equal(("Default Signer", 1, true, "ada@example.com", "Ada", "Admin"), (signer.esl_name, signer.esl_signingorder, signer.esl_ispackageowner, signer.esl_emailaddress, signer.esl_firstname, signer.esl_lastname));
            Assert.Equal(UserId, signer.esl_userId.Id);
            // The labels are sorted before comparing because the order in which they are copied is
            // not part of the expectation.
            Assert.Equal(new[] { "Buyer", "Seller" }, Names<esl_signerlabel>("esl_packageid", id).OrderBy(n => n));
            Assert.Equal(new[] { "new_amount" }, Names<esl_fieldreference>("esl_packageid", id));
            // The linked contact's type, full name and id (as a string) are expected in the
            // package's lookup fields, along with a lookup object type of 2.
            Assert.Equal(("contact", "Jane Doe", jane.ToString(), 2), (package.esl_lookupentitytype, package.esl_lookuprecordname, package.esl_loopkuprecordguid, package.GetAttributeValue<int?>("esl_lookupobjecttype")));

            // A contact with no first or last name still sets the lookup type, but the record name
            // stays null.
            var nameless = Service.Create(new Contact { EMailAddress1 = "x@example.com" });
            package = Get<esl_package>(Service.Create(new esl_package { esl_name = "No name", ["new_contactid"] = new EntityReference("contact", nameless) }));
            Assert.Equal(("contact", null), (package.esl_lookupentitytype, package.esl_lookuprecordname));
        }

        [Fact]
        public void PackageBasedOnATemplateTakesTheTemplatesSignersAndDocuments()
        {
            var template = NewTemplate();
            Service.Create(new esl_templatesigner
            {
                esl_templateId = new EntityReference("esl_template", template), esl_name = "Sam Signer", esl_firstname = "Sam", esl_lastname = "Signer",
                esl_emailaddress = "sam@example.com", esl_signingorder = 2, esl_signertype = new OptionSetValue((int)esl_signertype.SomeoneIInvite)
            });
            Service.Create(new esl_templatedocument { esl_templateId = new EntityReference("esl_template", template), esl_name = "nda.pdf", esl_documentorder = 4 });

            // The template holds one signer at order 2 and one document at order 4, and the
            // package is expected to copy both.
            var id = Service.Create(new esl_package { esl_name = "NDA for Jane", esl_basedontemplate = new EntityReference("esl_template", template) });

            // Sorting by signing order puts the owner signer, added at creation, ahead of the
            // copied template signer.
            var signers = List<esl_signer>("esl_packageid", id).OrderBy(s => s.esl_signingorder).ToList();
            Assert.Equal(new[] { ("Default Signer", "ada@example.com", true), ("Sam Signer", "sam@example.com", false) },
                signers.Select(s => (s.esl_name, s.esl_emailaddress, s.esl_ispackageowner == true)));
            Assert.Equal(UserId, signers[0].esl_userId.Id);
            var document = List<esl_document>("esl_packageid", id).Single();
            // The copied document is expected at order 1 even though the template document had
            // order 4.
            Assert.Equal(("nda.pdf", 1), (document.esl_name, document.esl_documentorder));
        }

        [Fact]
        public void PackageTemplateCannotBeChanged()
        {
            var id = Service.Create(new esl_package { esl_name = "NDA", esl_basedontemplate = new EntityReference("esl_template", NewTemplate()) });
            var other = NewTemplate("Other template");

            // StartsWith is used because the refusal message may carry more text after the rule,
            // such as the trailing newline seen in PluginBaseRuleTests.
            Assert.StartsWith("The template of a package cannot be changed.", Refused(() => Service.Update(new esl_package { Id = id, esl_basedontemplate = new EntityReference("esl_template", other) })));
        }

        [Fact]
        public void ConventionChangeReplacesLabelsAndFieldReferencesAndSignersAreRenumbered()
        {
            // The package starts with the Buyer/Seller convention and signers at orders 4 and 7,
            // so both the label replacement and the renumbering can be seen.
            var id = NewPackage(convention: NewConvention("Sales", "new_amount", "Buyer", "Seller"));
            var bob = AddSigner(id, "Bob", 4);
            var carol = AddSigner(id, "Carol", 7);

            // Switching to a convention with one label and one field is expected to replace the
            // old labels and references completely, not merge with them.
            Service.Update(new esl_package { Id = id, esl_conventionId = new EntityReference("esl_convention", NewConvention("Lease", "new_rent", "Tenant")) });

            Assert.Equal(new[] { "Tenant" }, Names<esl_signerlabel>("esl_packageid", id));
            Assert.Equal(new[] { "new_rent" }, Names<esl_fieldreference>("esl_packageid", id));
            // After the owner at 1, the signers at 4 and 7 are expected to close up to 2 and 3.
            Assert.Equal(new[] { 2, 3 }, new[] { bob, carol }.Select(s => Get<esl_signer>(s).esl_signingorder.Value));
        }

        [Fact]
        public void LookupChangeUnlinksTheOldRecordAndLinksTheNewOne()
        {
            Org.AddRelationship("new_contact_package", "contact", "esl_package", "new_contactid");
            Org.AddRelationship("new_lead_package", "lead", "esl_package", "new_leadid");
            var jane = Service.Create(new Contact { FirstName = "Jane", LastName = "Doe" });
            var lee = Service.Create(new Lead { FirstName = "Lee", LastName = "Lewis" });
            var id = Service.Create(new esl_package { esl_name = "Lease", ["new_contactid"] = new EntityReference("contact", jane) });

            // Only the lookup text fields change, naming a lead by type, name and id string. The
            // package is expected to clear new_contactid and set new_leadid from them.
            Service.Update(new esl_package { Id = id, esl_lookupentitytype = "lead", esl_lookuprecordname = "Lee Lewis", esl_loopkuprecordguid = lee.ToString() });

            var package = Get<esl_package>(id);
            Assert.False(package.Contains("new_contactid"));
            Assert.Equal(lee, package.GetAttributeValue<EntityReference>("new_leadid")?.Id);
        }

        [Fact]
        public void PackageStateCascadesToItsSignersAndDocuments()
        {
            var id = NewPackage();
            AddSigner(id, "Bob", 2);

            // Setting the package to state 1 (Inactive) is expected to deactivate every signer and
            // document, and the later change to state 0 (Draft) to reactivate them.
            SetState("esl_package", id, 1, (int)esl_package_statuscode.Inactive);
            Assert.All(List<esl_signer>("esl_packageid", id), s => Assert.Equal(esl_signerState.Inactive, s.statecode));
            Assert.All(List<esl_document>("esl_packageid", id), d => Assert.Equal(esl_documentState.Inactive, d.statecode));

            SetState("esl_package", id, 0, (int)esl_package_statuscode.Draft);
            Assert.All(List<esl_signer>("esl_packageid", id), s => Assert.Equal(esl_signerState.Active, s.statecode));
            Assert.All(List<esl_document>("esl_packageid", id), d => Assert.Equal(esl_documentState.Active, d.statecode));
        }

        [Fact]
        public void OnlyADraftOrTrashedPackageCanBeDeletedAndItIsDeletedInEsl()
        {
            var id = NewPackage();
            // CreatePackage moves the package out of Draft, so the first delete must be refused.
            Command("CreatePackage", id);
            var webId = Get<esl_package>(id).esl_webpackageid;

            Assert.StartsWith("Only a package in Draft or Trashed status can be deleted.", Refused(() => Service.Delete("esl_package", id)));
            // Trashing makes the package deletable, and deleting it must also remove the ESL
            // package, which Esl then reports as a KeyNotFoundException.
            Command("TrashPackage", id);
            Service.Delete("esl_package", id);

            Assert.Empty(List<esl_package>());
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => Esl(webId));
        }

        [Fact]
        public void PackageCommandsMoveThePackageThroughEslAndCrm()
        {
            var id = NewPackage();

            // CreatePackage returns a designer URL whose query names the new ESL package id.
            var designer = Command("CreatePackage", id);
            var webId = Get<esl_package>(id).esl_webpackageid;
            Assert.Matches($"^designer\\?token=\\w+&package={webId}$", designer);
            AssertStatus(id, esl_package_statuscode.Prepared, esl_packageState.Active, DocumentPackageStatus.DRAFT);
            var esl = Esl(webId);
            Assert.Equal(("Sales contract", "ada@example.com"), (esl.Name, esl.Signers.Single().Email));
            // A fresh client built on the account's API URL downloads the single document, and the
            // bytes must equal the Pdf content.
            Assert.Equal(Pdf, new EslClient("a2V5", Get<esl_account>(AccountId).esl_apiurl).DownloadDocument(esl.Id, esl.Documents.Single().Id));

            // A signer and a document added after preparation must reach ESL when the package is
            // sent.
            AddSigner(id, "Bob", 2);
            AddDocument(id, "terms.pdf", 2);
            Assert.Equal("PackageSent", Command("SendPackage", id));
            AssertStatus(id, esl_package_statuscode.Sent, esl_packageState.Completed, DocumentPackageStatus.SENT);
            esl = Esl(webId);
            Assert.Equal(new[] { "ada@example.com", "bob@example.com" }, esl.Signers.Select(s => s.Email));
            // ESL document names drop the .pdf extension, for example terms.pdf becomes terms.
            Assert.Equal(new[] { "contract", "terms" }, esl.Documents.Select(d => d.Name));

            Assert.Matches($"^sign\\?token=\\w+&package={webId}$", Command("StartSigning", id));

            // Deactivating a sent package returns it to Prepared in CRM and DRAFT in ESL.
            Assert.Equal("PackageDeactivated", Command("DeactivatePackage", id));
            AssertStatus(id, esl_package_statuscode.Prepared, esl_packageState.Active, DocumentPackageStatus.DRAFT);

            Assert.Equal("PackageArchived", Command("ArchivePackage", id));
            AssertStatus(id, esl_package_statuscode.Archived, esl_packageState.Completed, DocumentPackageStatus.ARCHIVED);

            // Restoring an archived package goes back to Draft rather than to its earlier Prepared
            // status.
            Assert.Equal("PackageRestored", Command("RestorePackage", id));
            AssertStatus(id, esl_package_statuscode.Draft, esl_packageState.Active, DocumentPackageStatus.DRAFT);

            Assert.Equal("PackageTrashed", Command("TrashPackage", id));
            AssertStatus(id, esl_package_statuscode.Trashed, esl_packageState.Completed, DocumentPackageStatus.TRASHED);
        }
    }
}

/*
 * Tests the rules on package and template children, that is signers and documents. It covers the
 * move, delete and reorder commands, signer details copied from a linked contact, lead or user,
 * and signing-status text with the package summary. It also covers signer labels being taken and
 * freed, delete guards with renumbering, and the file-type check on document notes. The helpers
 * work together: OrderField picks the order column from the child entity name, NewChild creates a
 * child linked through the parent name plus "id", and Orders reads all children back as
 * name-and-order pairs sorted by order.
 */
using System;
using System.Linq;
using Microsoft.Xrm.Sdk;
using Microsoft.Xrm.Sdk.Query;
using renmeRia.Connector.Data;
using Xunit;

namespace renmeRia.Tests
{
    public class SignerDocumentJobTests : PackageTest
    {
        /// <summary>
        /// Entity names ending in "signer" (esl_signer, esl_templatesigner) keep their position in
        /// esl_signingorder, and every other child keeps it in esl_documentorder.
        /// </summary>
        static string OrderField(string child) => child.EndsWith("signer") ? "esl_signingorder" : "esl_documentorder";

        /// <summary>
        /// The lookup column is the parent entity name plus "id", so a package parent gives
        /// esl_packageid.
        /// </summary>
        Guid NewChild(string parent, Guid parentId, string child, string name, int order) =>
            Service.Create(new Entity(child) { [parent + "id"] = new EntityReference(parent, parentId), ["esl_name"] = name, [OrderField(child)] = order });

        /// <summary>The children's names with their order, in that order: "A1,B2".</summary>
        string Orders(string parent, Guid parentId, string child)
        {
            var query = new QueryExpression(child) { ColumnSet = new ColumnSet(true) };
            query.Criteria.AddCondition(parent + "id", ConditionOperator.Equal, parentId);
            // GetAttributeValue<int> gives 0 for a missing order, so such a child would sort first
            // as "X0"; children B with order 2 and A with order 1 read back as "A1,B2".
            return string.Join(",", Service.RetrieveMultiple(query).Entities.Select(e => (e.GetAttributeValue<string>("esl_name"), e.GetAttributeValue<int>(OrderField(child))))
                .OrderBy(e => e.Item2).Select(e => e.Item1 + e.Item2));
        }

        /// <summary>
        /// Templates have no reorder command, so their rows pass null and stop before that step.
        /// </summary>
        [Theory]
        [InlineData("esl_package", "esl_signer", "MoveSignerUp", "MoveSignerDown", "DeletePackageSigner", "ReorderChildren")]
        [InlineData("esl_package", "esl_document", "MoveDocumentUp", "MoveDocumentDown", "DeletePackageDocument", "ReorderPackageDocuments")]
        [InlineData("esl_template", "esl_templatesigner", "MoveTemplateSignerUp", "MoveTemplateSignerDown", "DeleteTemplateSigner", null)]
        [InlineData("esl_template", "esl_templatedocument", "MoveTemplateDocumentUp", "MoveTemplateDocumentDown", "DeleteTemplateDocument", null)]
        public void OrderCommandsMoveDeleteAndReorderChildren(string parent, string child, string up, string down, string delete, string reorder)
        {
            var id = Service.Create(new Entity(parent) { ["esl_name"] = "Contract" });
            // The owner signer (order 1) is A for the signer lists.
            var a = child.EndsWith("signer") ? Service.RetrieveMultiple(new QueryByAttribute(child) { Attributes = { parent + "id" }, Values = { id } }).Entities.Single().Id : NewChild(parent, id, child, "A", 1);
            // Renaming the existing signer makes it read as A in the order strings.
            Service.Update(new Entity(child, a) { ["esl_name"] = "A" });
            NewChild(parent, id, child, "B", 2);
            var c = NewChild(parent, id, child, "C", 3);

            // Moving A (order 1) down swaps it with B (order 2), turning A1,B2,C3 into B1,A2,C3.
            Assert.Equal("OK", Command(down, id, a));
            Assert.Equal("B1,A2,C3", Orders(parent, id, child));
            // Moving C (order 3) up swaps it with A (order 2), giving B1,C2,A3.
            Assert.Equal("OK", Command(up, id, c));
            Assert.Equal("B1,C2,A3", Orders(parent, id, child));
            // Deleting C from position 2 moves A from 3 up to 2.
            Assert.Equal("OK", Command(delete, id, c));
            Assert.Equal("B1,A2", Orders(parent, id, child));
            if (reorder == null) return;
            // D gets a gap order of 9. The reorder command, sent with Guid.Empty as its child,
            // renumbers the children 1..n keeping their relative order, so D9 becomes D3.
            NewChild(parent, id, child, "D", 9);
            Assert.Equal("OK", Command(reorder, id, Guid.Empty));
            Assert.Equal("B1,A2,D3", Orders(parent, id, child));
        }

        /// <summary>
        /// Each row gives the entity, the signer's lookup to it, the entity's email column
        /// (systemuser uses internalemailaddress) and the expected signer type.
        /// </summary>
        [Theory]
        [InlineData("contact", "esl_contactid", "emailaddress1", esl_signertype.Contact)]
        [InlineData("lead", "esl_leadid", "emailaddress1", esl_signertype.Lead)]
        [InlineData("systemuser", "esl_userid", "internalemailaddress", esl_signertype.User)]
        public void SignerPickedFromARecordTakesItsNamesAndEmail(string entity, string lookup, string email, esl_signertype type)
        {
            var person = Service.Create(new Entity(entity) { ["firstname"] = "Jane", ["lastname"] = "Doe", [email] = "jane@example.com" });
            // Only the lookup is set, so the names, email and type read back below must have been
            // filled in from the linked record.
            var id = Service.Create(new esl_signer { esl_packageId = new EntityReference("esl_package", NewPackage()), [lookup] = new EntityReference(entity, person) });

            var signer = Get<esl_signer>(id);
            Assert.Equal(("Jane", "Doe", "jane@example.com", (int)type), (signer.esl_firstname, signer.esl_lastname, signer.esl_emailaddress, signer.esl_signertype.Value));
        }

        [Fact]
        public void SigningStatusGetsItsTextAndAFinalStatusSummarizesThePackage()
        {
            var id = NewPackage();
            // Bob and Carol follow the signer NewPackage creates, at orders 2 and 3.
            var bob = AddSigner(id, "Bob", 2);
            var carol = AddSigner(id, "Carol", 3);

            Service.Update(new esl_signer { Id = bob, esl_signingstatus = new OptionSetValue((int)SignerSigningStatus.SigningInProgress) });
            Assert.Equal("Signing in progress", Get<esl_signer>(bob).esl_signerstatus);
            // Carol is marked as not required before Bob completes, so she already has her final
            // text when the summary is checked.
            Service.Update(new esl_signer { Id = carol, esl_signingstatus = new OptionSetValue((int)SignerSigningStatus.SignatureNotRequired) });
            Service.Update(new esl_signer { Id = bob, esl_signingstatus = new OptionSetValue((int)SignerSigningStatus.Completed) });

            // Only the prefix is checked because the Completed text carries a date after it; the
            // summary line below reuses Bob's full text as read back.
            Assert.StartsWith("Completed on ", Get<esl_signer>(bob).esl_signerstatus);
            var package = Get<esl_package>(id);
            // Splitting on both CR and LF with empty entries dropped accepts either line ending.
            var lines = package.esl_statusdetails.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            // Lines follow signing order, and the first signer has no status text after the dash.
            Assert.Equal(new[] { "Ada Admin - ", "Bob Signer - " + Get<esl_signer>(bob).esl_signerstatus, "Carol Signer - Signature not required" }, lines);
            // Bob is the only signer set to Completed, which gives the 1 in "1 of 2".
            Assert.Equal("1 of 2", package.esl_completedsignercount);
        }

        [Fact]
        public void ChangingASignersLabelFreesTheOldLabelAndTakesTheNewOne()
        {
            // The convention defines two labels; the package gets one label record per name,
            // mapped here from name to id.
            var id = NewPackage(convention: NewConvention("Sales", "new_amount", "Buyer", "Seller"));
            var labels = List<esl_signerlabel>("esl_packageid", id).ToDictionary(l => l.esl_name, l => l.Id);
            var bob = AddSigner(id, "Bob", 2);

            // A label taken by a signer becomes inactive.
            Service.Update(new esl_signer { Id = bob, esl_signerlabelId = new EntityReference("esl_signerlabel", labels["Buyer"]) });
            Assert.Equal(esl_signerlabelState.Inactive, Get<esl_signerlabel>(labels["Buyer"]).statecode);
            Service.Update(new esl_signer { Id = bob, esl_signerlabelId = new EntityReference("esl_signerlabel", labels["Seller"]) });

            // Moving Bob to Seller reactivates Buyer and deactivates Seller.
            Assert.Equal(esl_signerlabelState.Active, Get<esl_signerlabel>(labels["Buyer"]).statecode);
            Assert.Equal(esl_signerlabelState.Inactive, Get<esl_signerlabel>(labels["Seller"]).statecode);
        }

        [Fact]
        public void SignerDeleteIsRefusedForTheOwnerAndAnInactiveSignerAndRenumbersTheRest()
        {
            var id = NewPackage();
            // Right after NewPackage, the package's only signer is the owner.
            var owner = List<esl_signer>("esl_packageid", id).Single().Id;
            var bob = AddSigner(id, "Bob", 2);
            var carol = AddSigner(id, "Carol", 3);
            // Carol is set to state 1 with status 2, which the delete guard refuses.
            SetState("esl_signer", carol, 1, 2);

            Assert.StartsWith("Cannot delete the package owner", Refused(() => Service.Delete("esl_signer", owner)));
            Assert.StartsWith("Signer delete aborted because status does not allow it.", Refused(() => Service.Delete("esl_signer", carol)));
            // Deleting Bob at order 2 moves Carol from 3 to 2 even though she is inactive, and the
            // owner keeps 1.
            Service.Delete("esl_signer", bob);

            Assert.Equal(new[] { 1, 2 }, new[] { owner, carol }.Select(s => Get<esl_signer>(s).esl_signingorder.Value));
        }

        [Fact]
        public void DocumentDeleteIsRefusedWhenInactiveAndRenumbersTheRest()
        {
            var id = NewPackage();
            // NewPackage already holds one document, so these two take orders 2 and 3.
            var terms = AddDocument(id, "terms.pdf", 2);
            var annex = AddDocument(id, "annex.pdf", 3);
            SetState("esl_document", annex, 1, 2);

            // The annex is refused for being inactive, yet it is still renumbered below.
            Assert.StartsWith("Document delete aborted because status does not allow it.", Refused(() => Service.Delete("esl_document", annex)));
            Service.Delete("esl_document", terms);

            Assert.Equal(2, Get<esl_document>(annex).esl_documentorder);
        }

        [Fact]
        public void DocumentNoteMustHoldAnAcceptedFileType()
        {
            var document = List<esl_document>("esl_packageid", NewPackage()).Single().Id;
            // Each note holds the PDF bytes whatever its file name, so only the file name decides
            // whether it is accepted.
            Annotation Note(string file) => new Annotation { ObjectId = new EntityReference("esl_document", document), ObjectTypeCode = "esl_document", FileName = file, IsDocument = true, DocumentBody = Convert.ToBase64String(Pdf) };

            Assert.StartsWith("Only files of type (.pdf,.docx) are allowed.", Refused(() => Service.Create(Note("tool.exe"))));
            // An upper-case .PDF is accepted, so the extension check ignores case.
            Service.Create(Note("SCAN.PDF"));

            // Two notes are expected after one refused create and one accepted create.
            Assert.Equal(2, List<Annotation>("objectid", document).Count);
        }
    }
}

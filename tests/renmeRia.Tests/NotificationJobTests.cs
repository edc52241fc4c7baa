/*
 * Tests the notification plug-in. Creating an esl_renmerianotification with a package's web id, an
 * event name and an optional session moves the package's state and status, changes the session's
 * signer, and fills esl_processed and esl_message. Packages are first built through CrmTest, then
 * created and sent in ESL by commands. One test covers the counts and details that activation
 * writes. Another shows that updating a notification reprocesses it only on "$replay".
 */
using System;
using System.Linq;
using Microsoft.Xrm.Sdk;
using renmeRia.Connector.Data;
using Xunit;

namespace renmeRia.Tests
{
    public class NotificationJobTests : CrmTest
    {
        /// <summary>
        /// Zero cast to the enum, used to mean the signer's status should not change.
        /// </summary>
        const esl_signer_esl_signingstatus None = 0;
        /// <summary>
        /// The esl_processed text after a successful run.
        /// </summary>
        const string Processed = "Notification processed successfully!";

        /// <summary>Writes an ESL event as the event receiver does and answers the notification after the plug-in ran.</summary>
        esl_renmerianotification Notify(Guid package, string status, string session = null) =>
            Get<esl_renmerianotification>(Service.Create(new esl_renmerianotification
            {
                esl_packageid = Get<esl_package>(package).esl_webpackageid, esl_status = status, esl_session = session
            }));

        (int, int) Status(Guid package)
        {
            // Answers the (statecode, statuscode) pair, so one assertion checks both.
            var p = Get<esl_package>(package);
            return (p.GetAttributeValue<OptionSetValue>("statecode").Value, p.statuscode.Value);
        }

        Guid SentPackage()
        {
            var package = NewPackage();
            // CreatePackage runs before SendPackage, and by then the package has the web id that
            // Notify reads.
            Command("CreatePackage", package);
            Command("SendPackage", package);
            return package;
        }

        /// <summary>
        /// Each row gives the event, the expected state, the status, the signer status and the
        /// processed text. The lowercase "package_decline" shows that names match in any case. An
        /// unknown name leaves the package Sent yet counts as processed, while "123" fails.
        /// </summary>
        [Theory]
        [InlineData("PACKAGE_ARCHIVE", 1, esl_package_statuscode.Archived, None, Processed)]
        [InlineData("PACKAGE_TRASH", 1, esl_package_statuscode.Trashed, None, Processed)]
        [InlineData("PACKAGE_COMPLETE", 1, esl_package_statuscode.PendingDownload, None, Processed)]
        [InlineData("PACKAGE_EXPIRE", 0, esl_package_statuscode.Expired, None, Processed)]
        [InlineData("PACKAGE_DEACTIVATE", 0, esl_package_statuscode.Prepared, None, Processed)]
        [InlineData("PACKAGE_OPT_OUT", 0, esl_package_statuscode.OptedOut, esl_signer_esl_signingstatus.Optedout, Processed)]
        [InlineData("package_decline", 0, esl_package_statuscode.Declined, esl_signer_esl_signingstatus.Declined, Processed)]
        [InlineData("SIGNER_COMPLETE", 1, esl_package_statuscode.Sent, esl_signer_esl_signingstatus.Completed, Processed)]
        [InlineData("PACKAGE_UNHEARD_OF", 1, esl_package_statuscode.Sent, None, Processed)]
        [InlineData("123", 1, esl_package_statuscode.Sent, None, "Failed")]
        public void AnEslEventMovesThePackageAndTheSessionsSigner(string eventName, int state, esl_package_statuscode status, esl_signer_esl_signingstatus signerStatus, string processed)
        {
            var package = SentPackage();
            // A workflow record with this name exists before the event, for every row.
            Service.Create(new Entity("workflow") { ["name"] = "PackagePostCompleteWorkflow" });
            // The sent package has one signer, the owner, whose ESL signer id serves as the
            // session.
            var owner = List<esl_signer>("esl_packageid", package).Single();
            var notification = Notify(package, eventName, owner.esl_eslsignerid);

            Assert.Equal((state, (int)status), Status(package));
            // When None, the signer's status must equal what it was before the event.
            Assert.Equal(signerStatus == None ? owner.esl_signingstatus?.Value : (int)signerStatus, Get<esl_signer>(owner.Id).esl_signingstatus?.Value);
            Assert.Equal((processed, package), (notification.esl_processed, notification.esl_Package.Id));
            // esl_message contains "[status]" exactly when processing failed.
            Assert.Equal(processed == "Failed", notification.esl_message?.Contains("[status]") == true);
        }

        [Fact]
        public void ActivateMarksSignersWithASignatureInEslAsToSignAndTheOthersAsNotRequired()
        {
            var convention = Service.Create(new esl_convention { esl_name = "Sales convention" });
            Service.Create(new esl_signerlabel
            {
                esl_name = "Buyer", esl_conventionId = new EntityReference("esl_convention", convention),
                esl_texttagtype = new OptionSetValue(859300002), esl_signaturecapture = true
            });
            var package = NewPackage(convention: convention);
            // The package is set to prepare with text tags before CreatePackage.
            Service.Update(new esl_package { Id = package, esl_autopreparewithtexttags = true });
            var buyer = Service.Create(new esl_signer
            {
                esl_packageId = new EntityReference("esl_package", package), esl_firstname = "Jane", esl_lastname = "Doe", esl_emailaddress = "jane@example.com",
                esl_signingorder = 2, esl_signertype = new OptionSetValue((int)esl_signertype.SomeoneIInvite), esl_authenticationmethod = new OptionSetValue((int)esl_authenticationmethod.Email),
                esl_signerlabelId = List<esl_signerlabel>("esl_packageid", package).Single().ToEntityReference()
            });
            Command("CreatePackage", package);
            // After CreatePackage, only the invited signer has a signature in ESL; the owner has
            // none.
            Assert.Equal(new[] { "jane@example.com" }, Esl(Get<esl_package>(package).esl_webpackageid).Documents.SelectMany(d => d.Signatures).Select(s => s.SignerEmail));

            // PACKAGE_ACTIVATE is sent with no session, so no single signer is targeted.
            Assert.Equal(Processed, Notify(package, "PACKAGE_ACTIVATE").esl_processed);

            var p = Get<esl_package>(package);
            Assert.Equal((1, (int)esl_package_statuscode.Sent), Status(package));
            // "0 of 1": only one signer counts here, since the owner is shown as not required to
            // sign.
            Assert.Equal("0 of 1", p.esl_completedsignercount);
            // One line per signer; splitting on CR and LF and dropping empty entries copes with
            // either line ending.
            Assert.Equal(new[] { "Ada Admin - Signature not required", "Jane Doe - No action taken" }, p.esl_statusdetails.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            var owner = List<esl_signer>("esl_packageid", package).Single(s => s.Id != buyer);
            // The owner ends as Emailsent and the invited signer as Noactiontaken.
            Assert.Equal(((int)esl_signer_esl_signingstatus.Emailsent, (int)esl_signer_esl_signingstatus.Noactiontaken),
                (owner.esl_signingstatus.Value, Get<esl_signer>(buyer).esl_signingstatus.Value));
        }

        [Fact]
        public void ANotificationIsReprocessedOnlyWhenItsMessageAsksForAReplay()
        {
            var package = SentPackage();
            var notification = Notify(package, "PACKAGE_EXPIRE").Id;
            // PACKAGE_EXPIRE moved the package to state 0; setting it back to Sent makes the
            // replay's effect visible.
            SetState("esl_package", package, 1, (int)esl_package_statuscode.Sent);

            // Any message other than "$replay", null included, leaves the package where it is.
            Service.Update(new esl_renmerianotification { Id = notification, esl_message = "checked" });
            Assert.Equal((1, (int)esl_package_statuscode.Sent), Status(package));
            Service.Update(new esl_renmerianotification { Id = notification, esl_message = null });
            Assert.Equal((1, (int)esl_package_statuscode.Sent), Status(package));

            // "$replay" runs the stored event again and rewrites the message to start with
            // "Replayed on ".
            Service.Update(new esl_renmerianotification { Id = notification, esl_message = "$replay" });
            Assert.Equal((0, (int)esl_package_statuscode.Expired), Status(package));
            var replayed = Get<esl_renmerianotification>(notification);
            Assert.Equal(Processed, replayed.esl_processed);
            Assert.StartsWith("Replayed on ", replayed.esl_message);
        }
    }
}

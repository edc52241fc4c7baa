/*
 * Checks how PluginBase reports failures. A rule refusal shows only its message and a newline. An
 * unexpected exception shows its message, step, stack and trace with no angle brackets, and
 * nothing is saved. CheckForErrorMessageAndTechDetail splits ESL error text into a message, a
 * detail and "Error".
 */
using System;
using System.Linq;
using renmeRia.Connector.Data;
using renmeRia.Crm.Plugins;
using Xunit;

namespace renmeRia.Tests
{
    public class PluginBaseRuleTests : CrmTest
    {
        [Fact]
        public void ARefusalShowsItsBareMessage()
        {
            var owner = List<esl_signer>("esl_packageid", NewPackage()).Single();
            Assert.Equal("Cannot delete the package owner" + Environment.NewLine, Refused(() => Service.Delete("esl_signer", owner.Id)));
        }

        [Fact]
        public void AnUnexpectedFailureShowsTheMessageTheStepTheStackAndTheTraceWithoutAngleBrackets()
        {
            // Renaming English leaves the template step's lookup empty, which raises LINQ's
            // "Sequence contains no elements".
            Service.Update(new esl_language { Id = List<esl_language>("esl_name", "English").Single().Id, esl_name = "Englisch" });
            var message = Refused(() => Service.Create(new esl_template { esl_name = "NDA template" }));
            Assert.StartsWith("Sequence contains no elements// esl_template Create 40|", message);
            Assert.Contains("Before - TemplatePlugin.ExecutePostCreate __ esl_template", message);
            Assert.EndsWith("// Error", message);
            Assert.DoesNotContain("<", message);
            Assert.DoesNotContain(">", message);
            // The failed create must leave no template behind.
            Assert.Empty(List<esl_template>());
        }

        sealed class ErrorText : PluginBase
        {
            /// <summary>
            /// Exposes the protected method so the test can call it directly.
            /// </summary>
            public string[] Of(string error) => CheckForErrorMessageAndTechDetail(error);
        }

        /// <summary>An ESL server error carries its details as JSON after "Optional details:".</summary>
        [Theory]
        [InlineData("error.internal.default", "Unexpected", "Response: 500 from the server", "The e-signature service had an internal error. Please try again later.", "500 from the server")]
        [InlineData("error.validation.email", "The signer email is invalid.", "Bad email", "The signer email is invalid.", "Bad email")]
        public void AnEslErrorShowsItsMessageAndTechnicalDetail(string key, string text, string technical, string message, string detail)
        {
            var json = Newtonsoft.Json.JsonConvert.SerializeObject(new { messageKey = key, message = text, technical, code = 400 });
            var error = $"Could not send the package. Exception: HTTP POST on URI http://esl.test/api/packages.\r\nOptional details: {json}\r\n";
            Assert.Equal(new[] { message, detail, "Error" }, new ErrorText().Of(error));
            // Without a messageKey field, the whole text comes back with an empty detail.
            var plain = error.Replace("messageKey", "key");
            Assert.Equal(new[] { plain, "", "Error" }, new ErrorText().Of(plain));
        }
    }
}

/*
 * Tests what saving the account and two account commands do. They check the seeded language, the
 * activated default convention with its ten labels and their tags, the validation command's reply
 * before and after the API URL changes, and SetCallbackURL's replies together with the HTTP calls
 * the HttpStandIns program logs. Every test relies on CrmTest's constructor having saved the
 * account already. The callback test points the account at a helper process on free ports, kills
 * it, and then reads its standard output to check the calls it recorded.
 */
using System.IO;
using System.Linq;
using renmeRia.Connector.Data;
using Xunit;

namespace renmeRia.Tests
{
    public class AccountJobTests : CrmTest
    {
        [Fact]
        public void SavingTheAccountSeedsEnglishAndTheActivatedDefaultConvention()
        {
            // The constructor's save seeded these records, so the test only reads them back.
            Assert.Equal("en-US", List<esl_language>("esl_name", "English").Single().esl_value);
            var convention = List<esl_convention>("esl_name", "DefaultConvention").Single();
            Assert.Equal((int)esl_convention_statuscode.Activated, convention.statuscode.Value);
            var labels = List<esl_signerlabel>("esl_conventionid", convention.Id);
            // Labels come back in no set order, so they are sorted by the number after the seven
            // characters of "Signer ". For example, "Signer 10" then sorts after "Signer 9" rather
            // than after "Signer 1", as plain string order would put it.
            Assert.Equal(Enumerable.Range(1, 10).Select(i => "Signer " + i), labels.Select(l => l.esl_name).OrderBy(n => int.Parse(n.Substring(7))));
            // Each seeded label carries exactly one text tag, and every label stays inactive even
            // though its convention is activated.
            Assert.All(labels, l => Assert.Single(List<esl_texttag>("esl_signerlabelid", l.Id)));
            Assert.All(labels, l => Assert.Equal(esl_signerlabelState.Inactive, l.statecode));
        }

        [Fact]
        public void ValidateAccountSettingsAnswersWhetherEslTakesTheSettings()
        {
            // The expected reply ends with the SDK assembly's version and the account's current
            // API URL, so both are read here rather than written out.
            var version = typeof(Ralnevio.ESL.SDK.EslClient).Assembly.GetName().Version;
            Assert.EndsWith($"Configuration settings are valid: {version}    ({Get<esl_account>(AccountId).esl_apiurl})", Command("ValidateAccountSettings"));

            // A URL with no scheme makes validation fail, and the reply carries the API key
            // prompt.
            Service.Update(new esl_account { Id = AccountId, esl_apiurl = "esl.test/api" });
            Assert.Contains("Configuration settings are not correct. Please check your API Key: ", Command("ValidateAccountSettings"));
        }

        [Fact]
        public void SetCallbackUrlRegistersEslEventsWithoutClientIdAndTheConnectorsCallbackWithOne()
        {
            // The account has no client id yet, so the command answers a fixed text and reaches no
            // server.
            Assert.Equal("renmeRia Notification Service : callback URL has been set (Clientid empty)", Command("SetCallbackURL", "http://127.0.0.1:9/PostESLEvent"));

            // Both ports go to the helper, in the order spPort then eslPort, so the test knows
            // where ESL calls land.
            int eslPort = FreePort(), spPort = FreePort();
            var standIns = Start("HttpStandIns", $"{spPort} {eslPort} \"{Path.GetTempPath()}\" crm secret");
            string output;
            try
            {
                // Once a client id is set, the command answers a login URL. The doubled braces in
                // the interpolated string leave the {redirectUri} placeholder in it literally.
                Service.Update(new esl_account { Id = AccountId, esl_apiurl = $"http://127.0.0.1:{eslPort}/api", esl_clientid = "crm-client-1" });
                var login = $"http://127.0.0.1:{eslPort}/connectors/api/v2/authorization/oauth2/dynamicscrm/login/renmeria/?redirect_uri={{redirectUri}}&client_id=crm-client-1";
                Assert.Equal(login, Command("SetCallbackURL", "unused", null, "http://127.0.0.1:9/PostESLEvent"));
                // This second call with a new URL produces the logged POST answered 304 and then
                // the PUT (calls[1] and calls[2]).
                Assert.Equal(login, Command("SetCallbackURL", "unused", null, "http://127.0.0.1:9/Events"));

                // ESL's error answer and the URL reach the response.
                Service.Update(new esl_account { Id = AccountId, esl_apiurl = $"http://127.0.0.1:{eslPort}/esl" });
                // Under the /esl base path the helper answers 404, and the reply joins the error
                // text to the URL it called.
                Assert.Equal($"error: The remote server returned an error: (404) Not Found. http://127.0.0.1:{eslPort}/esl/v2/configuration/dynamicscrm/renmeria",
                    Command("SetCallbackURL", "unused", null, "http://127.0.0.1:9/Events"));
            }
            finally
            {
                // Kill runs in finally so the helper stops even when an assertion fails. ReadToEnd
                // comes after WaitForExit, so it returns everything the process wrote.
                standIns.Kill();
                standIns.WaitForExit();
                output = standIns.StandardOutput.ReadToEnd();
            }
            // So do a connection that fails and the URL.
            Service.Update(new esl_account { Id = AccountId, esl_apiurl = $"http://127.0.0.1:{eslPort}/api" });
            // With the helper gone, the same port refuses the connection, and the reply still ends
            // with the URL that was tried.
            var refused = Command("SetCallbackURL", "unused", null, "http://127.0.0.1:9/Events");
            Assert.StartsWith("error: ", refused);
            Assert.EndsWith($" http://127.0.0.1:{eslPort}/connectors/api/v2/configuration/dynamicscrm/renmeria", refused);
            // Only lines starting with "ESL " count as calls; any other output from the helper is
            // ignored.
            var calls = output.Split('\n').Where(l => l.StartsWith("ESL ")).ToList();
            // The commands at 74, 75 and 79 produce four logged calls, and only the first three
            // are checked in detail.
            Assert.Equal(4, calls.Count);
            Assert.StartsWith("ESL POST /connectors/api/v2/configuration/dynamicscrm/renmeria -> 200 stored for renmeria", calls[0]);
            Assert.Contains("\"url\":\"http://127.0.0.1:9/PostESLEvent\"", calls[0]);
            Assert.StartsWith("ESL POST /connectors/api/v2/configuration/dynamicscrm/renmeria -> 304", calls[1]);
            Assert.StartsWith("ESL PUT /connectors/api/v2/configuration/dynamicscrm/renmeria -> 200 replaced for renmeria", calls[2]);
            Assert.Contains("\"url\":\"http://127.0.0.1:9/Events\"", calls[2]);
        }
    }
}

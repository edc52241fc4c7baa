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
            Assert.Equal("en-US", List<esl_language>("esl_name", "English").Single().esl_value);
            var convention = List<esl_convention>("esl_name", "DefaultConvention").Single();
            Assert.Equal((int)esl_convention_statuscode.Activated, convention.statuscode.Value);
            var labels = List<esl_signerlabel>("esl_conventionid", convention.Id);
            Assert.Equal(Enumerable.Range(1, 10).Select(i => "Signer " + i), labels.Select(l => l.esl_name).OrderBy(n => int.Parse(n.Substring(7))));
            Assert.All(labels, l => Assert.Single(List<esl_texttag>("esl_signerlabelid", l.Id)));
            Assert.All(labels, l => Assert.Equal(esl_signerlabelState.Inactive, l.statecode));
        }
    }
}

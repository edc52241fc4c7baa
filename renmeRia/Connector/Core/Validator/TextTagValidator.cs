using System.Collections.Generic;
using System.Linq;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;
using Unity;

namespace renmeRia.Connector.Core.Validator
{
    /// <summary>
    /// Reports a text-tag name that is used more than once among the injected siblings, once per
    /// name.
    /// </summary>
    public class TextTagValidator : IValidator<esl_texttag>
    {
        [Dependency]
        public IEnumerable<esl_texttag> Sibblings { get; set; } = new List<esl_texttag>();

        public void Validate(esl_texttag target, IDictionary<string, string> results)
        {
            if (Sibblings?.Count(t1 => t1.esl_name == target.esl_name) > 1)
            {
                var message = "ERR163".GetMessage(target.esl_name);
                if (!results.Values.Contains(message)) results.AppendMessage("ERR163", message);
            }
        }
    }
}

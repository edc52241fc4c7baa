/*
 * Validates a signer label and each of its text tags, reporting a label with no tags and a name
 * that repeats among the injected Sibblings labels. Before each tag is validated, its Label is set
 * to the current label, so the text-tag validator can read its parent.
 */
using System.Collections.Generic;
using System.Linq;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;
using Unity;

namespace renmeRia.Connector.Core.Validator
{
    public class SignerLabelValidator : IValidator<esl_signerlabel>
    {
        [Dependency]
        public IEnumerable<esl_signerlabel> Sibblings { get; set; } = new List<esl_signerlabel>();

        private readonly IValidator<esl_texttag> _childValidator;

        public SignerLabelValidator(IValidator<esl_texttag> childValidator)
        {
            _childValidator = childValidator;
        }

        public void Validate(esl_signerlabel target, IDictionary<string, string> results)
        {
            var tags = target.Tags.ToList();
            if (!tags.Any())
                results.AppendMessage("ERR155", "ERR155".GetMessage(target.esl_name));
            // Sibblings includes this label itself, so a count above 1 means a duplicate.
            // AddMessage keeps only one ERR162 text per name even when every duplicate label is
            // validated.
            if (Sibblings?.Count(t1 => t1.esl_name == target.esl_name) > 1)
            {
                
                var message = "ERR162".GetMessage(target.esl_name);
                AddMessage(results, "ERR162", message);
            }
            foreach (var tag in tags)
            {
                tag.Label = target;
                _childValidator.Validate(tag, results);
            }
            
        }

        public void AddMessage(IDictionary<string, string> results, string code, string message)
        {
            if (!results.Values.Contains(message)) results.AppendMessage(code, message);
        }
    }
}

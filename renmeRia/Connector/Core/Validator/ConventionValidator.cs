using System.Collections.Generic;
using System.Linq;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Data;

namespace renmeRia.Connector.Core.Validator
{
    /// <summary>
    /// Checks a convention: it must have at least one signer label, each label is checked, and
    /// field references are checked for duplicates.
    /// </summary>
    public class ConventionValidator : IValidator<esl_convention>
    {
        private readonly IValidator<esl_signerlabel> _child0Validator;
        private readonly IValidator<esl_fieldreference> _child1Validator;

        public ConventionValidator(IValidator<esl_signerlabel> child0Validator,
            IValidator<esl_fieldreference> child1Validator)
        {
            _child0Validator = child0Validator;
            _child1Validator = child1Validator;
        }

        public void Validate(esl_convention convention, IDictionary<string, string> results)
        {
            var labels = convention.Labels.ToList();
            if (!labels.Any()) results.AppendMessage("ERR167");
            foreach (var label in labels)
            {
                _child0Validator.Validate(label, results);
            }
            // Passing null is enough because the field reference validator only looks at its
            // injected sibling list.
            _child1Validator.Validate(null, results);
        }
    }
}

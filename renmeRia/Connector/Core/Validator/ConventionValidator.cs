/*
 * Checks a convention by recording ERR167 when it has no labels, running the signer-label
 * validator on each label in order, and then running the field-reference validator once. Every
 * check writes into the same results dictionary, so the caller reads all findings from one place.
 */
using System.Collections.Generic;
using System.Linq;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Data;

namespace renmeRia.Connector.Core.Validator
{
    public class ConventionValidator : IValidator<esl_convention>
    {
        private readonly IValidator<esl_signerlabel> _signerLabelValidator;
        private readonly IValidator<esl_fieldreference> _fieldReferenceValidator;

        public ConventionValidator(IValidator<esl_signerlabel> signerLabelValidator,
            IValidator<esl_fieldreference> fieldReferenceValidator)
        {
            _signerLabelValidator = signerLabelValidator;
            _fieldReferenceValidator = fieldReferenceValidator;
        }

        public void Validate(esl_convention convention, IDictionary<string, string> results)
        {
            // The labels are listed once, so the empty test and the loop read the same items.
            var labels = convention.Labels.ToList();
            if (!labels.Any()) results.AppendMessage("ERR167");
            foreach (var label in labels)
            {
                _signerLabelValidator.Validate(label, results);
            }
            // FieldReferenceValidator never reads its target and checks its injected Sibblings
            // instead, so no single reference is passed here.
            _fieldReferenceValidator.Validate(null, results);
        }
    }
}

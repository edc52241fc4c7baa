/*
 * Reports field references whose field name repeats within the Sibblings collection, which Unity
 * injects through the Dependency attribute. The target passed to Validate is not read, and each
 * duplicated name yields one ERR164 message.
 */
using System.Collections.Generic;
using System.Linq;
using renmeRia.Connector.Contract;
using renmeRia.Connector.Data;
using renmeRia.Connector.Extensions;
using Unity;

namespace renmeRia.Connector.Core.Validator
{
    public class FieldReferenceValidator : IValidator<esl_fieldreference>
    {
        [Dependency]
        public IEnumerable<esl_fieldreference> Sibblings { get; set; } = new List<esl_fieldreference>();

        public void Validate(esl_fieldreference target, IDictionary<string, string> results)
        {
            Sibblings?.ToList().ForEach(t0 =>
            {
                // The count includes the entry itself, so 1 means the name is unique. With three
                // references named 'Amount', each finds 3 and builds the same message.
                if (Sibblings?.Count(t1 => t1.esl_fieldname == t0.esl_fieldname) <= 1) return;
                var message = "ERR164".GetMessage(t0.esl_fieldname);
                AddMessage(results, "ERR164", message);
            });
             
        }

        /// <summary>
        /// The message text is the key that removes duplicates, so the second and third 'Amount'
        /// hits find it already in results and add nothing.
        /// </summary>
        public void AddMessage(IDictionary<string, string> results, string code, string message)
        {
            if (!results.Values.Contains(message)) results.AppendMessage(code, message);
        }
    }
}

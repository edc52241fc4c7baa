/*
 * Satisfies the text tag service contract without doing any work: nothing is inserted into a
 * package, and signature lookups return an empty list rather than null.
 */
using System.Collections.Generic;
using renmeRia.Connector.Contract.Service;
using renmeRia.Connector.Data;
using Ralnevio.ESL.SDK;

namespace renmeRia.Connector.Connector
{
    public class NullTagService : ITextTagService
    {
        public void PopulateInsertValues(esl_package package)
        {
            // intentional no op
        }

        public IList<Signature> GetSignatureList(IEnumerable<esl_signerlabel> labels)
        {
            return new List<Signature>();
        }
    }
}

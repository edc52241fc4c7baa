/*
 * Contravariant contract that validates a key and reports into a caller-supplied dictionary.
 */
using System.Collections.Generic;

namespace renmeRia.Connector.Contract
{
    public interface IValidator<in T>
    {
        void Validate(T key, IDictionary<string, string> results);
    }
}

using System.Collections.Generic;
using System.Linq;
using renmeRia.Connector.Extensions;

namespace renmeRia.Connector.Core.Validator
{
    public static class ResultsExtensions
    {
        /// <summary>
        /// Records a validation failure under its code; without a message, the code's resource text
        /// is used. A further, different message for a code already present goes on a new line.
        /// </summary>
        public static void AppendMessage(this IDictionary<string, string> results, string code, string message = null)
        {
            message = message ?? code.GetMessage();
            if (!results.TryGetValue(code, out var text)) results[code] = message;
            else if (!text.Split('\n').Contains(message)) results[code] = text + "\n" + message;
        }
    }
}

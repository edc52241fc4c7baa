/*
 * Throws ArgumentNullException, carrying the given argument name, when the value is null;
 * otherwise returns and does nothing.
 */
using System;

namespace renmeRia.Connector.Helper
{
    public static class Guard
    {
        public static void ArgumentNotNull(object argumentValue, string argumentName)
        {
            if (argumentValue == null) throw new ArgumentNullException(argumentName);
        }
    }
}

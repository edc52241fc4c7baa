/*
 * A plain Exception subclass; each constructor only passes its message, inner exception or
 * serialization data on to the base class.
 */
using System;

namespace renmeRia.Connector
{
    [Serializable()]
    public class renmeRiaException : Exception
    {
        public renmeRiaException() { }

        public renmeRiaException(string message)
            : base(message) { }

        public renmeRiaException(string message, Exception inner)
            : base(message, inner) { }

        /// <summary>
        /// Lets binary serialization rebuild the exception, which the Serializable attribute
        /// allows.
        /// </summary>
        protected renmeRiaException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
    }
}

using System;

namespace TelviLia.Exceptions
{
    /// <summary>
    /// Exception to indicate an error in an operation like solving the graph.
    /// </summary>
    internal class OperationsException : Exception
    {
        /// <summary> Initialize a new instance of the Exception class. </summary>
        internal OperationsException() { }
        /// <summary> Initialize a new instance of the Exception class with a specific message. </summary>
        /// <param name="message">The message that describes the error.</param>
        internal OperationsException(string message) : base(message) { }
        /// <summary> Initialize a new instance of the Exception class with a specific message
        /// and a reference to the inner exception that is the cause of this exception. </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        internal OperationsException(string message, Exception inner) : base(message, inner) { }
    }


}

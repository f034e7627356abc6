/*
 * Exception type whose two constructors pass the message, and optionally an inner exception,
 * straight to the base Exception.
 */
using System;

namespace tellatro.e_Sklepy.Exceptions
{
    public class ResourceNotFoundException : Exception
    {
        public ResourceNotFoundException(string message)
            : base(message)
        {}

        public ResourceNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {}
    }
}

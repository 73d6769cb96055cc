/*
 * Exception type with the three usual constructors: none, a message, or a message and inner
 * exception.
 */
using System;

namespace Resto.Front.Api.CallaZa.Exceptions
{
    public class EldafenCancelException: Exception
    {
        public EldafenCancelException() { }
        public EldafenCancelException(string message) : base(message) { }
        public EldafenCancelException(string message, Exception innerException) : base(message, innerException) { }
    }
}

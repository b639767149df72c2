/*
 * Two exception types: a communication failure that wraps its cause, and an ArgumentException
 * subtype carrying only a message.
 */
using System;

namespace Priletra.bamf
{
    public class BamfConnectionException : Exception
    {
        public BamfConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    public class BamfException : ArgumentException
    {
        public BamfException(string Message) : base(Message)
        {
        }
    }
}

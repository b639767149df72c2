/*
 * FinTS error that can carry an ExceptionSource, which only the two-argument constructor sets.
 */
using System;

namespace Priletra.cash.fints
{
    public class FinTsException : Exception

    {
        public FinTsException()
        {
        }

        public FinTsException(string Message)
            : base(Message)
        {
        }

        public FinTsException(ExceptionSource Source, string Message)
            : this(Message)
        {
            ExceptionSource = Source;
        }

        public ExceptionSource ExceptionSource { get; }
    }
}

/*
 * Two exception types: ConnectionException carries a ResponseErrorType alongside the message and
 * an optional inner exception, and RefreshTokenException carries only a message. The parameterless
 * ConnectionException constructor leaves ErrorType at the enum's default value, and ErrorType
 * stays settable after construction.
 */
using System;

namespace Raldero.connect.core {
    
    public class ConnectionException : Exception {

        public ConnectionException()
        {
        }

        public ConnectionException(ResponseErrorType ErrorType, string Message) : base(Message)
        {
            this.ErrorType = ErrorType;
        }

        public ConnectionException(ResponseErrorType ErrorType, string Message, Exception InnerException) : base(Message, InnerException)
        {
            this.ErrorType = ErrorType;
        }

        public ResponseErrorType ErrorType { get; set; }
    }

    public class RefreshTokenException : Exception
    {

        public RefreshTokenException()
        {
        }

        public RefreshTokenException(string Message) : base(Message)
        {
        }

        public RefreshTokenException(string Message, Exception InnerException) : base(Message, InnerException)
        {
        }
    }

}

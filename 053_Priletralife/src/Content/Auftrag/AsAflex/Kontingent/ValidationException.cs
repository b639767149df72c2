/*
 * An exception that carries only the message passed to the base Exception.
 */
using System;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class ValidationException : Exception
    {
        public ValidationException(string Message) : base(Message) { }
    }
}

using System;

namespace Raldero.emaw.dyn.xsdSchema.Types
{
    /// <summary>
    /// A required element is missing; an enclosing Choice or group may try another branch.
    /// </summary>
    public class NoElementException : Exception
    {
        public NoElementException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}

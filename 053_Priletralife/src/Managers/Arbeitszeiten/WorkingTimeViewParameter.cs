/*
 * Bundles a callback that yields an integer identifier with a Type; both are fixed at construction
 * and exposed read-only.
 */
using System;

namespace Priletra.life.Managers.Arbeitszeiten
{
    internal class WorkingTimeViewParameter
    {
        public WorkingTimeViewParameter(Func<Int32> identifierFunction, Type sourceType)
        {
            IdentifierFunction = identifierFunction;
            SourceType = sourceType;
        }

        public Func<Int32> IdentifierFunction { get; }

        public Type SourceType { get; }
    }
}

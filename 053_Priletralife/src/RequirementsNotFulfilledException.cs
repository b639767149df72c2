using System;

namespace Priletra.life
{
    /// <summary>
    /// Written from its caller (App's unhandled-exception handler): a system requirement is not
    /// met; for a runtime requirement the program ends.
    /// </summary>
    public class RequirementsNotFulfilledException : Exception
    {
        public RequirementsNotFulfilledException(string message, bool isRuntimeRequirement) : base(message)
        {
            IsRuntimeRequirement = isRuntimeRequirement;
        }

        public bool IsRuntimeRequirement { get; }
    }
}

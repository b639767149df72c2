/*
 * Flags reporting verification problems, where ValidCertificate is zero, meaning no bit is set.
 * Most members are single bits. The obsolete members combine a high bit with low values, so they
 * overlap other flags, and using them is a compile error.
 */
using System;

namespace Xceed.Ftp
{
  [Flags]
    public enum VerificationStatus
  {
    ValidCertificate = 0x00000000,
    Expired = 0x00000001,
    InvalidNesting = 0x00000002,
    Revoked = 0x00000004,
    InvalidSignature = 0x00000008,
    InvalidPurpose = 0x00000010,
    UntrustedRoot = 0x00000020,
    RevocationFailure = 0x00000040,
    Cyclic = 0x00000080,
    InvalidExtension = 0x00000100,
    InvalidPolicyConstraints = 0x00000200,
    InvalidBasicConstraints = 0x00000400,
    NoCNMatch = 0x00000800,
    HasNotSupportedNameConstraint = 0x00001000,
    HasNotDefinedNameConstraint = 0x00002000,
    HasNotPermittedNameConstraint = 0x00004000,
    HasExcludedNameConstraint = 0x00008000,
    PartialChain = 0x00010000,
    InvalidChain = 0x02000000,
    CtlNotTimeValid = 0x00020000,
    CtlNotSignatureValid = 0x00040000,
    CtlNotValidForUsage = 0x00080000,
    RevocationServerOffline = 0x01000000,
    [Obsolete( "This value is obsolete.", true )]
    InvalidRole = 0x01000001,
    /// <summary>
    /// Shares 0x02000000 with InvalidChain, so a status with that bit set matches both names, and
    /// Enum.ToString may show either one.
    /// </summary>
    NoIssuanceChainPolicy = 0x02000000,
    [Obsolete( "This value is obsolete.", true )]
    ParentRevoked = 0x02000001,
    [Obsolete( "This value is obsolete.", true )]
    UntrustedTestRoot = 0x02000002,
    [Obsolete( "This value is obsolete.", true )]
    WrongUsage = 0x02000003,
    [Obsolete( "This value is obsolete.", true )]
    OtherError = 0x02000004
  }
}

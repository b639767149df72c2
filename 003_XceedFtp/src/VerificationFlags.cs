/*
 * Flags naming checks to ignore or relax, one bit per check from 0x1 to 0x800. AllFlags ORs all
 * twelve single-bit members, giving 0xFFF. Using an obsolete member is a compile error. Their
 * values overlap single bits; for example, IgnoreAllTimeChecks at 0x9 equals IgnoreTimeNotValid OR
 * IgnoreInvalidBasicConstraints, and 0x801 to 0x803 add low bits to IgnoreRootRevUnknown.
 */
using System;

namespace Xceed.Ftp
{
  [Flags]
    public enum VerificationFlags
  {
    None = 0x00,

    IgnoreTimeNotValid = 0x00000001,
    IgnoreCtlTimeNotValid = 0x00000002,
    IgnoreTimeNotNested = 0x00000004,
    IgnoreInvalidBasicConstraints = 0x00000008,
    [Obsolete( "This value is obsolete.", true )]
    IgnoreAllTimeChecks = 0x00000009,

    AllowUnknownCA = 0x00000010,
    IgnoreWrongUsage = 0x00000020,
    IgnoreInvalidName = 0x00000040,
    IgnoreInvalidPolicy = 0x00000080,
    IgnoreEndRevUnknown = 0x00000100,
    IgnoreSignerRevUnknown = 0x00000200,
    IgnoreCARevUnknown = 0x00000400,
    IgnoreRootRevUnknown = 0x00000800,
    [Obsolete( "This value is obsolete.", true )]
    IgnoreAllRevUnknown = 0x00000801,
    [Obsolete( "This value is obsolete.", true )]
    AllowTestRoot = 0x00000802,
    [Obsolete( "This value is obsolete.", true )]
    TrustTestRoot = 0x00000803,
    AllFlags = IgnoreTimeNotValid |
     IgnoreCtlTimeNotValid |
     IgnoreTimeNotNested |
     AllowUnknownCA |
     IgnoreWrongUsage |
     IgnoreInvalidName |
     IgnoreInvalidPolicy |
     IgnoreInvalidBasicConstraints |
     IgnoreEndRevUnknown |
     IgnoreSignerRevUnknown |
     IgnoreCARevUnknown |
     IgnoreRootRevUnknown
  }
}

/*
 * Flags match the Unix mode bits kept in a tar header, written in hex. For example, 0x0100 is
 * octal 400, and ReadByOwner | WriteByOwner gives 0x0180, which is octal 600.
 */
using System;

namespace Xceed.Tar
{
  [Flags]
  public enum Permission
  {
    ExecuteByUserID         = 0x0800,
    ExecuteByGroupID        = 0x0400,

    RestrictedDeletion      = 0x0200,

    ReadByOwner             = 0x0100,
    WriteByOwner            = 0x0080,
    ExecuteByOwner          = 0x0040,

    ReadByGroup             = 0x0020,
    WriteByGroup            = 0x0010,
    ExecuteByGroup          = 0x0008,

    ReadByOther             = 0x0004,
    WriteByOther            = 0x0002,
    ExecuteByOther          = 0x0001,

    None                    = 0x0000
  }
}

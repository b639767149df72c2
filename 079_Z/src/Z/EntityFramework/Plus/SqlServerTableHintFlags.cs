/*
 * Names SQL Server table hints as a flag set, so one value can carry several hints at once.
 */
using System;

namespace Z.EntityFramework.Plus
{

    /// <summary>
    /// Each member except NONE is a distinct power of two, so NOLOCK | ROWLOCK = 8 + 4096 = 4104
    /// and prints as "NOLOCK, ROWLOCK".
    /// </summary>
    [Flags]
    public enum SqlServerTableHintFlags
    {
        NONE = 0,
        FORCESCAN = 1,
        FORCESEEK = 2,
        HOLDLOCK = 4,
        NOLOCK = 8,
        NOWAIT = 16,
        PAGLOCK = 32,
        READCOMMITTED = 64,
        READCOMMITTEDLOCK = 256,
        READPAST = 512,
        READUNCOMMITTED = 1024,
        REPEATABLEREAD = 2048,
        ROWLOCK = 4096,
        SERIALIZABLE = 8192,
        SNAPSHOT = 16384,
        TABLOCK = 262144,
        TABLOCKX = 16777216,
        UPDLOCK = 33554432,
        XLOCK = 67108864,
    }
}

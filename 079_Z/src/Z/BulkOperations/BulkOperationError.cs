/*
 * Holds an exception together with the record it concerns.
 */
using System;

namespace Z.BulkOperations
{
    public class BulkOperationError
    {
        public Exception Exception { get; set; }

        public object Record { get; set; }
    }
}

/*
 * Holds the status envelope of a server reply, with error texts, code, OK flag and timestamp. The
 * generic subclass adds a typed Result.
 */
using Priletra.sdk.DataAccess.Models.Common;
using System;
using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.ResponseModels
{
    public class ResponseModel
    {
        public List<string> ErrorInfo { get; set; } = new List<string>();
        public DateTime ServerTimestamp { get; set; } = DateTime.Now;

        /// <summary>
        /// Sets the same values as the initializers, so a new instance has an empty ErrorInfo and
        /// the current local time.
        /// </summary>
        public ResponseModel()
        {
            ErrorInfo = new List<string>();
            ServerTimestamp = DateTime.Now;
        }

        public ErrorCodes ErrorCode { get; set; }
        public bool OK { get; set; }
    }

    /// <summary>
    /// The new() constraint is needed because the constructor creates Result, so Result is never
    /// null right after construction.
    /// </summary>
    public class SingleResponseModel<T> : ResponseModel where T : new()
    {
        public SingleResponseModel()
        {
            Result = new T();
        }

        public T Result { get; set; }
    }
}

/*
 * Describes one log record for an OData client and a query that reaches such a record on the
 * service. LogSingle holds a request path for a single Log. Reading its Session property appends
 * the Session segment to that path and caches the resulting SessionsSingle, so chained navigation
 * builds addresses without sending anything. Log itself is a plain property bag keyed by ID, which
 * the client context fills from the service or sends to it. CreateLog sets the two members marked
 * Required, and every other member keeps its default until assigned.
 */
using System.CodeDom.Compiler;
using Microsoft.OData.Client;
using System;
using System.ComponentModel.DataAnnotations;
using Raldero.connect.core.Clients;

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// A query for at most one Log, defined by the context and relative path it is built with; its
    /// navigation properties extend that path rather than fetching data.
    /// </summary>
    public class LogSingle : DataServiceQuerySingle<Log>
    {
        /// <summary>
        /// The path given here is the prefix that Session appends its segment to.
        /// </summary>
        public LogSingle(DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// Passing false for isComposable makes every read of Session throw, because nothing may be
        /// chained after a non-composable call.
        /// </summary>
        public LogSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Wraps an existing single-Log query so that the Session navigation becomes available on
        /// it.
        /// </summary>
        public LogSingle(DataServiceQuerySingle<Log> query)
            : base(query)
        {
        }

        /// <summary>
        /// Cache for the Session navigation query; it is null until Session is first read, and
        /// every later read on this instance reuses it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SessionsSingle _Session;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual SessionsSingle Session
        {
            // Built lazily, so the first read creates the query and later reads return the same
            // object, making two reads reference-equal.
            get
            {
                // This check runs on every read, before the cache is looked at, so even an already
                // built child query is not handed out from a non-composable parent.
                if (!this.IsComposable)
                {
                    throw new global::System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Session == null))
                {
                    // GetPath joins this query's path with the segment, so a parent addressing
                    // Logs(5) yields a child addressing Logs(5)/Session.
                    this._Session = new SessionsSingle(this.Context, GetPath("Session"));
                }
                return this._Session;
            }
        }
    }

    /// <summary>
    /// There are no comments for Log in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.Key("ID")]
    public class Log : BaseEntityType
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Log object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="details">Initial value of Details.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Log CreateLog(long ID, string details)
        {
            // Only the two Required members are set here; the nullable fields and Session stay
            // null, the defaults of their types.
            Log log = new Log();
            log.ID = ID;
            log.Details = details;
            return log;
        }
        #endregion
        #region Properties
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private long _ID;
        /// <summary>
        /// Required only takes effect when a DataAnnotations validator runs; the setter below
        /// accepts any value, including 0.
        /// </summary>
        [Required(ErrorMessage="ID is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual long ID
        {
            get
            {
                return this._ID;
            }
            set
            {
                this._ID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property EreignisID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _EreignisID;
        /// <summary>
        /// Nullable so that a missing value can be told apart from 0; EreignisID, TnID, SessionID
        /// and TnvID all follow this pattern.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> EreignisID
        {
            get
            {
                return this._EreignisID;
            }
            set
            {
                this._EreignisID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TnID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TnID;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TnID
        {
            get
            {
                return this._TnID;
            }
            set
            {
                this._TnID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Datum in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Datum;
        /// <summary>
        /// DateTimeOffset keeps the offset together with the instant, and null means no date was
        /// set.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Datum
        {
            get
            {
                return this._Datum;
            }
            set
            {
                this._Datum = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Details in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Details;
        /// <summary>
        /// The setter does not enforce Required, so null or an empty string can still be assigned
        /// and only a validation pass would report it.
        /// </summary>
        [Required(ErrorMessage="Details is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Details
        {
            get
            {
                return this._Details;
            }
            set
            {
                this._Details = value;
            }
        }
        /// <summary>
        /// There are no comments for Property SessionID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _SessionID;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> SessionID
        {
            get
            {
                return this._SessionID;
            }
            set
            {
                this._SessionID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TnvID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TnvID;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TnvID
        {
            get
            {
                return this._TnvID;
            }
            set
            {
                this._TnvID = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Session in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Sessions _Session;
        /// <summary>
        /// Holds the related Sessions object apart from SessionID; nothing in this class keeps the
        /// two in step, so setting one leaves the other unchanged.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Sessions Session
        {
            get
            {
                return this._Session;
            }
            set
            {
                this._Session = value;
            }
        }
        #endregion
    }
}

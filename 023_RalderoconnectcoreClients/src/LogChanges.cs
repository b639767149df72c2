using System.CodeDom.Compiler;
using Microsoft.OData.Client;
using System;
using System.ComponentModel.DataAnnotations;
using Raldero.connect.core.Clients;

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// A query for one LogChanges record; it offers no navigation members, so it cannot be extended
    /// to related records here.
    /// </summary>
    public class LogChangesSingle : DataServiceQuerySingle<LogChanges>
    {
        /// <summary>
        /// The record is reached through the given path only; no request is sent until the query is
        /// executed.
        /// </summary>
        public LogChangesSingle(DataServiceContext context, string path)
            : base(context, path)
        {
        }

        /// <summary>
        /// The isComposable flag is passed to the base class as it stands; this class has no member
        /// that reads it.
        /// </summary>
        public LogChangesSingle(DataServiceContext context, string path, bool isComposable)
            : base(context, path, isComposable)
        {
        }

        /// <summary>
        /// Wraps an existing single-item query under the LogChanges type.
        /// </summary>
        public LogChangesSingle(DataServiceQuerySingle<LogChanges> query)
            : base(query)
        {
        }
    }

    /// <summary>
    /// There are no comments for LogChanges in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.Key("ID")]
    public class LogChanges : BaseEntityType
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new LogChanges object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="changeType">Initial value of ChangeType.</param>
        /// <param name="changeBy">Initial value of ChangeBy.</param>
        /// <param name="appName">Initial value of AppName.</param>
        /// <param name="hostName">Initial value of HostName.</param>
        /// <param name="schemaName">Initial value of SchemaName.</param>
        /// <param name="objectName">Initial value of ObjectName.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static LogChanges CreateLogChanges(decimal ID, string changeType, string changeBy, string appName, string hostName, string schemaName, string objectName)
        {
            // The factory sets every Required member except Date and XML, which stay null; no
            // argument is checked, so nulls pass through.
            LogChanges logChanges = new LogChanges();
            logChanges.ID = ID;
            logChanges.ChangeType = changeType;
            logChanges.ChangeBy = changeBy;
            logChanges.AppName = appName;
            logChanges.HostName = hostName;
            logChanges.SchemaName = schemaName;
            logChanges.ObjectName = objectName;
            return logChanges;
        }
        #endregion
        #region Properties
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private decimal _ID;
        /// <summary>
        /// The key is a decimal, so it holds whole numbers past the long range, and comparing with
        /// int or long keys needs a conversion.
        /// </summary>
        [Required(ErrorMessage="ID is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual decimal ID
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
        /// There are no comments for Property Date in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Date;
        /// <summary>
        /// Nullable; a record without a timestamp reads as null rather than a default date.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Date
        {
            get
            {
                return this._Date;
            }
            set
            {
                this._Date = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ChangeType in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ChangeType;
        /// <summary>
        /// Required rejects null and, by default, empty strings only when DataAnnotations
        /// validation runs; the setter stores anything.
        /// </summary>
        [Required(ErrorMessage="ChangeType is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string ChangeType
        {
            get
            {
                return this._ChangeType;
            }
            set
            {
                this._ChangeType = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ChangeBy in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ChangeBy;
        /// <summary>
        /// Same Required rule as ChangeType; only validation enforces it.
        /// </summary>
        [Required(ErrorMessage="ChangeBy is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string ChangeBy
        {
            get
            {
                return this._ChangeBy;
            }
            set
            {
                this._ChangeBy = value;
            }
        }
        /// <summary>
        /// There are no comments for Property AppName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _AppName;
        /// <summary>
        /// Same Required rule; an empty name fails validation by default even though the setter
        /// accepts it.
        /// </summary>
        [Required(ErrorMessage="AppName is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string AppName
        {
            get
            {
                return this._AppName;
            }
            set
            {
                this._AppName = value;
            }
        }
        /// <summary>
        /// There are no comments for Property HostName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _HostName;
        /// <summary>
        /// Same Required rule; the setter stores any value unchecked.
        /// </summary>
        [Required(ErrorMessage="HostName is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string HostName
        {
            get
            {
                return this._HostName;
            }
            set
            {
                this._HostName = value;
            }
        }
        /// <summary>
        /// There are no comments for Property SchemaName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _SchemaName;
        /// <summary>
        /// Same Required rule; enforced only by validation.
        /// </summary>
        [Required(ErrorMessage="SchemaName is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string SchemaName
        {
            get
            {
                return this._SchemaName;
            }
            set
            {
                this._SchemaName = value;
            }
        }
        /// <summary>
        /// There are no comments for Property ObjectName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ObjectName;
        /// <summary>
        /// Same Required rule; together with SchemaName it names the object, and neither is checked
        /// on assignment.
        /// </summary>
        [Required(ErrorMessage="ObjectName is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string ObjectName
        {
            get
            {
                return this._ObjectName;
            }
            set
            {
                this._ObjectName = value;
            }
        }
        /// <summary>
        /// There are no comments for Property XML in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _XML;
        /// <summary>
        /// Optional and kept as a plain string; its content is not parsed or checked as XML here.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string XML
        {
            get
            {
                return this._XML;
            }
            set
            {
                this._XML = value;
            }
        }
        #endregion
    }
}

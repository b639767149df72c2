using System.CodeDom.Compiler;
using Microsoft.OData.Client;
using System;
using System.ComponentModel.DataAnnotations;
using Raldero.connect.core.Clients;

namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for LockEntry in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.Key("Id")]
    public class LockEntry : BaseEntityType
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new LockEntry object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="data">Initial value of Data.</param>
        /// <param name="tableName">Initial value of TableName.</param>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static LockEntry CreateLockEntry(int ID, string data, string tableName)
        {
            // The factory fills only the members marked Required; UId, PrimaryKey and Time stay
            // null until set, and no argument is checked, so a null data or tableName passes
            // through unchanged.
            LockEntry lockEntry = new LockEntry();
            lockEntry.Id = ID;
            lockEntry.Data = data;
            lockEntry.TableName = tableName;
            return lockEntry;
        }
        #endregion
        #region Properties
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _Id;
        /// <summary>
        /// Required is a DataAnnotations rule checked only when a validator runs over the object;
        /// on a non-nullable int it never fails, since 0 counts as a value.
        /// </summary>
        [Required(ErrorMessage="Id is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }
        /// <summary>
        /// There are no comments for Property UId in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.Guid> _UId;
        /// <summary>
        /// Nullable so an entry can be sent or read without a Guid; null here is distinct from an
        /// all-zero Guid.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.Guid> UId
        {
            get
            {
                return this._UId;
            }
            set
            {
                this._UId = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Data in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Data;
        /// <summary>
        /// Required rejects null and, by default, an empty string once validation runs; assigning
        /// through the setter does not enforce it.
        /// </summary>
        [Required(ErrorMessage="Data is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Data
        {
            get
            {
                return this._Data;
            }
            set
            {
                this._Data = value;
            }
        }
        /// <summary>
        /// There are no comments for Property TableName in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TableName;
        /// <summary>
        /// Same Required rule as Data; the setter stores any value, including null, without
        /// checking.
        /// </summary>
        [Required(ErrorMessage="TableName is required.")]
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string TableName
        {
            get
            {
                return this._TableName;
            }
            set
            {
                this._TableName = value;
            }
        }
        /// <summary>
        /// There are no comments for Property PrimaryKey in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _PrimaryKey;
        /// <summary>
        /// Nullable long, so an absent key reads as null rather than 0; a caller must test HasValue
        /// before using it.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<long> PrimaryKey
        {
            get
            {
                return this._PrimaryKey;
            }
            set
            {
                this._PrimaryKey = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Time in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _Time;
        /// <summary>
        /// DateTimeOffset keeps the offset, so two entries at the same instant but different
        /// offsets are equal in time yet not identical in value.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> Time
        {
            get
            {
                return this._Time;
            }
            set
            {
                this._Time = value;
            }
        }
        #endregion
    }
}

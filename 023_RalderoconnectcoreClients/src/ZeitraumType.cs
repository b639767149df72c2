namespace Raldero.connect.core.Clients
{
    #pragma warning disable 1591

    /// <summary>
    /// There are no comments for ZeitraumType in the schema.
    /// </summary>
    public class ZeitraumType
    {
        /// <summary>
        /// Both bounds are optional, so a ZeitraumType may be open at either end or at both ends.
        /// Nothing here checks that Von is earlier than or equal to Bis.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<System.DateTimeOffset> _Bis;
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private global::System.Nullable<System.DateTimeOffset> _Von;
        /// <summary>
        /// There are no comments for Property Bis in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<System.DateTimeOffset> Bis
        {
            // Bis is declared before Von, but property order does not change how either value is
            // read or written.
            get
            {
                return this._Bis;
            }
            set
            {
                this._Bis = value;
            }
        }
        /// <summary>
        /// There are no comments for Property Von in the schema.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual global::System.Nullable<System.DateTimeOffset> Von
        {
            get
            {
                return this._Von;
            }
            set
            {
                this._Von = value;
            }
        }
    }
}

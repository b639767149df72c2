namespace Raldero.connect.core.Clients
{
    /// <summary>
    /// There are no comments for GetLeistungenByGroupIdResultTypedViewRow in the schema.
    /// </summary>
    public partial class GetLeistungenByGroupIdResultTypedViewRowSingle : Microsoft.OData.Client.DataServiceQuerySingle<GetLeistungenByGroupIdResultTypedViewRow>
    {
        /// <summary>
        /// Initializes a new GetLeistungenByGroupIdResultTypedViewRowSingle class.
        /// </summary>
        /// <param name="context">Context that the query is in.</param>
        /// <param name="path">Path for the query.</param>
        public GetLeistungenByGroupIdResultTypedViewRowSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) 
        {
        }
        /// <summary>
        /// Initializes a new GetLeistungenByGroupIdResultTypedViewRowSingle class.
        /// </summary>
        /// <param name="context">Context that the query is in.</param>
        /// <param name="path">Path for the query.</param>
        /// <param name="isComposable">Specifies whether the new query is composable.</param>
        public GetLeistungenByGroupIdResultTypedViewRowSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) 
        {
        }
        /// <summary>
        /// Initializes a new GetLeistungenByGroupIdResultTypedViewRowSingle class.
        /// </summary>
        /// <param name="query">Query with which to initialize this new query</param>
        public GetLeistungenByGroupIdResultTypedViewRowSingle(Microsoft.OData.Client.DataServiceQuerySingle<GetLeistungenByGroupIdResultTypedViewRow> query) : 
                base(query)
        {
        }
    }
    /// <summary>
    /// There are no comments for GetLeistungenByGroupIdResultTypedViewRow in the schema.
    /// </summary>
    /// <KeyProperties>
    /// Id
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("Id")]
    public partial class GetLeistungenByGroupIdResultTypedViewRow : Microsoft.OData.Client.BaseEntityType
    {
        /// <summary>
        /// Create a new GetLeistungenByGroupIdResultTypedViewRow object.
        /// </summary>
        /// <param name="ID">Initial value of Id.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static GetLeistungenByGroupIdResultTypedViewRow CreateGetLeistungenByGroupIdResultTypedViewRow(int ID)
        {
            GetLeistungenByGroupIdResultTypedViewRow getLeistungenByGroupIdResultTypedViewRow = new GetLeistungenByGroupIdResultTypedViewRow();
            getLeistungenByGroupIdResultTypedViewRow.Id = ID;
            return getLeistungenByGroupIdResultTypedViewRow;
        }
        /// <summary>
        /// There are no comments for Property Bezeichnung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Bezeichnung
        {
            get
            {
                return this._Bezeichnung;
            }
            set
            {
                this._Bezeichnung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.Required(ErrorMessage="Id is required.")]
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
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _Id;
        /// <summary>
        /// There are no comments for Property ParentId in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ParentId
        {
            get
            {
                return this._ParentId;
            }
            set
            {
                this._ParentId = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ParentId;
        /// <summary>
        /// There are no comments for Property Pfad in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Pfad
        {
            get
            {
                return this._Pfad;
            }
            set
            {
                this._Pfad = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Pfad;
    }
}

namespace Raldero.connect.core.Clients
{
    public class DokumenteMetaSingle : Microsoft.OData.Client.DataServiceQuerySingle<DokumenteMeta>
    {
        public DokumenteMetaSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        public DokumenteMetaSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        public DokumenteMetaSingle(Microsoft.OData.Client.DataServiceQuerySingle<DokumenteMeta> query) : 
                base(query)
        {
        }
        #region Complex Type Properties

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DokumenteSingle Dokument
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Dokument == null))
                {
                    this._Dokument = new DokumenteSingle(this.Context, this.GetPath("Dokument"));
                }
                return this._Dokument;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DokumenteSingle _Dokument;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DokumenteDatenSingle Daten
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Daten == null))
                {
                    this._Daten = new DokumenteDatenSingle(this.Context, this.GetPath("Daten"));
                }
                return this._Daten;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DokumenteDatenSingle _Daten;
        #endregion
    }
}

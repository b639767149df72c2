namespace Raldero.connect.core.Clients
{
    public class DokumenteDatenSingle : Microsoft.OData.Client.DataServiceQuerySingle<DokumenteDaten>
    {
        public DokumenteDatenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        public DokumenteDatenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        public DokumenteDatenSingle(Microsoft.OData.Client.DataServiceQuerySingle<DokumenteDaten> query) : 
                base(query)
        {
        }
        #region Complex Type Properties

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual DokumenteMetaSingle Metadaten
        {
            get
            {
                if (!this.IsComposable)
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Metadaten == null))
                {
                    this._Metadaten = new DokumenteMetaSingle(this.Context, this.GetPath("Metadaten"));
                }
                return this._Metadaten;
            }
        }
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private DokumenteMetaSingle _Metadaten;
        #endregion
    }
}

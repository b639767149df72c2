namespace Raldero.connect.core.Clients {
    
    
    public class ProfilingVorlagenFormulareIndikatorenSingle : Microsoft.OData.Client.DataServiceQuerySingle<ProfilingVorlagenFormulareIndikatoren> {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ProfilingVorlagenFormulareSingle _Formular;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ProfilingVorlagenIndikatorenSingle _Indikator;
        
        public ProfilingVorlagenFormulareIndikatorenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        public ProfilingVorlagenFormulareIndikatorenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        public ProfilingVorlagenFormulareIndikatorenSingle(Microsoft.OData.Client.DataServiceQuerySingle<ProfilingVorlagenFormulareIndikatoren> query) : 
                base(query) {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ProfilingVorlagenFormulareSingle Formular {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Formular == null)) {
                    this._Formular = new Raldero.connect.core.Clients.ProfilingVorlagenFormulareSingle(this.Context, GetPath("Formular"));
                }
                return this._Formular;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ProfilingVorlagenIndikatorenSingle Indikator {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Indikator == null)) {
                    this._Indikator = new Raldero.connect.core.Clients.ProfilingVorlagenIndikatorenSingle(this.Context, GetPath("Indikator"));
                }
                return this._Indikator;
            }
        }
    }
}

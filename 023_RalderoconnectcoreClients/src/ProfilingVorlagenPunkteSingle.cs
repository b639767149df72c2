namespace Raldero.connect.core.Clients {
    
    
    public class ProfilingVorlagenPunkteSingle : Microsoft.OData.Client.DataServiceQuerySingle<ProfilingVorlagenPunkte> {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<ProfilingTnWerte> _ProfilingTnWerte;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ProfilingVorlagenSingle _Vorlage;
        
        public ProfilingVorlagenPunkteSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        public ProfilingVorlagenPunkteSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        public ProfilingVorlagenPunkteSingle(Microsoft.OData.Client.DataServiceQuerySingle<ProfilingVorlagenPunkte> query) : 
                base(query) {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<ProfilingTnWerte> ProfilingTnWerte {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ProfilingTnWerte == null)) {
                    this._ProfilingTnWerte = base.Context.CreateQuery<ProfilingTnWerte>(GetPath("ProfilingTnWerte"));
                }
                return this._ProfilingTnWerte;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ProfilingVorlagenSingle Vorlage {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vorlage == null)) {
                    this._Vorlage = new Raldero.connect.core.Clients.ProfilingVorlagenSingle(this.Context, GetPath("Vorlage"));
                }
                return this._Vorlage;
            }
        }
    }
}

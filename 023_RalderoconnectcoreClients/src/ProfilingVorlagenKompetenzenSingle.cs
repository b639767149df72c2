namespace Raldero.connect.core.Clients {
    
    
    public class ProfilingVorlagenKompetenzenSingle : Microsoft.OData.Client.DataServiceQuerySingle<ProfilingVorlagenKompetenzen> {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private KompetenzenSingle _Basiskompetenz;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ProfilingVorlagenSingle _Profilvorlage;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<ProfilingVorlagenIndikatoren> _Indikatoren;
        
        public ProfilingVorlagenKompetenzenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        public ProfilingVorlagenKompetenzenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        public ProfilingVorlagenKompetenzenSingle(Microsoft.OData.Client.DataServiceQuerySingle<ProfilingVorlagenKompetenzen> query) : 
                base(query) {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual KompetenzenSingle Basiskompetenz {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Basiskompetenz == null)) {
                    this._Basiskompetenz = new Raldero.connect.core.Clients.KompetenzenSingle(this.Context, GetPath("Basiskompetenz"));
                }
                return this._Basiskompetenz;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ProfilingVorlagenSingle Profilvorlage {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Profilvorlage == null)) {
                    this._Profilvorlage = new Raldero.connect.core.Clients.ProfilingVorlagenSingle(this.Context, GetPath("Profilvorlage"));
                }
                return this._Profilvorlage;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<ProfilingVorlagenIndikatoren> Indikatoren {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Indikatoren == null)) {
                    this._Indikatoren = base.Context.CreateQuery<ProfilingVorlagenIndikatoren>(GetPath("Indikatoren"));
                }
                return this._Indikatoren;
            }
        }
    }
}

namespace Raldero.connect.core.Clients {
    
    
    public class ProfilingVorlagenIndikatorenSingle : Microsoft.OData.Client.DataServiceQuerySingle<ProfilingVorlagenIndikatoren> {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<ProfilingTnWerte> _ProfilingTnWerte;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<ProfilingVorlagenFormulareIndikatoren> _ProfilingVorlagenFormulareIndikatoren;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ProfilingVorlagenKompetenzenSingle _Profilkompetenz;
        
        public ProfilingVorlagenIndikatorenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        public ProfilingVorlagenIndikatorenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        public ProfilingVorlagenIndikatorenSingle(Microsoft.OData.Client.DataServiceQuerySingle<ProfilingVorlagenIndikatoren> query) : 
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
        public virtual Microsoft.OData.Client.DataServiceQuery<ProfilingVorlagenFormulareIndikatoren> ProfilingVorlagenFormulareIndikatoren {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._ProfilingVorlagenFormulareIndikatoren == null)) {
                    this._ProfilingVorlagenFormulareIndikatoren = base.Context.CreateQuery<ProfilingVorlagenFormulareIndikatoren>(GetPath("ProfilingVorlagenFormulareIndikatoren"));
                }
                return this._ProfilingVorlagenFormulareIndikatoren;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ProfilingVorlagenKompetenzenSingle Profilkompetenz {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Profilkompetenz == null)) {
                    this._Profilkompetenz = new Raldero.connect.core.Clients.ProfilingVorlagenKompetenzenSingle(this.Context, GetPath("Profilkompetenz"));
                }
                return this._Profilkompetenz;
            }
        }
    }
}

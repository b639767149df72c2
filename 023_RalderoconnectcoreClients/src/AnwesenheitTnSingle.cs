namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for AnwesenheitTn in the schema.
    /// </summary>
    public partial class AnwesenheitTnSingle : Microsoft.OData.Client.DataServiceQuerySingle<AnwesenheitTn> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahmeverlauf;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AnwesenheitsschluesselSingle _Anwesenheitsschluessel;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AnwesenheitsschluesselSingle _AnwesenheitsschluesselSekundär;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AnwesenheitsschluesselSingle _Planungsschluessel;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AnwesenheitsschluesselSingle _PlanungsschluesselSekundär;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AnwesenheitTnTexte> _Texte;
        
        public AnwesenheitTnSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        public AnwesenheitTnSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        public AnwesenheitTnSingle(Microsoft.OData.Client.DataServiceQuerySingle<AnwesenheitTn> query) : 
                base(query) {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahmeverlauf {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null)) {
                    this._Teilnahmeverlauf = new TeilnahmeverlaufSingle(this.Context, this.GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AnwesenheitsschluesselSingle Anwesenheitsschluessel {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Anwesenheitsschluessel == null)) {
                    this._Anwesenheitsschluessel = new AnwesenheitsschluesselSingle(this.Context, this.GetPath("Anwesenheitsschluessel"));
                }
                return this._Anwesenheitsschluessel;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AnwesenheitsschluesselSingle AnwesenheitsschluesselSekundär {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AnwesenheitsschluesselSekundär == null)) {
                    this._AnwesenheitsschluesselSekundär = new AnwesenheitsschluesselSingle(this.Context, this.GetPath("AnwesenheitsschluesselSekundär"));
                }
                return this._AnwesenheitsschluesselSekundär;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AnwesenheitsschluesselSingle Planungsschluessel {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Planungsschluessel == null)) {
                    this._Planungsschluessel = new AnwesenheitsschluesselSingle(this.Context, this.GetPath("Planungsschluessel"));
                }
                return this._Planungsschluessel;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AnwesenheitsschluesselSingle PlanungsschluesselSekundär {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._PlanungsschluesselSekundär == null)) {
                    this._PlanungsschluesselSekundär = new AnwesenheitsschluesselSingle(this.Context, this.GetPath("PlanungsschluesselSekundär"));
                }
                return this._PlanungsschluesselSekundär;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AnwesenheitTnTexte> Texte {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Texte == null)) {
                    this._Texte = this.Context.CreateQuery<AnwesenheitTnTexte>(this.GetPath("Texte"));
                }
                return this._Texte;
            }
        }
    }
}

namespace Raldero.connect.core.Clients {
    public class KontingenteSingle : Microsoft.OData.Client.DataServiceQuerySingle<Kontingente> {
        public KontingenteSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        public KontingenteSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        public KontingenteSingle(Microsoft.OData.Client.DataServiceQuerySingle<Kontingente> query) : 
                base(query) {
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeSingle _Auftrag;
        
        /// <summary>
        /// There are no comments for Auftrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeSingle Auftrag {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Auftrag == null)) {
                    this._Auftrag = new AuftraegeSingle(this.Context, this.GetPath("Auftrag"));
                }
                return this._Auftrag;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeStufenSingle _Abschnitt;
        
        /// <summary>
        /// There are no comments for Abschnitt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeStufenSingle Abschnitt {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Abschnitt == null)) {
                    this._Abschnitt = new AuftraegeStufenSingle(this.Context, this.GetPath("Abschnitt"));
                }
                return this._Abschnitt;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBaseSingle _Firma;
        
        /// <summary>
        /// There are no comments for Firma in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBaseSingle Firma {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Firma == null)) {
                    this._Firma = new FirmenBaseSingle(this.Context, this.GetPath("Firma"));
                }
                return this._Firma;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBaseSingle _FirmenBase;
        
        /// <summary>
        /// There are no comments for FirmenBase in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBaseSingle FirmenBase {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FirmenBase == null)) {
                    this._FirmenBase = new FirmenBaseSingle(this.Context, this.GetPath("FirmenBase"));
                }
                return this._FirmenBase;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _Person;
        
        /// <summary>
        /// There are no comments for Person in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle Person {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Person == null)) {
                    this._Person = new PersonenBaseSingle(this.Context, this.GetPath("Person"));
                }
                return this._Person;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ProdukteSingle _Produkt;
        
        /// <summary>
        /// There are no comments for Produkt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ProdukteSingle Produkt {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Produkt == null)) {
                    this._Produkt = new ProdukteSingle(this.Context, this.GetPath("Produkt"));
                }
                return this._Produkt;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnahmeverlaufSingle _Teilnahme;
        
        /// <summary>
        /// There are no comments for Teilnahme in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnahmeverlaufSingle Teilnahme {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahme == null)) {
                    this._Teilnahme = new TeilnahmeverlaufSingle(this.Context, this.GetPath("Teilnahme"));
                }
                return this._Teilnahme;
            }
        }
    }
}

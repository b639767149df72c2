namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for connect.Client.Telefonjournal in the schema.
    /// </summary>
    public class TelefonjournalSingle : Microsoft.OData.Client.DataServiceQuerySingle<Telefonjournal> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBaseSingle _Kontakt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _Person;
        
        public TelefonjournalSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        public TelefonjournalSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        public TelefonjournalSingle(Microsoft.OData.Client.DataServiceQuerySingle<Telefonjournal> query) : 
                base(query) {
        }
        
        /// <summary>
        /// There are no comments for Kontakt in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBaseSingle Kontakt {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kontakt == null)) {
                    this._Kontakt = new FirmenBaseSingle(this.Context, this.GetPath("Kontakt"));
                }
                return this._Kontakt;
            }
        }
        
        /// <summary>
        /// There are no comments for Mandant in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MandantenSingle Mandant {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null)) {
                    this._Mandant = new MandantenSingle(this.Context, this.GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
        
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
    }
}

namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for AnwesenheitTnTexte in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class AnwesenheitTnTexte : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _TagDatum;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TagTeilnahmeverlaufID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Art;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Text;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _TagHerkunft;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AnwesenheitTn _Tag;
        
        /// <summary>
        /// Create a new AnwesenheitTnTexte object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="tag">Initial value of the Tag property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AnwesenheitTnTexte CreateAnwesenheitTnTexte(int ID, AnwesenheitTn tag) {
            AnwesenheitTnTexte anwesenheitTnTexte = new AnwesenheitTnTexte();
            anwesenheitTnTexte.ID = ID;
            if ((tag == null)) {
                throw new System.ArgumentNullException("tag");
            }
            anwesenheitTnTexte.Tag = tag;
            return anwesenheitTnTexte;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="ID is required.")]
        public virtual int ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> TagDatum {
            get {
                return this._TagDatum;
            }
            set {
                this._TagDatum = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TagTeilnahmeverlaufID {
            get {
                return this._TagTeilnahmeverlaufID;
            }
            set {
                this._TagTeilnahmeverlaufID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Art {
            get {
                return this._Art;
            }
            set {
                this._Art = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Text {
            get {
                return this._Text;
            }
            set {
                this._Text = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten {
            get {
                return this._TechDaten;
            }
            set {
                this._TechDaten = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> TagHerkunft {
            get {
                return this._TagHerkunft;
            }
            set {
                this._TagHerkunft = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Tag is required.")]
        public virtual AnwesenheitTn Tag {
            get {
                return this._Tag;
            }
            set {
                this._Tag = value;
            }
        }
    }
}

namespace Raldero.connect.core.Clients {
    public partial class KostenpauschalenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Kostenpauschalen> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MietobjekteSingle _Mietobjekt;
        
        /// <summary>
        /// Initialize a new KostenpauschalenSingle object.
        /// </summary>
        public KostenpauschalenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new KostenpauschalenSingle object.
        /// </summary>
        public KostenpauschalenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new KostenpauschalenSingle object.
        /// </summary>
        public KostenpauschalenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Kostenpauschalen> query) : 
                base(query) {
        }
        
        /// <summary>
        /// Get the value of the Mandant property for the specified entity reference path.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MandantenSingle Mandant {
            get {
                if ( this.IsComposable == false ) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null)) {
                    this._Mandant = new MandantenSingle(this.Context, this.GetPath(@"Mandant"));
                }
                return this._Mandant;
            }
        }
        
        /// <summary>
        /// Get the value of the Mietobjekt property for the specified entity reference path.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MietobjekteSingle Mietobjekt {
            get {
                if ( this.IsComposable == false ) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mietobjekt == null)) {
                    this._Mietobjekt = new MietobjekteSingle(this.Context, this.GetPath(@"Mietobjekt"));
                }
                return this._Mietobjekt;
            }
        }
    }
    
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class Kostenpauschalen : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MietobjektRessourceID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BetragFormel;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BedingungFormel;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Gültigkeit;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mietobjekte _Mietobjekt;

        /// <summary>
        /// Create a new Kostenpauschalen object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="bezeichnung">Initial value of the Bezeichnung property.</param>
        /// <param name="gültigkeit">Initial value of the Gültigkeit property.</param>
        /// <param name="techDaten">Initial value of the TechDaten property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Kostenpauschalen CreateKostenpauschalen(int ID, string bezeichnung, ZeitraumType gültigkeit, TechDatenType techDaten) {
            Kostenpauschalen kostenpauschalen = new Kostenpauschalen();
            kostenpauschalen.ID = ID;
            kostenpauschalen.Bezeichnung = bezeichnung;
            if ((gültigkeit == null)) {
                throw new System.ArgumentNullException("gültigkeit");
            }
            kostenpauschalen.Gültigkeit = gültigkeit;
            if ((techDaten == null)) {
                throw new System.ArgumentNullException("techDaten");
            }
            kostenpauschalen.TechDaten = techDaten;
            return kostenpauschalen;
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
        public virtual System.Nullable<int> MandantID {
            get {
                return this._MandantID;
            }
            set {
                this._MandantID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MietobjektRessourceID {
            get {
                return this._MietobjektRessourceID;
            }
            set {
                this._MietobjektRessourceID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung {
            get {
                return this._Bezeichnung;
            }
            set {
                this._Bezeichnung = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string BetragFormel {
            get {
                return this._BetragFormel;
            }
            set {
                this._BetragFormel = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string BedingungFormel {
            get {
                return this._BedingungFormel;
            }
            set {
                this._BedingungFormel = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Gültigkeit is required.")]
        public virtual ZeitraumType Gültigkeit {
            get {
                return this._Gültigkeit;
            }
            set {
                this._Gültigkeit = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TechDaten is required.")]
        public virtual TechDatenType TechDaten {
            get {
                return this._TechDaten;
            }
            set {
                this._TechDaten = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften {
            get {
                return this._Eigenschaften;
            }
            set {
                this._Eigenschaften = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Mandanten Mandant {
            get {
                return this._Mandant;
            }
            set {
                this._Mandant = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Mietobjekte Mietobjekt {
            get {
                return this._Mietobjekt;
            }
            set {
                this._Mietobjekt = value;
            }
        }
    }
}

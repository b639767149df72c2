namespace Raldero.connect.core.Clients {
    public partial class KostenstellenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Kostenstellen> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private WirtschaftsjahreSingle _Wirtschaftsjahr;
        
        /// <summary>
        /// Initialize a new KostenstellenSingle object.
        /// </summary>
        public KostenstellenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new KostenstellenSingle object.
        /// </summary>
        public KostenstellenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new KostenstellenSingle object.
        /// </summary>
        public KostenstellenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Kostenstellen> query) : 
                base(query) {
        }
        
        /// <summary>
        /// Get the value of the Wirtschaftsjahr property for the specified entity reference path.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual WirtschaftsjahreSingle Wirtschaftsjahr {
            get {
                if ( this.IsComposable == false ) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Wirtschaftsjahr == null)) {
                    this._Wirtschaftsjahr = new WirtschaftsjahreSingle(this.Context, this.GetPath(@"Wirtschaftsjahr"));
                }
                return this._Wirtschaftsjahr;
            }
        }
    }
    
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public partial class Kostenstellen : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _WirtschaftsjahrID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _KostNr;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kurzbezeichnung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Wirtschaftsjahre _Wirtschaftsjahr;
        
        /// <summary>
        /// Create a new Kostenstellen object.
        /// </summary>
        /// <param name="ID">Initial value of the ID property.</param>
        /// <param name="kostNr">Initial value of the KostNr property.</param>
        /// <param name="bezeichnung">Initial value of the Bezeichnung property.</param>
        /// <param name="kurzbezeichnung">Initial value of the Kurzbezeichnung property.</param>
        /// <param name="wirtschaftsjahr">Initial value of the Wirtschaftsjahr property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Kostenstellen CreateKostenstellen(int ID, string kostNr, string bezeichnung, string kurzbezeichnung, Wirtschaftsjahre wirtschaftsjahr) {
            Kostenstellen kostenstellen = new Kostenstellen();
            kostenstellen.ID = ID;
            kostenstellen.KostNr = kostNr;
            kostenstellen.Bezeichnung = bezeichnung;
            kostenstellen.Kurzbezeichnung = kurzbezeichnung;
            if ((wirtschaftsjahr == null)) {
                throw new System.ArgumentNullException("wirtschaftsjahr");
            }
            kostenstellen.Wirtschaftsjahr = wirtschaftsjahr;
            return kostenstellen;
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
        public virtual System.Nullable<int> WirtschaftsjahrID {
            get {
                return this._WirtschaftsjahrID;
            }
            set {
                this._WirtschaftsjahrID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="KostNr is required.")]
        public virtual string KostNr {
            get {
                return this._KostNr;
            }
            set {
                this._KostNr = value;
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
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Kurzbezeichnung is required.")]
        public virtual string Kurzbezeichnung {
            get {
                return this._Kurzbezeichnung;
            }
            set {
                this._Kurzbezeichnung = value;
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
        public virtual string Eigenschaften {
            get {
                return this._Eigenschaften;
            }
            set {
                this._Eigenschaften = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Wirtschaftsjahr is required.")]
        public virtual Wirtschaftsjahre Wirtschaftsjahr {
            get {
                return this._Wirtschaftsjahr;
            }
            set {
                this._Wirtschaftsjahr = value;
            }
        }
    }
}

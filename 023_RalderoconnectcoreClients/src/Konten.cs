namespace Raldero.connect.core.Clients {
    
    /// <summary>
    /// There are no comments for Konten in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Konten : Microsoft.OData.Client.BaseEntityType {
        /// <summary>
        /// Create a new Konten object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="techDaten">Initial value of TechDaten.</param>
        /// <param name="wirtschaftsjahr">Initial value of Wirtschaftsjahr.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Konten CreateKonten(int ID, TechDatenType techDaten, Wirtschaftsjahre wirtschaftsjahr) {
            Konten konten = new Konten();
            konten.ID = ID;
            if ((techDaten == null)) {
                throw new System.ArgumentNullException("techDaten");
            }
            konten.TechDaten = techDaten;
            if ((wirtschaftsjahr == null)) {
                throw new System.ArgumentNullException("wirtschaftsjahr");
            }
            konten.Wirtschaftsjahr = wirtschaftsjahr;
            return konten;
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        /// <summary>
        /// There are no comments for Property ID in the schema.
        /// </summary>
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
        private System.Nullable<int> _WirtschaftsjahrID;
        
        /// <summary>
        /// There are no comments for Property WirtschaftsjahrID in the schema.
        /// </summary>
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
        private System.Nullable<int> _Konto;
        
        /// <summary>
        /// There are no comments for Property Konto in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Konto {
            get {
                return this._Konto;
            }
            set {
                this._Konto = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beschriftung;
        
        /// <summary>
        /// There are no comments for Property Beschriftung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Beschriftung {
            get {
                return this._Beschriftung;
            }
            set {
                this._Beschriftung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<bool> _IndividuelleBeschriftung;
        
        /// <summary>
        /// There are no comments for Property IndividuelleBeschriftung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<bool> IndividuelleBeschriftung {
            get {
                return this._IndividuelleBeschriftung;
            }
            set {
                this._IndividuelleBeschriftung = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Zusatzfunktion;
        
        /// <summary>
        /// There are no comments for Property Zusatzfunktion in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Zusatzfunktion {
            get {
                return this._Zusatzfunktion;
            }
            set {
                this._Zusatzfunktion = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Kontoart;
        
        /// <summary>
        /// There are no comments for Property Kontoart in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Kontoart {
            get {
                return this._Kontoart;
            }
            set {
                this._Kontoart = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BUSchluessel;
        
        /// <summary>
        /// There are no comments for Property BUSchluessel in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string BUSchluessel {
            get {
                return this._BUSchluessel;
            }
            set {
                this._BUSchluessel = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _HFTyp;
        
        /// <summary>
        /// There are no comments for Property HFTyp in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> HFTyp {
            get {
                return this._HFTyp;
            }
            set {
                this._HFTyp = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Funktion;
        
        /// <summary>
        /// There are no comments for Property Funktion in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Funktion {
            get {
                return this._Funktion;
            }
            set {
                this._Funktion = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _FE;
        
        /// <summary>
        /// There are no comments for Property FE in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> FE {
            get {
                return this._FE;
            }
            set {
                this._FE = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kontenzweck;
        
        /// <summary>
        /// There are no comments for Property Kontenzweck in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Kontenzweck {
            get {
                return this._Kontenzweck;
            }
            set {
                this._Kontenzweck = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        /// <summary>
        /// There are no comments for Property TechDaten in the schema.
        /// </summary>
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
        private System.Nullable<int> _SteuerartID;
        
        /// <summary>
        /// There are no comments for Property SteuerartID in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> SteuerartID {
            get {
                return this._SteuerartID;
            }
            set {
                this._SteuerartID = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<AufträgeLeistungen> _AufträgeLeistungen = new System.Collections.ObjectModel.Collection<AufträgeLeistungen>();
        
        /// <summary>
        /// There are no comments for Auftr&#228;geLeistungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AufträgeLeistungen> AufträgeLeistungen {
            get {
                return this._AufträgeLeistungen;
            }
            set {
                this._AufträgeLeistungen = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Steuerarten _Steuerart;
        
        /// <summary>
        /// There are no comments for Property Steuerart in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Steuerarten Steuerart {
            get {
                return this._Steuerart;
            }
            set {
                this._Steuerart = value;
            }
        }
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Wirtschaftsjahre _Wirtschaftsjahr;
        
        /// <summary>
        /// There are no comments for Property Wirtschaftsjahr in the schema.
        /// </summary>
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

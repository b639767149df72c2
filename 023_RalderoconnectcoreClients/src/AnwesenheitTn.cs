namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for AnwesenheitTn in the schema.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute(new string[] {
            "Datum",
            "Herkunft",
            "TeilnahmeverlaufID"})]
    public partial class AnwesenheitTn : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _TeilnahmeverlaufID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.DateTimeOffset _Datum;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _Herkunft;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AnwesenheitsschluesselID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _PlanungsschluesselID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AwMinuten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _FehlMinuten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _PlanAwMinuten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<System.DateTimeOffset> _LetzteAenderung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _LetzteAenderungUser;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<long> _HerkunftID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AnwesenheitsschluesselSekundärID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _PlanungsschluesselSekundärID;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _AwMinutenSekundär;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _FehlMinutenSekundär;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _PlanAwMinutenSekundär;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnahmeverlauf _Teilnahmeverlauf;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Anwesenheitsschluessel _Anwesenheitsschluessel;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Anwesenheitsschluessel _AnwesenheitsschluesselSekundär;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Anwesenheitsschluessel _Planungsschluessel;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Anwesenheitsschluessel _PlanungsschluesselSekundär;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<AnwesenheitTnTexte> _Texte = new System.Collections.ObjectModel.Collection<AnwesenheitTnTexte>();
        
        /// <summary>
        /// Create a new AnwesenheitTn object.
        /// </summary>
        /// <param name="teilnahmeverlaufID">Initial value of the TeilnahmeverlaufID property.</param>
        /// <param name="datum">Initial value of the Datum property.</param>
        /// <param name="herkunft">Initial value of the Herkunft property.</param>
        /// <param name="teilnahmeverlauf">Initial value of the Teilnahmeverlauf property.</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static AnwesenheitTn CreateAnwesenheitTn(int teilnahmeverlaufID, System.DateTimeOffset datum, int herkunft, Teilnahmeverlauf teilnahmeverlauf) {
            AnwesenheitTn anwesenheitTn = new AnwesenheitTn();
            anwesenheitTn.TeilnahmeverlaufID = teilnahmeverlaufID;
            anwesenheitTn.Datum = datum;
            anwesenheitTn.Herkunft = herkunft;
            if ((teilnahmeverlauf == null)) {
                throw new System.ArgumentNullException("teilnahmeverlauf");
            }
            anwesenheitTn.Teilnahmeverlauf = teilnahmeverlauf;
            return anwesenheitTn;
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="TeilnahmeverlaufID is required.")]
        public virtual int TeilnahmeverlaufID {
            get {
                return this._TeilnahmeverlaufID;
            }
            set {
                this._TeilnahmeverlaufID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Datum is required.")]
        public virtual System.DateTimeOffset Datum {
            get {
                return this._Datum;
            }
            set {
                this._Datum = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Herkunft is required.")]
        public virtual int Herkunft {
            get {
                return this._Herkunft;
            }
            set {
                this._Herkunft = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AnwesenheitsschluesselID {
            get {
                return this._AnwesenheitsschluesselID;
            }
            set {
                this._AnwesenheitsschluesselID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> PlanungsschluesselID {
            get {
                return this._PlanungsschluesselID;
            }
            set {
                this._PlanungsschluesselID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AwMinuten {
            get {
                return this._AwMinuten;
            }
            set {
                this._AwMinuten = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> FehlMinuten {
            get {
                return this._FehlMinuten;
            }
            set {
                this._FehlMinuten = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> PlanAwMinuten {
            get {
                return this._PlanAwMinuten;
            }
            set {
                this._PlanAwMinuten = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<System.DateTimeOffset> LetzteAenderung {
            get {
                return this._LetzteAenderung;
            }
            set {
                this._LetzteAenderung = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> LetzteAenderungUser {
            get {
                return this._LetzteAenderungUser;
            }
            set {
                this._LetzteAenderungUser = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<long> HerkunftID {
            get {
                return this._HerkunftID;
            }
            set {
                this._HerkunftID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AnwesenheitsschluesselSekundärID {
            get {
                return this._AnwesenheitsschluesselSekundärID;
            }
            set {
                this._AnwesenheitsschluesselSekundärID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> PlanungsschluesselSekundärID {
            get {
                return this._PlanungsschluesselSekundärID;
            }
            set {
                this._PlanungsschluesselSekundärID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> AwMinutenSekundär {
            get {
                return this._AwMinutenSekundär;
            }
            set {
                this._AwMinutenSekundär = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> FehlMinutenSekundär {
            get {
                return this._FehlMinutenSekundär;
            }
            set {
                this._FehlMinutenSekundär = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> PlanAwMinutenSekundär {
            get {
                return this._PlanAwMinutenSekundär;
            }
            set {
                this._PlanAwMinutenSekundär = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Teilnahmeverlauf is required.")]
        public virtual Teilnahmeverlauf Teilnahmeverlauf {
            get {
                return this._Teilnahmeverlauf;
            }
            set {
                this._Teilnahmeverlauf = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Anwesenheitsschluessel Anwesenheitsschluessel {
            get {
                return this._Anwesenheitsschluessel;
            }
            set {
                this._Anwesenheitsschluessel = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Anwesenheitsschluessel AnwesenheitsschluesselSekundär {
            get {
                return this._AnwesenheitsschluesselSekundär;
            }
            set {
                this._AnwesenheitsschluesselSekundär = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Anwesenheitsschluessel Planungsschluessel {
            get {
                return this._Planungsschluessel;
            }
            set {
                this._Planungsschluessel = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Anwesenheitsschluessel PlanungsschluesselSekundär {
            get {
                return this._PlanungsschluesselSekundär;
            }
            set {
                this._PlanungsschluesselSekundär = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<AnwesenheitTnTexte> Texte {
            get {
                return this._Texte;
            }
            set {
                this._Texte = value;
            }
        }
    }
}

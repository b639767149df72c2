namespace Raldero.connect.core.Clients {
    
    
    /// <summary>
    /// There are no comments for ProfilingVorlagenKompetenzen in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class ProfilingVorlagenKompetenzen : Microsoft.OData.Client.BaseEntityType {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<ProfilingVorlagenIndikatoren> _Indikatoren = new System.Collections.ObjectModel.Collection<ProfilingVorlagenIndikatoren>();
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ProfilingVorlagenKompetenzen CreateProfilingVorlagenKompetenzen(int ID, string bezeichnung, Raldero.connect.core.Clients.Kompetenzen basiskompetenz, ProfilingVorlagen profilvorlage) {
            ProfilingVorlagenKompetenzen profilingVorlagenKompetenzen = new ProfilingVorlagenKompetenzen();
            profilingVorlagenKompetenzen.ID = ID;
            profilingVorlagenKompetenzen.Bezeichnung = bezeichnung;
            if ((basiskompetenz == null)) {
                throw new System.ArgumentNullException("basiskompetenz");
            }
            profilingVorlagenKompetenzen.Basiskompetenz = basiskompetenz;
            if ((profilvorlage == null)) {
                throw new System.ArgumentNullException("profilvorlage");
            }
            profilingVorlagenKompetenzen.Profilvorlage = profilvorlage;
            return profilingVorlagenKompetenzen;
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
        private int _ID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> ProfilvorlageID {
            get {
                return this._ProfilvorlageID;
            }
            set {
                this._ProfilvorlageID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ProfilvorlageID;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> KompetenzID {
            get {
                return this._KompetenzID;
            }
            set {
                this._KompetenzID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _KompetenzID;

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
        private string _Bezeichnung;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Beschreibung {
            get {
                return this._Beschreibung;
            }
            set {
                this._Beschreibung = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beschreibung;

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
        private TechDatenType _TechDaten;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> Reihenfolge {
            get {
                return this._Reihenfolge;
            }
            set {
                this._Reihenfolge = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _Reihenfolge;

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
        private string _Eigenschaften;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Basiskompetenz is required.")]
        public virtual Raldero.connect.core.Clients.Kompetenzen Basiskompetenz {
            get {
                return this._Basiskompetenz;
            }
            set {
                this._Basiskompetenz = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.Kompetenzen _Basiskompetenz;

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Profilvorlage is required.")]
        public virtual ProfilingVorlagen Profilvorlage {
            get {
                return this._Profilvorlage;
            }
            set {
                this._Profilvorlage = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ProfilingVorlagen _Profilvorlage;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<ProfilingVorlagenIndikatoren> Indikatoren {
            get {
                return this._Indikatoren;
            }
            set {
                this._Indikatoren = value;
            }
        }
    }
}

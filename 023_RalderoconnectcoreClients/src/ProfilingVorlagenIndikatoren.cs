namespace Raldero.connect.core.Clients {
    
    
    /// <summary>
    /// There are no comments for ProfilingVorlagenIndikatoren in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class ProfilingVorlagenIndikatoren : Microsoft.OData.Client.BaseEntityType {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<ProfilingTnWerte> _ProfilingTnWerte = new System.Collections.ObjectModel.Collection<ProfilingTnWerte>();

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<ProfilingVorlagenFormulareIndikatoren> _ProfilingVorlagenFormulareIndikatoren = new System.Collections.ObjectModel.Collection<ProfilingVorlagenFormulareIndikatoren>();
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static ProfilingVorlagenIndikatoren CreateProfilingVorlagenIndikatoren(int ID, string bezeichnung, ProfilingVorlagenKompetenzen profilkompetenz) {
            ProfilingVorlagenIndikatoren profilingVorlagenIndikatoren = new ProfilingVorlagenIndikatoren();
            profilingVorlagenIndikatoren.ID = ID;
            profilingVorlagenIndikatoren.Bezeichnung = bezeichnung;
            if ((profilkompetenz == null)) {
                throw new System.ArgumentNullException("profilkompetenz");
            }
            profilingVorlagenIndikatoren.Profilkompetenz = profilkompetenz;
            return profilingVorlagenIndikatoren;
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
        public virtual System.Nullable<int> ProfilkompetenzID {
            get {
                return this._ProfilkompetenzID;
            }
            set {
                this._ProfilkompetenzID = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _ProfilkompetenzID;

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
        public virtual System.Collections.ObjectModel.Collection<ProfilingTnWerte> ProfilingTnWerte {
            get {
                return this._ProfilingTnWerte;
            }
            set {
                this._ProfilingTnWerte = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<ProfilingVorlagenFormulareIndikatoren> ProfilingVorlagenFormulareIndikatoren {
            get {
                return this._ProfilingVorlagenFormulareIndikatoren;
            }
            set {
                this._ProfilingVorlagenFormulareIndikatoren = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Profilkompetenz is required.")]
        public virtual Raldero.connect.core.Clients.ProfilingVorlagenKompetenzen Profilkompetenz {
            get {
                return this._Profilkompetenz;
            }
            set {
                this._Profilkompetenz = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Raldero.connect.core.Clients.ProfilingVorlagenKompetenzen _Profilkompetenz;
    }
}

using System;

namespace Raldero.connect.core.Clients {
    /// <summary>
    /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
    /// </summary>
    public class BeendigungsgruendeSingle : Microsoft.OData.Client.DataServiceQuerySingle<Beendigungsgruende> {
        
        /// <summary>
        /// The _Auftrag.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeSingle _Auftrag;
        
        /// <summary>
        /// The _Abschnitt.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeStufenSingle _Abschnitt;
        
        /// <summary>
        /// The _Auftragstyp.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeTypenSingle _Auftragstyp;
        
        /// <summary>
        /// The _Mandant.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;
        
        /// <summary>
        /// The _Massnahmeergebnisse.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Massnahmeergebnisse> _Massnahmeergebnisse;
        
        /// <summary>
        /// The _Maßnahmeergebnisse weitere Entwicklung.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<MaßnahmeergebnisseWeitereEntwicklung> _MaßnahmeergebnisseWeitereEntwicklung;
        
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="BeendigungsgruendeSingle"/>-Klasse.
        /// </summary>
        /// <param name="context">Der Kontext für den <see cref="BeendigungsgruendeSingle"/>.</param>
        /// <param name="path">Der Pfad für die-EntitySingle "BeendigungsgruendeSingle".</param>
        public BeendigungsgruendeSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="BeendigungsgruendeSingle"/>-Klasse.
        /// </summary>
        /// <param name="context">Der Kontext für den <see cref="BeendigungsgruendeSingle"/>.</param>
        /// <param name="path">Der Pfad für die-EntitySingle "BeendigungsgruendeSingle".</param>
        /// <param name="isComposable">verknüpfbares Ziel.</param>
        public BeendigungsgruendeSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="BeendigungsgruendeSingle"/>-Klasse.
        /// </summary>
        /// <param name="query">Die DataServiceQuerySingle-Instanz, von der die aktuelle DataServiceQuerySingle abgeleitet wird.</param>
        public BeendigungsgruendeSingle(Microsoft.OData.Client.DataServiceQuerySingle<Beendigungsgruende> query) : 
                base(query) {
        }

        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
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
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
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
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeTypenSingle Auftragstyp {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Auftragstyp == null)) {
                    this._Auftragstyp = new AuftraegeTypenSingle(this.Context, this.GetPath("Auftragstyp"));
                }
                return this._Auftragstyp;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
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
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Massnahmeergebnisse> Massnahmeergebnisse {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Massnahmeergebnisse == null)) {
                    this._Massnahmeergebnisse = this.Context.CreateQuery<Massnahmeergebnisse>(this.GetPath("Massnahmeergebnisse"));
                }
                return this._Massnahmeergebnisse;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<MaßnahmeergebnisseWeitereEntwicklung> MaßnahmeergebnisseWeitereEntwicklung {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MaßnahmeergebnisseWeitereEntwicklung == null)) {
                    this._MaßnahmeergebnisseWeitereEntwicklung = this.Context.CreateQuery<MaßnahmeergebnisseWeitereEntwicklung>(this.GetPath("MaßnahmeergebnisseWeitereEntwicklung"));
                }
                return this._MaßnahmeergebnisseWeitereEntwicklung;
            }
        }
    }
    /// <summary>
    /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Beendigungsgruende : Microsoft.OData.Client.BaseEntityType {
        
        /// <summary>
        /// The _ID.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;

        /// <summary>
        /// The _Typ Emaw.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _TypEmaw;
        
        /// <summary>
        /// The _Bezeichnung.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        
        /// <summary>
        /// The _Kurzel.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kuerzel;
        
        /// <summary>
        /// The _Beschreibung.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beschreibung;
        
        /// <summary>
        /// The _Mandant ID.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _MandantID;
        
        /// <summary>
        /// The _Auftrag ID.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AuftragID;
        
        /// <summary>
        /// The _Abschnitt ID.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AbschnittID;
        
        /// <summary>
        /// The _Tech Daten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        /// <summary>
        /// The _Ist Unbestimmt.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _IstUnbestimmt;
        
        /// <summary>
        /// The _Auftragstyp ID.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AuftragstypID;
        
        /// <summary>
        /// The _Eigenschaften.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;

        /// <summary>
        /// The _Auftrag.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Auftraege _Auftrag;
        
        /// <summary>
        /// The _Abschnitt.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeStufen _Abschnitt;
        
        /// <summary>
        /// The _Auftragstyp.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AuftraegeTypen _Auftragstyp;

        /// <summary>
        /// The _Mandant.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;

        /// <summary>
        /// Die _Massnahmeergebnisse.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Massnahmeergebnisse> _Massnahmeergebnisse = new System.Collections.ObjectModel.Collection<Massnahmeergebnisse>();
        
        /// <summary>
        /// Die _Maßnahmeergebnisse weitere Entwicklung.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<MaßnahmeergebnisseWeitereEntwicklung> _MaßnahmeergebnisseWeitereEntwicklung = new System.Collections.ObjectModel.Collection<MaßnahmeergebnisseWeitereEntwicklung>();
        
        /// <summary>
        /// Erstellt eine neue <see cref="Beendigungsgruende"/>-Instanz.
        /// </summary>
        /// <param name="iD">Anfangswert der ID-Eigenschaft.</param>
        /// <param name="bezeichnung">Anfangswert der Bezeichnung-Eigenschaft.</param>
        /// <param name="kuerzel">Anfangswert der Kuerzel-Eigenschaft.</param>
        /// <param name="techDaten">Anfangswert der TechDaten-Eigenschaft.</param>
        /// <returns>Die neue Instanz der <see cref="Beendigungsgruende"/>.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Beendigungsgruende CreateBeendigungsgruende(int ID, string bezeichnung, string kuerzel, TechDatenType techDaten) {
            Beendigungsgruende beendigungsgruende = new Beendigungsgruende();
            beendigungsgruende.ID = ID;
            beendigungsgruende.Bezeichnung = bezeichnung;
            beendigungsgruende.Kuerzel = kuerzel;
            if ((techDaten == null)) {
                throw new System.ArgumentNullException("techDaten");
            }
            beendigungsgruende.TechDaten = techDaten;
            return beendigungsgruende;
        }

        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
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
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string TypEmaw {
            get {
                return this._TypEmaw;
            }
            set {
                this._TypEmaw = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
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
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Kuerzel is required.")]
        public virtual string Kuerzel {
            get {
                return this._Kuerzel;
            }
            set {
                this._Kuerzel = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Beschreibung {
            get {
                return this._Beschreibung;
            }
            set {
                this._Beschreibung = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> MandantID {
            get {
                return this._MandantID;
            }
            set {
                this._MandantID = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AuftragID {
            get {
                return this._AuftragID;
            }
            set {
                this._AuftragID = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AbschnittID {
            get {
                return this._AbschnittID;
            }
            set {
                this._AbschnittID = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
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
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> IstUnbestimmt {
            get {
                return this._IstUnbestimmt;
            }
            set {
                this._IstUnbestimmt = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AuftragstypID {
            get {
                return this._AuftragstypID;
            }
            set {
                this._AuftragstypID = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften {
            get {
                return this._Eigenschaften;
            }
            set {
                this._Eigenschaften = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Auftraege Auftrag {
            get {
                return this._Auftrag;
            }
            set {
                this._Auftrag = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeStufen Abschnitt {
            get {
                return this._Abschnitt;
            }
            set {
                this._Abschnitt = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AuftraegeTypen Auftragstyp {
            get {
                return this._Auftragstyp;
            }
            set {
                this._Auftragstyp = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Mandanten Mandant {
            get {
                return this._Mandant;
            }
            set {
                this._Mandant = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Massnahmeergebnisse> Massnahmeergebnisse {
            get {
                return this._Massnahmeergebnisse;
            }
            set {
                this._Massnahmeergebnisse = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<MaßnahmeergebnisseWeitereEntwicklung> MaßnahmeergebnisseWeitereEntwicklung {
            get {
                return this._MaßnahmeergebnisseWeitereEntwicklung;
            }
            set {
                this._MaßnahmeergebnisseWeitereEntwicklung = value;
            }
        }
    }
}

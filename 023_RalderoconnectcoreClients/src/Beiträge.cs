using System;

namespace Raldero.connect.core.Clients {
    /// <summary>
    /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
    /// </summary>
    public class BeiträgeSingle : Microsoft.OData.Client.DataServiceQuerySingle<Beiträge> {
        
        /// <summary>
        /// The _Gruppe.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnehmerfilterSingle _Gruppe;
        
        /// <summary>
        /// The _Mandant.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;
        
        /// <summary>
        /// The _Mitgliedsbeiträge.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Mitgliedsbeiträge> _Mitgliedsbeiträge;
        
        /// <summary>
        /// The _Vereinsdaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VereinsdatenSingle _Vereinsdaten;
        
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="BeiträgeSingle"/>-Klasse.
        /// </summary>
        /// <param name="context">Der Kontext für den <see cref="BeiträgeSingle"/>.</param>
        /// <param name="path">Der Pfad für die-EntitySingle "BeiträgeSingle".</param>
        public BeiträgeSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="BeiträgeSingle"/>-Klasse.
        /// </summary>
        /// <param name="context">Der Kontext für den <see cref="BeiträgeSingle"/>.</param>
        /// <param name="path">Der Pfad für die-EntitySingle "BeiträgeSingle".</param>
        /// <param name="isComposable">verknüpfbares Ziel.</param>
        public BeiträgeSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="BeiträgeSingle"/>-Klasse.
        /// </summary>
        /// <param name="query">Die DataServiceQuerySingle-Instanz, von der die aktuelle DataServiceQuerySingle abgeleitet wird.</param>
        public BeiträgeSingle(Microsoft.OData.Client.DataServiceQuerySingle<Beiträge> query) : 
                base(query) {
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnehmerfilterSingle Gruppe {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Gruppe == null)) {
                    this._Gruppe = new TeilnehmerfilterSingle(this.Context, this.GetPath("Gruppe"));
                }
                return this._Gruppe;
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
        public virtual Microsoft.OData.Client.DataServiceQuery<Mitgliedsbeiträge> Mitgliedsbeiträge {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mitgliedsbeiträge == null)) {
                    this._Mitgliedsbeiträge = this.Context.CreateQuery<Mitgliedsbeiträge>(this.GetPath("Mitgliedsbeiträge"));
                }
                return this._Mitgliedsbeiträge;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VereinsdatenSingle Vereinsdaten {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vereinsdaten == null)) {
                    this._Vereinsdaten = new VereinsdatenSingle(this.Context, this.GetPath("Vereinsdaten"));
                }
                return this._Vereinsdaten;
            }
        }
    }
    /// <summary>
    /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
    /// </summary>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Beiträge : Microsoft.OData.Client.BaseEntityType {
        
        /// <summary>
        /// The _ID.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        /// <summary>
        /// The _Vereinsdaten ID.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _VereinsdatenID;
        
        /// <summary>
        /// The _Bezeichnung.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        
        /// <summary>
        /// The _Zweck.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Zweck;
        
        /// <summary>
        /// The _Gültigkeitszeitraum.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Gültigkeitszeitraum;
        
        /// <summary>
        /// The _Bedingung alter von.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _BedingungAlterVon;
        
        /// <summary>
        /// The _Bedingung alter bis.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _BedingungAlterBis;
        
        /// <summary>
        /// The _Bedingung mitgliedschaftsart.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _BedingungMitgliedschaftsart;
        
        /// <summary>
        /// The _Bedingung merkmal.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _BedingungMerkmal;
        
        /// <summary>
        /// The _Bedingung gruppe ID.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _BedingungGruppeID;
        
        /// <summary>
        /// The _Betrag.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<decimal> _Betrag;
        
        /// <summary>
        /// The _Intervall.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Intervall;
        
        /// <summary>
        /// The _Anteil intervall.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _AnteilIntervall;
        
        /// <summary>
        /// The _Tech Daten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        /// <summary>
        /// The _Mandant ID.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _MandantID;
        
        /// <summary>
        /// The _Konto.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Konto;
        
        /// <summary>
        /// The _Buchungsschlüssel.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Buchungsschlüssel;
        
        /// <summary>
        /// The _Bedingung zusatzbeitrag.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _BedingungZusatzbeitrag;
        
        /// <summary>
        /// The _Eigenschaften.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;

        /// <summary>
        /// The _Gruppe.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Teilnehmerfilter _Gruppe;

        /// <summary>
        /// The _Mandant.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;

        /// <summary>
        /// Die _Mitgliedsbeiträge.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Mitgliedsbeiträge> _Mitgliedsbeiträge = new System.Collections.ObjectModel.Collection<Mitgliedsbeiträge>();
        
        /// <summary>
        /// The _Vereinsdaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Vereinsdaten _Vereinsdaten;
        
        /// <summary>
        /// Erstellt eine neue <see cref="Beiträge"/>-Instanz.
        /// </summary>
        /// <param name="iD">Anfangswert der ID-Eigenschaft.</param>
        /// <param name="vereinsdatenID">Anfangswert der VereinsdatenID-Eigenschaft.</param>
        /// <param name="bezeichnung">Anfangswert der Bezeichnung-Eigenschaft.</param>
        /// <param name="mandant">Anfangswert der Mandant-Eigenschaft.</param>
        /// <param name="vereinsdaten">Anfangswert der Vereinsdaten-Eigenschaft.</param>
        /// <returns>Die neue Instanz der <see cref="Beiträge"/>.</returns>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Beiträge CreateBeiträge(int ID, int vereinsdatenID, string bezeichnung, Mandanten mandant, Vereinsdaten vereinsdaten) {
            Beiträge beiträge = new Beiträge();
            beiträge.ID = ID;
            beiträge.VereinsdatenID = vereinsdatenID;
            beiträge.Bezeichnung = bezeichnung;
            if ((mandant == null)) {
                throw new System.ArgumentNullException("mandant");
            }
            beiträge.Mandant = mandant;
            if ((vereinsdaten == null)) {
                throw new System.ArgumentNullException("vereinsdaten");
            }
            beiträge.Vereinsdaten = vereinsdaten;
            return beiträge;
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
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="VereinsdatenID is required.")]
        public virtual int VereinsdatenID {
            get {
                return this._VereinsdatenID;
            }
            set {
                this._VereinsdatenID = value;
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
        public virtual string Zweck {
            get {
                return this._Zweck;
            }
            set {
                this._Zweck = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType Gültigkeitszeitraum {
            get {
                return this._Gültigkeitszeitraum;
            }
            set {
                this._Gültigkeitszeitraum = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> BedingungAlterVon {
            get {
                return this._BedingungAlterVon;
            }
            set {
                this._BedingungAlterVon = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> BedingungAlterBis {
            get {
                return this._BedingungAlterBis;
            }
            set {
                this._BedingungAlterBis = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> BedingungMitgliedschaftsart {
            get {
                return this._BedingungMitgliedschaftsart;
            }
            set {
                this._BedingungMitgliedschaftsart = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string BedingungMerkmal {
            get {
                return this._BedingungMerkmal;
            }
            set {
                this._BedingungMerkmal = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> BedingungGruppeID {
            get {
                return this._BedingungGruppeID;
            }
            set {
                this._BedingungGruppeID = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<decimal> Betrag {
            get {
                return this._Betrag;
            }
            set {
                this._Betrag = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Intervall {
            get {
                return this._Intervall;
            }
            set {
                this._Intervall = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> AnteilIntervall {
            get {
                return this._AnteilIntervall;
            }
            set {
                this._AnteilIntervall = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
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
        public virtual Nullable<int> Konto {
            get {
                return this._Konto;
            }
            set {
                this._Konto = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Buchungsschlüssel {
            get {
                return this._Buchungsschlüssel;
            }
            set {
                this._Buchungsschlüssel = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> BedingungZusatzbeitrag {
            get {
                return this._BedingungZusatzbeitrag;
            }
            set {
                this._BedingungZusatzbeitrag = value;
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
        public virtual Teilnehmerfilter Gruppe {
            get {
                return this._Gruppe;
            }
            set {
                this._Gruppe = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Mandant is required.")]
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
        public virtual System.Collections.ObjectModel.Collection<Mitgliedsbeiträge> Mitgliedsbeiträge {
            get {
                return this._Mitgliedsbeiträge;
            }
            set {
                this._Mitgliedsbeiträge = value;
            }
        }
        
        /// <summary>
        /// Es gibt keine Dokumentation zu diesem Element in den vom Dienst verfügbar gemachten Metadaten.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage="Vereinsdaten is required.")]
        public virtual Vereinsdaten Vereinsdaten {
            get {
                return this._Vereinsdaten;
            }
            set {
                this._Vereinsdaten = value;
            }
        }
    }
}

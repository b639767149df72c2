namespace Raldero.connect.core.Clients {
    using System;
    using Microsoft.OData.Client;
    using System.ComponentModel.DataAnnotations;
    
    /// <summary>
    /// There are no comments for Produkte in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Produkte : Microsoft.OData.Client.BaseEntityType {
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ID;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private int _ProduktgruppenID;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _ProduktNr;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Bezeichnung;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kurzbezeichnung;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Beschreibung;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Erlöskonto;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Kostenkonto;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kostenstelle;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Kostentraeger;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TechDatenType _TechDaten;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<decimal> _Preis;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _SteuerartID;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Einheit;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _Buchungsschlüssel;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _KostenstelleAlt;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _KostenträgerAlt;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private ZeitraumType _Gültigkeit;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _IstÄnderung;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<bool> _IstVariante;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Nullable<int> _OriginalProduktID;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private string _Eigenschaften;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Angebote> _Angebote = new System.Collections.ObjectModel.Collection<Angebote>();
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Auftraege> _AuftraegeFk = new System.Collections.ObjectModel.Collection<Auftraege>();
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Auftraege> _AuftraegeMae = new System.Collections.ObjectModel.Collection<Auftraege>();
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Auftraege> _AuftraegeMkp = new System.Collections.ObjectModel.Collection<Auftraege>();
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Auftraege> _AuftraegeVz = new System.Collections.ObjectModel.Collection<Auftraege>();
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Auftraege> _Auftraege = new System.Collections.ObjectModel.Collection<Auftraege>();
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Kontingente> _Kontingente = new System.Collections.ObjectModel.Collection<Kontingente>();
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Produktbilder> _Produktbilder = new System.Collections.ObjectModel.Collection<Produktbilder>();
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Produkte _OriginalProdukt;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Produkte> _ProduktÄnderungen = new System.Collections.ObjectModel.Collection<Produkte>();
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Produktgruppen _Produktgruppe;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Ressourcen> _Ressourcen = new System.Collections.ObjectModel.Collection<Ressourcen>();
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Ressourcenarten> _Ressourcenarten = new System.Collections.ObjectModel.Collection<Ressourcenarten>();
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Rechnungspositionen> _Rechnungspositionen = new System.Collections.ObjectModel.Collection<Rechnungspositionen>();
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Steuerarten _Steuerart;
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Leistungen> _Leistungen = new System.Collections.ObjectModel.Collection<Leistungen>();
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Unterrichte> _Unterrichte = new System.Collections.ObjectModel.Collection<Unterrichte>();
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Collections.ObjectModel.Collection<Verträge> _Verträge = new System.Collections.ObjectModel.Collection<Verträge>();

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        #pragma warning disable 108, 114
        public static Produkte CreateProdukte(int ID, int produktgruppenID, string bezeichnung, string kurzbezeichnung, Produktgruppen produktgruppe) {
            Produkte produkte = new Produkte();
            produkte.ID = ID;
            produkte.ProduktgruppenID = produktgruppenID;
            produkte.Bezeichnung = bezeichnung;
            produkte.Kurzbezeichnung = kurzbezeichnung;
            if ((produktgruppe == null)) {
                throw new System.ArgumentNullException("produktgruppe");
            }
            produkte.Produktgruppe = produktgruppe;
            return produkte;
        }
        #pragma warning restore 108, 114
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="ID is required.")]
        public virtual int ID {
            get {
                return this._ID;
            }
            set {
                this._ID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="ProduktgruppenID is required.")]
        public virtual int ProduktgruppenID {
            get {
                return this._ProduktgruppenID;
            }
            set {
                this._ProduktgruppenID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string ProduktNr {
            get {
                return this._ProduktNr;
            }
            set {
                this._ProduktNr = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Bezeichnung is required.")]
        public virtual string Bezeichnung {
            get {
                return this._Bezeichnung;
            }
            set {
                this._Bezeichnung = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Kurzbezeichnung is required.")]
        public virtual string Kurzbezeichnung {
            get {
                return this._Kurzbezeichnung;
            }
            set {
                this._Kurzbezeichnung = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Beschreibung {
            get {
                return this._Beschreibung;
            }
            set {
                this._Beschreibung = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Erlöskonto {
            get {
                return this._Erlöskonto;
            }
            set {
                this._Erlöskonto = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Kostenkonto {
            get {
                return this._Kostenkonto;
            }
            set {
                this._Kostenkonto = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Kostenstelle {
            get {
                return this._Kostenstelle;
            }
            set {
                this._Kostenstelle = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Kostentraeger {
            get {
                return this._Kostentraeger;
            }
            set {
                this._Kostentraeger = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TechDatenType TechDaten {
            get {
                return this._TechDaten;
            }
            set {
                this._TechDaten = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<decimal> Preis {
            get {
                return this._Preis;
            }
            set {
                this._Preis = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> SteuerartID {
            get {
                return this._SteuerartID;
            }
            set {
                this._SteuerartID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Einheit {
            get {
                return this._Einheit;
            }
            set {
                this._Einheit = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> Buchungsschlüssel {
            get {
                return this._Buchungsschlüssel;
            }
            set {
                this._Buchungsschlüssel = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> KostenstelleAlt {
            get {
                return this._KostenstelleAlt;
            }
            set {
                this._KostenstelleAlt = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> KostenträgerAlt {
            get {
                return this._KostenträgerAlt;
            }
            set {
                this._KostenträgerAlt = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual ZeitraumType Gültigkeit {
            get {
                return this._Gültigkeit;
            }
            set {
                this._Gültigkeit = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> IstÄnderung {
            get {
                return this._IstÄnderung;
            }
            set {
                this._IstÄnderung = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<bool> IstVariante {
            get {
                return this._IstVariante;
            }
            set {
                this._IstVariante = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Nullable<int> OriginalProduktID {
            get {
                return this._OriginalProduktID;
            }
            set {
                this._OriginalProduktID = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual string Eigenschaften {
            get {
                return this._Eigenschaften;
            }
            set {
                this._Eigenschaften = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Angebote> Angebote {
            get {
                return this._Angebote;
            }
            set {
                this._Angebote = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Auftraege> AuftraegeFk {
            get {
                return this._AuftraegeFk;
            }
            set {
                this._AuftraegeFk = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Auftraege> AuftraegeMae {
            get {
                return this._AuftraegeMae;
            }
            set {
                this._AuftraegeMae = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Auftraege> AuftraegeMkp {
            get {
                return this._AuftraegeMkp;
            }
            set {
                this._AuftraegeMkp = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Auftraege> AuftraegeVz {
            get {
                return this._AuftraegeVz;
            }
            set {
                this._AuftraegeVz = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Auftraege> Auftraege {
            get {
                return this._Auftraege;
            }
            set {
                this._Auftraege = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Kontingente> Kontingente {
            get {
                return this._Kontingente;
            }
            set {
                this._Kontingente = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Produktbilder> Produktbilder {
            get {
                return this._Produktbilder;
            }
            set {
                this._Produktbilder = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Produkte OriginalProdukt {
            get {
                return this._OriginalProdukt;
            }
            set {
                this._OriginalProdukt = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Produkte> ProduktÄnderungen {
            get {
                return this._ProduktÄnderungen;
            }
            set {
                this._ProduktÄnderungen = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [Required(ErrorMessage="Produktgruppe is required.")]
        public virtual Produktgruppen Produktgruppe {
            get {
                return this._Produktgruppe;
            }
            set {
                this._Produktgruppe = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Ressourcen> Ressourcen {
            get {
                return this._Ressourcen;
            }
            set {
                this._Ressourcen = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Ressourcenarten> Ressourcenarten {
            get {
                return this._Ressourcenarten;
            }
            set {
                this._Ressourcenarten = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Rechnungspositionen> Rechnungspositionen {
            get {
                return this._Rechnungspositionen;
            }
            set {
                this._Rechnungspositionen = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Steuerarten Steuerart {
            get {
                return this._Steuerart;
            }
            set {
                this._Steuerart = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Leistungen> Leistungen {
            get {
                return this._Leistungen;
            }
            set {
                this._Leistungen = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Unterrichte> Unterrichte {
            get {
                return this._Unterrichte;
            }
            set {
                this._Unterrichte = value;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Collections.ObjectModel.Collection<Verträge> Verträge {
            get {
                return this._Verträge;
            }
            set {
                this._Verträge = value;
            }
        }
    }
}

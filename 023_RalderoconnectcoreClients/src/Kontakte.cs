namespace Raldero.connect.core.Clients
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using Microsoft.OData.Client;

    /// <summary>
    /// There are no comments for Kontakte in the schema.
    /// </summary>
    /// <KeyProperties>
    /// ID
    /// </KeyProperties>
    [Microsoft.OData.Client.KeyAttribute("ID")]
    public class Kontakte : FirmenBase
    {
        /// <summary>
        /// Create a new Kontakte object.
        /// </summary>
        /// <param name="ID">Initial value of ID.</param>
        /// <param name="anzeigename">Initial value of Anzeigename.</param>
        /// <param name="mandant">Initial value of Mandant.</param>
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public static Kontakte CreateKontakte(int ID, string anzeigename, Mandanten mandant)
        {
            Kontakte kontakte = new Kontakte();
            kontakte.ID = ID;
            kontakte.Anzeigename = anzeigename;
            if ((mandant == null))
            {
                throw new System.ArgumentNullException("mandant");
            }
            kontakte.Mandant = mandant;
            return kontakte;
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private System.Nullable<int> _MandantenId;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual System.Nullable<int> MandantenId
        {
            get
            {
                return this._MandantenId;
            }
            set
            {
                this._MandantenId = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<FilterfelderKontakte> _Filterfelder = new Collection<FilterfelderKontakte>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<FilterfelderKontakte> Filterfelder
        {
            get
            {
                return this._Filterfelder;
            }
            set
            {
                this._Filterfelder = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<KontaktefilterReg> _FilterkategorienReg = new Collection<KontaktefilterReg>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<KontaktefilterReg> FilterkategorienReg
        {
            get
            {
                return this._FilterkategorienReg;
            }
            set
            {
                this._FilterkategorienReg = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AuftraegeUnterbrechungen> _AuftraegeUnterbrechungen = new Collection<AuftraegeUnterbrechungen>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<AuftraegeUnterbrechungen> AuftraegeUnterbrechungen
        {
            get
            {
                return this._AuftraegeUnterbrechungen;
            }
            set
            {
                this._AuftraegeUnterbrechungen = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Betriebe _Betrieb;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Betriebe Betrieb
        {
            get
            {
                return this._Betrieb;
            }
            set
            {
                this._Betrieb = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<KontakteAnsprechpartner> _Ansprechpartner = new Collection<KontakteAnsprechpartner>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<KontakteAnsprechpartner> Ansprechpartner
        {
            get
            {
                return this._Ansprechpartner;
            }
            set
            {
                this._Ansprechpartner = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Mandanten _Mandant;
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        [System.ComponentModel.DataAnnotations.RequiredAttribute(ErrorMessage = "Mandant is required.")]
        public virtual Mandanten Mandant
        {
            get
            {
                return this._Mandant;
            }
            set
            {
                this._Mandant = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<PersonenInfos> _PersonenWeitereInfos = new Collection<PersonenInfos>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<PersonenInfos> PersonenWeitereInfos
        {
            get
            {
                return this._PersonenWeitereInfos;
            }
            set
            {
                this._PersonenWeitereInfos = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<PersonenInfos> _PersonenInfos = new Collection<PersonenInfos>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<PersonenInfos> PersonenInfos
        {
            get
            {
                return this._PersonenInfos;
            }
            set
            {
                this._PersonenInfos = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<PersonenInfos> _PersonenInfosVAmt = new Collection<PersonenInfos>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<PersonenInfos> PersonenInfosVAmt
        {
            get
            {
                return this._PersonenInfosVAmt;
            }
            set
            {
                this._PersonenInfosVAmt = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Teilnahmeverlauf> _TeilnahmeverlaufBetreuung = new Collection<Teilnahmeverlauf>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<Teilnahmeverlauf> TeilnahmeverlaufBetreuung
        {
            get
            {
                return this._TeilnahmeverlaufBetreuung;
            }
            set
            {
                this._TeilnahmeverlaufBetreuung = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<TeilnehmerInfos> _TeilnehmerInfosAmtsgericht = new Collection<TeilnehmerInfos>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<TeilnehmerInfos> TeilnehmerInfosAmtsgericht
        {
            get
            {
                return this._TeilnehmerInfosAmtsgericht;
            }
            set
            {
                this._TeilnehmerInfosAmtsgericht = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<TeilnehmerInfos> _TeilnehmerInfosBezugsperson = new Collection<TeilnehmerInfos>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<TeilnehmerInfos> TeilnehmerInfosBezugsperson
        {
            get
            {
                return this._TeilnehmerInfosBezugsperson;
            }
            set
            {
                this._TeilnehmerInfosBezugsperson = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<TeilnehmerInfos> _TeilnehmerInfosKostenträgerWerkstatt = new Collection<TeilnehmerInfos>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<TeilnehmerInfos> TeilnehmerInfosKostenträgerWerkstatt
        {
            get
            {
                return this._TeilnehmerInfosKostenträgerWerkstatt;
            }
            set
            {
                this._TeilnehmerInfosKostenträgerWerkstatt = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<TeilnehmerInfos> _TeilnehmerInfosKostenträgerWohnheim = new Collection<TeilnehmerInfos>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<TeilnehmerInfos> TeilnehmerInfosKostenträgerWohnheim
        {
            get
            {
                return this._TeilnehmerInfosKostenträgerWohnheim;
            }
            set
            {
                this._TeilnehmerInfosKostenträgerWohnheim = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<TeilnehmerInfos> _TeilnehmerInfosSorgerecht = new Collection<TeilnehmerInfos>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<TeilnehmerInfos> TeilnehmerInfosSorgerecht
        {
            get
            {
                return this._TeilnehmerInfosSorgerecht;
            }
            set
            {
                this._TeilnehmerInfosSorgerecht = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<TeilnehmerInfos> _TeilnehmerInfosUnterbringung = new Collection<TeilnehmerInfos>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<TeilnehmerInfos> TeilnehmerInfosUnterbringung
        {
            get
            {
                return this._TeilnehmerInfosUnterbringung;
            }
            set
            {
                this._TeilnehmerInfosUnterbringung = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<TeilnehmerInfos> _TeilnehmerInfosZivilrechtlicherBetreuer = new Collection<TeilnehmerInfos>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<TeilnehmerInfos> TeilnehmerInfosZivilrechtlicherBetreuer
        {
            get
            {
                return this._TeilnehmerInfosZivilrechtlicherBetreuer;
            }
            set
            {
                this._TeilnehmerInfosZivilrechtlicherBetreuer = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<ZustaendigkeitenBase> _TeilnehmerZustaendigkeiten = new Collection<ZustaendigkeitenBase>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<ZustaendigkeitenBase> TeilnehmerZustaendigkeiten
        {
            get
            {
                return this._TeilnehmerZustaendigkeiten;
            }
            set
            {
                this._TeilnehmerZustaendigkeiten = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<AuftraegeDebitoren> _AuftraegeDebitoren = new Collection<AuftraegeDebitoren>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<AuftraegeDebitoren> AuftraegeDebitoren
        {
            get
            {
                return this._AuftraegeDebitoren;
            }
            set
            {
                this._AuftraegeDebitoren = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<GeldtransferlistenBuchungen> _GeldtransferlistenBuchungen = new Collection<GeldtransferlistenBuchungen>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<GeldtransferlistenBuchungen> GeldtransferlistenBuchungen
        {
            get
            {
                return this._GeldtransferlistenBuchungen;
            }
            set
            {
                this._GeldtransferlistenBuchungen = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<BerufsdatenAusbildungen> _BerufsdatenAusbildungen = new Collection<BerufsdatenAusbildungen>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<BerufsdatenAusbildungen> BerufsdatenAusbildungen
        {
            get
            {
                return this._BerufsdatenAusbildungen;
            }
            set
            {
                this._BerufsdatenAusbildungen = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<BerufsdatenWerdegang> _BerufsdatenWerdegang = new Collection<BerufsdatenWerdegang>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<BerufsdatenWerdegang> BerufsdatenWerdegang
        {
            get
            {
                return this._BerufsdatenWerdegang;
            }
            set
            {
                this._BerufsdatenWerdegang = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Massnahmeergebnisse> _Massnahmeergebnisse = new Collection<Massnahmeergebnisse>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<Massnahmeergebnisse> Massnahmeergebnisse
        {
            get
            {
                return this._Massnahmeergebnisse;
            }
            set
            {
                this._Massnahmeergebnisse = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<MedDatUntersuchungen> _MedDatUntersuchungen = new Collection<MedDatUntersuchungen>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<MedDatUntersuchungen> MedDatUntersuchungen
        {
            get
            {
                return this._MedDatUntersuchungen;
            }
            set
            {
                this._MedDatUntersuchungen = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Praktika> _Praktika = new Collection<Praktika>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<Praktika> Praktika
        {
            get
            {
                return this._Praktika;
            }
            set
            {
                this._Praktika = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Schuldaten> _SchuldatenBamfTräger = new Collection<Schuldaten>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<Schuldaten> SchuldatenBamfTräger
        {
            get
            {
                return this._SchuldatenBamfTräger;
            }
            set
            {
                this._SchuldatenBamfTräger = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<SchuldatenBase> _SchuldatenBase = new Collection<SchuldatenBase>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<SchuldatenBase> SchuldatenBase
        {
            get
            {
                return this._SchuldatenBase;
            }
            set
            {
                this._SchuldatenBase = value;
            }
        }

        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Collection<Zeugnisse> _Zeugnisse = new Collection<Zeugnisse>();
        [System.CodeDom.Compiler.GeneratedCode("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Collection<Zeugnisse> Zeugnisse
        {
            get
            {
                return this._Zeugnisse;
            }
            set
            {
                this._Zeugnisse = value;
            }
        }
    }
}

namespace Raldero.connect.core.Clients {
    public class KontakteSingle : Microsoft.OData.Client.DataServiceQuerySingle<Kontakte> {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<FilterfelderKontakte> _Filterfelder;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<KontaktefilterReg> _FilterkategorienReg;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AuftraegeUnterbrechungen> _AuftraegeUnterbrechungen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BetriebeSingle _Betrieb;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<KontakteAnsprechpartner> _Ansprechpartner;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<PersonenInfos> _PersonenWeitereInfos;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<PersonenInfos> _PersonenInfos;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<PersonenInfos> _PersonenInfosVAmt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Teilnahmeverlauf> _TeilnahmeverlaufBetreuung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<TeilnehmerInfos> _TeilnehmerInfosAmtsgericht;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<TeilnehmerInfos> _TeilnehmerInfosBezugsperson;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<TeilnehmerInfos> _TeilnehmerInfosKostenträgerWerkstatt;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<TeilnehmerInfos> _TeilnehmerInfosKostenträgerWohnheim;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<TeilnehmerInfos> _TeilnehmerInfosSorgerecht;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<TeilnehmerInfos> _TeilnehmerInfosUnterbringung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<TeilnehmerInfos> _TeilnehmerInfosZivilrechtlicherBetreuer;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<ZustaendigkeitenBase> _TeilnehmerZustaendigkeiten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AuftraegeDebitoren> _AuftraegeDebitoren;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenBuchungen> _GeldtransferlistenBuchungen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BerufsdatenAusbildungen> _BerufsdatenAusbildungen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<BerufsdatenWerdegang> _BerufsdatenWerdegang;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Massnahmeergebnisse> _Massnahmeergebnisse;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<MedDatUntersuchungen> _MedDatUntersuchungen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Praktika> _Praktika;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Schuldaten> _SchuldatenBamfTräger;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<SchuldatenBase> _SchuldatenBase;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Zeugnisse> _Zeugnisse;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<RegisteredCodes> _RegisteredCodes;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<UserCodes> _UserCodes;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AdressenTelefonIndex> _TelefonIndexFirma;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Arbeitszeiten> _Arbeitszeiten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Beziehungen> _FirmenBeziehungen1;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Beziehungen> _FirmenBeziehungen2;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<FirmenAbteilungen> _Abteilungen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<FirmenAdressen> _Adressen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<KontakteGesprächsnotizen> _Gesprächsnotizen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Kontingente> _Kontingente;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Kontingente> _Debitor;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Referenznummern> _Referenznummern;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Ressourcen> _DebitorRessourcen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Ressourcen> _Ressourcen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Teilnahmeverlauf> _Teilnahmeverlauf;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AufträgeLeistungsfaktoren> _AufträgeLeistungsfaktoren;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Bankverbindungen> _Bankverbindungen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Buchungen> _Buchungen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Rechnungen> _Firmenrechnungen;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Mitgliedsbeiträge> _Mitgliedsbeiträge;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Mitgliedschaften> _MitgliedschaftenKostenträgerFirma;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Mitgliedschaften> _MitgliedschaftenMandanten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Mitgliedschaften> _Mitgliedschaften;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Vereinsdaten> _Vereinsdaten;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<MaßnahmeergebnisseWeitereEntwicklung> _MaßnahmeergebnisseWeitereEntwicklung;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Schuldaten> _SchuldatenBamfErstverfahren;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Schuldaten> _SchuldatenBamfWiederholerverfahren;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Telefonjournal> _Telefonjournal;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Verträge> _Verträge;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Vorgänge> _Vorgänge;
        
        /// <summary>
        /// Initialize a new Kontakte.
        /// </summary>
        public KontakteSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }
        
        /// <summary>
        /// Initialize a new Kontakte.
        /// </summary>
        public KontakteSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }
        
        /// <summary>
        /// Initialize a new Kontakte.
        /// </summary>
        public KontakteSingle(Microsoft.OData.Client.DataServiceQuerySingle<Kontakte> query) : 
                base(query) {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderKontakte> Filterfelder {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Filterfelder == null)) {
                    this._Filterfelder = this.Context.CreateQuery<FilterfelderKontakte>(this.GetPath("Filterfelder"));
                }
                return this._Filterfelder;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<KontaktefilterReg> FilterkategorienReg {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FilterkategorienReg == null)) {
                    this._FilterkategorienReg = this.Context.CreateQuery<KontaktefilterReg>(this.GetPath("FilterkategorienReg"));
                }
                return this._FilterkategorienReg;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AuftraegeUnterbrechungen> AuftraegeUnterbrechungen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AuftraegeUnterbrechungen == null)) {
                    this._AuftraegeUnterbrechungen = this.Context.CreateQuery<AuftraegeUnterbrechungen>(this.GetPath("AuftraegeUnterbrechungen"));
                }
                return this._AuftraegeUnterbrechungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual BetriebeSingle Betrieb {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Betrieb == null)) {
                    this._Betrieb = new BetriebeSingle(this.Context, this.GetPath("Betrieb"));
                }
                return this._Betrieb;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<KontakteAnsprechpartner> Ansprechpartner {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Ansprechpartner == null)) {
                    this._Ansprechpartner = this.Context.CreateQuery<KontakteAnsprechpartner>(this.GetPath("Ansprechpartner"));
                }
                return this._Ansprechpartner;
            }
        }
        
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<PersonenInfos> PersonenWeitereInfos {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._PersonenWeitereInfos == null)) {
                    this._PersonenWeitereInfos = this.Context.CreateQuery<PersonenInfos>(this.GetPath("PersonenWeitereInfos"));
                }
                return this._PersonenWeitereInfos;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<PersonenInfos> PersonenInfos {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._PersonenInfos == null)) {
                    this._PersonenInfos = this.Context.CreateQuery<PersonenInfos>(this.GetPath("PersonenInfos"));
                }
                return this._PersonenInfos;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<PersonenInfos> PersonenInfosVAmt {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._PersonenInfosVAmt == null)) {
                    this._PersonenInfosVAmt = this.Context.CreateQuery<PersonenInfos>(this.GetPath("PersonenInfosVAmt"));
                }
                return this._PersonenInfosVAmt;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Teilnahmeverlauf> TeilnahmeverlaufBetreuung {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TeilnahmeverlaufBetreuung == null)) {
                    this._TeilnahmeverlaufBetreuung = this.Context.CreateQuery<Teilnahmeverlauf>(this.GetPath("TeilnahmeverlaufBetreuung"));
                }
                return this._TeilnahmeverlaufBetreuung;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<TeilnehmerInfos> TeilnehmerInfosAmtsgericht {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TeilnehmerInfosAmtsgericht == null)) {
                    this._TeilnehmerInfosAmtsgericht = this.Context.CreateQuery<TeilnehmerInfos>(this.GetPath("TeilnehmerInfosAmtsgericht"));
                }
                return this._TeilnehmerInfosAmtsgericht;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<TeilnehmerInfos> TeilnehmerInfosBezugsperson {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TeilnehmerInfosBezugsperson == null)) {
                    this._TeilnehmerInfosBezugsperson = this.Context.CreateQuery<TeilnehmerInfos>(this.GetPath("TeilnehmerInfosBezugsperson"));
                }
                return this._TeilnehmerInfosBezugsperson;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<TeilnehmerInfos> TeilnehmerInfosKostenträgerWerkstatt {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TeilnehmerInfosKostenträgerWerkstatt == null)) {
                    this._TeilnehmerInfosKostenträgerWerkstatt = this.Context.CreateQuery<TeilnehmerInfos>(this.GetPath("TeilnehmerInfosKostenträgerWerkstatt"));
                }
                return this._TeilnehmerInfosKostenträgerWerkstatt;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<TeilnehmerInfos> TeilnehmerInfosKostenträgerWohnheim {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TeilnehmerInfosKostenträgerWohnheim == null)) {
                    this._TeilnehmerInfosKostenträgerWohnheim = this.Context.CreateQuery<TeilnehmerInfos>(this.GetPath("TeilnehmerInfosKostenträgerWohnheim"));
                }
                return this._TeilnehmerInfosKostenträgerWohnheim;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<TeilnehmerInfos> TeilnehmerInfosSorgerecht {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TeilnehmerInfosSorgerecht == null)) {
                    this._TeilnehmerInfosSorgerecht = this.Context.CreateQuery<TeilnehmerInfos>(this.GetPath("TeilnehmerInfosSorgerecht"));
                }
                return this._TeilnehmerInfosSorgerecht;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<TeilnehmerInfos> TeilnehmerInfosUnterbringung {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TeilnehmerInfosUnterbringung == null)) {
                    this._TeilnehmerInfosUnterbringung = this.Context.CreateQuery<TeilnehmerInfos>(this.GetPath("TeilnehmerInfosUnterbringung"));
                }
                return this._TeilnehmerInfosUnterbringung;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<TeilnehmerInfos> TeilnehmerInfosZivilrechtlicherBetreuer {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TeilnehmerInfosZivilrechtlicherBetreuer == null)) {
                    this._TeilnehmerInfosZivilrechtlicherBetreuer = this.Context.CreateQuery<TeilnehmerInfos>(this.GetPath("TeilnehmerInfosZivilrechtlicherBetreuer"));
                }
                return this._TeilnehmerInfosZivilrechtlicherBetreuer;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<ZustaendigkeitenBase> TeilnehmerZustaendigkeiten {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TeilnehmerZustaendigkeiten == null)) {
                    this._TeilnehmerZustaendigkeiten = this.Context.CreateQuery<ZustaendigkeitenBase>(this.GetPath("TeilnehmerZustaendigkeiten"));
                }
                return this._TeilnehmerZustaendigkeiten;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AuftraegeDebitoren> AuftraegeDebitoren {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AuftraegeDebitoren == null)) {
                    this._AuftraegeDebitoren = this.Context.CreateQuery<AuftraegeDebitoren>(this.GetPath("AuftraegeDebitoren"));
                }
                return this._AuftraegeDebitoren;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<GeldtransferlistenBuchungen> GeldtransferlistenBuchungen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._GeldtransferlistenBuchungen == null)) {
                    this._GeldtransferlistenBuchungen = this.Context.CreateQuery<GeldtransferlistenBuchungen>(this.GetPath("GeldtransferlistenBuchungen"));
                }
                return this._GeldtransferlistenBuchungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BerufsdatenAusbildungen> BerufsdatenAusbildungen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BerufsdatenAusbildungen == null)) {
                    this._BerufsdatenAusbildungen = this.Context.CreateQuery<BerufsdatenAusbildungen>(this.GetPath("BerufsdatenAusbildungen"));
                }
                return this._BerufsdatenAusbildungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<BerufsdatenWerdegang> BerufsdatenWerdegang {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._BerufsdatenWerdegang == null)) {
                    this._BerufsdatenWerdegang = this.Context.CreateQuery<BerufsdatenWerdegang>(this.GetPath("BerufsdatenWerdegang"));
                }
                return this._BerufsdatenWerdegang;
            }
        }
        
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<MedDatUntersuchungen> MedDatUntersuchungen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MedDatUntersuchungen == null)) {
                    this._MedDatUntersuchungen = this.Context.CreateQuery<MedDatUntersuchungen>(this.GetPath("MedDatUntersuchungen"));
                }
                return this._MedDatUntersuchungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Praktika> Praktika {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Praktika == null)) {
                    this._Praktika = this.Context.CreateQuery<Praktika>(this.GetPath("Praktika"));
                }
                return this._Praktika;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Schuldaten> SchuldatenBamfTräger {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._SchuldatenBamfTräger == null)) {
                    this._SchuldatenBamfTräger = this.Context.CreateQuery<Schuldaten>(this.GetPath("SchuldatenBamfTräger"));
                }
                return this._SchuldatenBamfTräger;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<SchuldatenBase> SchuldatenBase {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._SchuldatenBase == null)) {
                    this._SchuldatenBase = this.Context.CreateQuery<SchuldatenBase>(this.GetPath("SchuldatenBase"));
                }
                return this._SchuldatenBase;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Zeugnisse> Zeugnisse {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Zeugnisse == null)) {
                    this._Zeugnisse = this.Context.CreateQuery<Zeugnisse>(this.GetPath("Zeugnisse"));
                }
                return this._Zeugnisse;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<RegisteredCodes> RegisteredCodes {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._RegisteredCodes == null)) {
                    this._RegisteredCodes = this.Context.CreateQuery<RegisteredCodes>(this.GetPath("RegisteredCodes"));
                }
                return this._RegisteredCodes;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<UserCodes> UserCodes {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._UserCodes == null)) {
                    this._UserCodes = this.Context.CreateQuery<UserCodes>(this.GetPath("UserCodes"));
                }
                return this._UserCodes;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AdressenTelefonIndex> TelefonIndexFirma {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TelefonIndexFirma == null)) {
                    this._TelefonIndexFirma = this.Context.CreateQuery<AdressenTelefonIndex>(this.GetPath("TelefonIndexFirma"));
                }
                return this._TelefonIndexFirma;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Arbeitszeiten> Arbeitszeiten {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Arbeitszeiten == null)) {
                    this._Arbeitszeiten = this.Context.CreateQuery<Arbeitszeiten>(this.GetPath("Arbeitszeiten"));
                }
                return this._Arbeitszeiten;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Beziehungen> FirmenBeziehungen1 {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FirmenBeziehungen1 == null)) {
                    this._FirmenBeziehungen1 = this.Context.CreateQuery<Beziehungen>(this.GetPath("FirmenBeziehungen1"));
                }
                return this._FirmenBeziehungen1;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Beziehungen> FirmenBeziehungen2 {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FirmenBeziehungen2 == null)) {
                    this._FirmenBeziehungen2 = this.Context.CreateQuery<Beziehungen>(this.GetPath("FirmenBeziehungen2"));
                }
                return this._FirmenBeziehungen2;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FirmenAbteilungen> Abteilungen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Abteilungen == null)) {
                    this._Abteilungen = this.Context.CreateQuery<FirmenAbteilungen>(this.GetPath("Abteilungen"));
                }
                return this._Abteilungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FirmenAdressen> Adressen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Adressen == null)) {
                    this._Adressen = this.Context.CreateQuery<FirmenAdressen>(this.GetPath("Adressen"));
                }
                return this._Adressen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<KontakteGesprächsnotizen> Gesprächsnotizen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Gesprächsnotizen == null)) {
                    this._Gesprächsnotizen = this.Context.CreateQuery<KontakteGesprächsnotizen>(this.GetPath("Gesprächsnotizen"));
                }
                return this._Gesprächsnotizen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Kontingente> Kontingente {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kontingente == null)) {
                    this._Kontingente = this.Context.CreateQuery<Kontingente>(this.GetPath("Kontingente"));
                }
                return this._Kontingente;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Kontingente> Debitor {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Debitor == null)) {
                    this._Debitor = this.Context.CreateQuery<Kontingente>(this.GetPath("Debitor"));
                }
                return this._Debitor;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Referenznummern> Referenznummern {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Referenznummern == null)) {
                    this._Referenznummern = this.Context.CreateQuery<Referenznummern>(this.GetPath("Referenznummern"));
                }
                return this._Referenznummern;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Ressourcen> DebitorRessourcen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._DebitorRessourcen == null)) {
                    this._DebitorRessourcen = this.Context.CreateQuery<Ressourcen>(this.GetPath("DebitorRessourcen"));
                }
                return this._DebitorRessourcen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Ressourcen> Ressourcen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Ressourcen == null)) {
                    this._Ressourcen = this.Context.CreateQuery<Ressourcen>(this.GetPath("Ressourcen"));
                }
                return this._Ressourcen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Teilnahmeverlauf> Teilnahmeverlauf {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teilnahmeverlauf == null)) {
                    this._Teilnahmeverlauf = this.Context.CreateQuery<Teilnahmeverlauf>(this.GetPath("Teilnahmeverlauf"));
                }
                return this._Teilnahmeverlauf;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AufträgeLeistungsfaktoren> AufträgeLeistungsfaktoren {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AufträgeLeistungsfaktoren == null)) {
                    this._AufträgeLeistungsfaktoren = this.Context.CreateQuery<AufträgeLeistungsfaktoren>(this.GetPath("AufträgeLeistungsfaktoren"));
                }
                return this._AufträgeLeistungsfaktoren;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Bankverbindungen> Bankverbindungen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Bankverbindungen == null)) {
                    this._Bankverbindungen = this.Context.CreateQuery<Bankverbindungen>(this.GetPath("Bankverbindungen"));
                }
                return this._Bankverbindungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Buchungen> Buchungen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Buchungen == null)) {
                    this._Buchungen = this.Context.CreateQuery<Buchungen>(this.GetPath("Buchungen"));
                }
                return this._Buchungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Rechnungen> Firmenrechnungen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Firmenrechnungen == null)) {
                    this._Firmenrechnungen = this.Context.CreateQuery<Rechnungen>(this.GetPath("Firmenrechnungen"));
                }
                return this._Firmenrechnungen;
            }
        }
        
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Mitgliedschaften> MitgliedschaftenKostenträgerFirma {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MitgliedschaftenKostenträgerFirma == null)) {
                    this._MitgliedschaftenKostenträgerFirma = this.Context.CreateQuery<Mitgliedschaften>(this.GetPath("MitgliedschaftenKostenträgerFirma"));
                }
                return this._MitgliedschaftenKostenträgerFirma;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Mitgliedschaften> MitgliedschaftenMandanten {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MitgliedschaftenMandanten == null)) {
                    this._MitgliedschaftenMandanten = this.Context.CreateQuery<Mitgliedschaften>(this.GetPath("MitgliedschaftenMandanten"));
                }
                return this._MitgliedschaftenMandanten;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Mitgliedschaften> Mitgliedschaften {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mitgliedschaften == null)) {
                    this._Mitgliedschaften = this.Context.CreateQuery<Mitgliedschaften>(this.GetPath("Mitgliedschaften"));
                }
                return this._Mitgliedschaften;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Vereinsdaten> Vereinsdaten {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vereinsdaten == null)) {
                    this._Vereinsdaten = this.Context.CreateQuery<Vereinsdaten>(this.GetPath("Vereinsdaten"));
                }
                return this._Vereinsdaten;
            }
        }
        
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
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Schuldaten> SchuldatenBamfErstverfahren {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._SchuldatenBamfErstverfahren == null)) {
                    this._SchuldatenBamfErstverfahren = this.Context.CreateQuery<Schuldaten>(this.GetPath("SchuldatenBamfErstverfahren"));
                }
                return this._SchuldatenBamfErstverfahren;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Schuldaten> SchuldatenBamfWiederholerverfahren {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._SchuldatenBamfWiederholerverfahren == null)) {
                    this._SchuldatenBamfWiederholerverfahren = this.Context.CreateQuery<Schuldaten>(this.GetPath("SchuldatenBamfWiederholerverfahren"));
                }
                return this._SchuldatenBamfWiederholerverfahren;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Telefonjournal> Telefonjournal {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Telefonjournal == null)) {
                    this._Telefonjournal = this.Context.CreateQuery<Telefonjournal>(this.GetPath("Telefonjournal"));
                }
                return this._Telefonjournal;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Verträge> Verträge {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Verträge == null)) {
                    this._Verträge = this.Context.CreateQuery<Verträge>(this.GetPath("Verträge"));
                }
                return this._Verträge;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Vorgänge> Vorgänge {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vorgänge == null)) {
                    this._Vorgänge = this.Context.CreateQuery<Vorgänge>(this.GetPath("Vorgänge"));
                }
                return this._Vorgänge;
            }
        }
    }
}

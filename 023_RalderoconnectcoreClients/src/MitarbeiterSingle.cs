namespace Raldero.connect.core.Clients
{
    using System;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
    public class MitarbeiterSingle : Microsoft.OData.Client.DataServiceQuerySingle<Mitarbeiter>
    {
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Teilnahmeverlauf> _TeilnahmeverläufeBetreuer;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<ZustaendigkeitenBase> _TeilnehmerZustaendigkeiten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<MedDatImpfungen> _MedDatImpfungen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Berichtshefte> _Berichtshefte;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Vorgänge> _VorgängeZuständigkeiten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VorgängeArbeitsschritte> _VorgängeArbeitsschritte;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VorgängeWiedervorlage> _VorgängeWiedervorlage;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Transaktionen> _Transaktionen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<FilterfelderTn> _FilterfelderTn;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<TeilnehmerfilterReg> _TeilnehmerfilterReg;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AdressenTelefonIndex> _TelefonIndexPerson;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Aktivierung> _Aktivierung;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Beziehungen> _PersonenBeziehungen1;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Beziehungen> _PersonenBeziehungen2;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenAbteilungenSingle _VorgesetzteAbteilung;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<KontakteGesprächsnotizen> _Gesprächsnotizen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Kontingente> _Kontingente;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<PersonenAdressen> _Adressen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<PersonenFirmenadressenReg> _PersonenFirmenadressenReg;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenInfosSingle _Infos;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PositionenSingle _Position;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Referenznummern> _Referenznummern;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Reisende> _Reisende;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Ressourcen> _DebitorAnsprechpartnerRessourcen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Ressourcen> _DebitorPersonRessourcen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Ressourcen> _KreditorAnsprechpartnerRessourcen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Ressourcen> _Ressourcen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Staatsangehörigkeiten> _Staatsangehörigkeiten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<TeamZuordnung> _Teamzuordnung;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Teilnahmeverlauf> _Registrierungen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private TeilnehmerFotosSingle _Foto;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Zeiterfassungskonten> _Zeiterfassungskonten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Bankverbindungen> _Bankverbindungen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Buchungen> _Buchungen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<FahrkostenlistenTn> _FahrkostenlistenTn;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Rechnungen> _Rechnungen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Mitgliedsbeiträge> _Mitgliedsbeiträge;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Mitgliedschaften> _MitgliedschaftenKostenträgerPerson;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Mitgliedschaften> _Mitgliedschaften;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private BerufsdatenSingle _Berufsdaten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Formulare> _Formulare;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Leistungen> _Leistungen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MedDatSingle _MedizinischeDaten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<MedDatZuständigkeiten> _MedDatZuständigkeiten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private SchuldatenSingle _Schuldaten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Sprachkenntnisse> _Sprachkenntnisse;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Unterrichte> _Unterrichte;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<UnterrichteKlassenbuch> _UnterrichteKlassenbuch;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Unterrichtsdurchführung> _Unterrichtsdurchführung;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Unterrichtsplanung> _Unterrichtsplanung;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<MietobjekteAufgaben> _MietobjekteAufgaben;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Telefonjournal> _Telefonjournal;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VerträgePersonen> _VerträgePersonen;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VerträgeZuständigkeiten> _VerträgeZuständigkeiten;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Vorgänge> _Vorgänge;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<VorgängeArbeitsschritte> _VorgängeArbeitsschritteFeedbackAP;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<AccessRights> _AccessRights;
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private UserSingle _User;
        
        /// <summary>
        /// Initialize a new MitarbeiterSingle object.
        /// </summary>
        public MitarbeiterSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path)
        {
        }
        
        /// <summary>
        /// Initialize a new MitarbeiterSingle object.
        /// </summary>
        public MitarbeiterSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable)
        {
        }
        
        /// <summary>
        /// Initialize a new MitarbeiterSingle object.
        /// </summary>
        public MitarbeiterSingle(Microsoft.OData.Client.DataServiceQuerySingle<Mitarbeiter> query) : 
                base(query)
        {
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MandantenSingle Mandant
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mandant == null))
                {
                    this._Mandant = new MandantenSingle(this.Context, this.GetPath("Mandant"));
                }
                return this._Mandant;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Teilnahmeverlauf> TeilnahmeverläufeBetreuer
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TeilnahmeverläufeBetreuer == null))
                {
                    this._TeilnahmeverläufeBetreuer = this.Context.CreateQuery<Teilnahmeverlauf>(this.GetPath("TeilnahmeverläufeBetreuer"));
                }
                return this._TeilnahmeverläufeBetreuer;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<ZustaendigkeitenBase> TeilnehmerZustaendigkeiten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TeilnehmerZustaendigkeiten == null))
                {
                    this._TeilnehmerZustaendigkeiten = this.Context.CreateQuery<ZustaendigkeitenBase>(this.GetPath("TeilnehmerZustaendigkeiten"));
                }
                return this._TeilnehmerZustaendigkeiten;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<MedDatImpfungen> MedDatImpfungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MedDatImpfungen == null))
                {
                    this._MedDatImpfungen = this.Context.CreateQuery<MedDatImpfungen>(this.GetPath("MedDatImpfungen"));
                }
                return this._MedDatImpfungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Berichtshefte> Berichtshefte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Berichtshefte == null))
                {
                    this._Berichtshefte = this.Context.CreateQuery<Berichtshefte>(this.GetPath("Berichtshefte"));
                }
                return this._Berichtshefte;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Vorgänge> VorgängeZuständigkeiten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VorgängeZuständigkeiten == null))
                {
                    this._VorgängeZuständigkeiten = this.Context.CreateQuery<Vorgänge>(this.GetPath("VorgängeZuständigkeiten"));
                }
                return this._VorgängeZuständigkeiten;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VorgängeArbeitsschritte> VorgängeArbeitsschritte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VorgängeArbeitsschritte == null))
                {
                    this._VorgängeArbeitsschritte = this.Context.CreateQuery<VorgängeArbeitsschritte>(this.GetPath("VorgängeArbeitsschritte"));
                }
                return this._VorgängeArbeitsschritte;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VorgängeWiedervorlage> VorgängeWiedervorlage
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VorgängeWiedervorlage == null))
                {
                    this._VorgängeWiedervorlage = this.Context.CreateQuery<VorgängeWiedervorlage>(this.GetPath("VorgängeWiedervorlage"));
                }
                return this._VorgängeWiedervorlage;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Transaktionen> Transaktionen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Transaktionen == null))
                {
                    this._Transaktionen = this.Context.CreateQuery<Transaktionen>(this.GetPath("Transaktionen"));
                }
                return this._Transaktionen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FilterfelderTn> FilterfelderTn
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FilterfelderTn == null))
                {
                    this._FilterfelderTn = this.Context.CreateQuery<FilterfelderTn>(this.GetPath("FilterfelderTn"));
                }
                return this._FilterfelderTn;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<TeilnehmerfilterReg> TeilnehmerfilterReg
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TeilnehmerfilterReg == null))
                {
                    this._TeilnehmerfilterReg = this.Context.CreateQuery<TeilnehmerfilterReg>(this.GetPath("TeilnehmerfilterReg"));
                }
                return this._TeilnehmerfilterReg;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AdressenTelefonIndex> TelefonIndexPerson
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._TelefonIndexPerson == null))
                {
                    this._TelefonIndexPerson = this.Context.CreateQuery<AdressenTelefonIndex>(this.GetPath("TelefonIndexPerson"));
                }
                return this._TelefonIndexPerson;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Aktivierung> Aktivierung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Aktivierung == null))
                {
                    this._Aktivierung = this.Context.CreateQuery<Aktivierung>(this.GetPath("Aktivierung"));
                }
                return this._Aktivierung;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Beziehungen> PersonenBeziehungen1
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._PersonenBeziehungen1 == null))
                {
                    this._PersonenBeziehungen1 = this.Context.CreateQuery<Beziehungen>(this.GetPath("PersonenBeziehungen1"));
                }
                return this._PersonenBeziehungen1;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Beziehungen> PersonenBeziehungen2
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._PersonenBeziehungen2 == null))
                {
                    this._PersonenBeziehungen2 = this.Context.CreateQuery<Beziehungen>(this.GetPath("PersonenBeziehungen2"));
                }
                return this._PersonenBeziehungen2;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenAbteilungenSingle VorgesetzteAbteilung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VorgesetzteAbteilung == null))
                {
                    this._VorgesetzteAbteilung = new FirmenAbteilungenSingle(this.Context, this.GetPath("VorgesetzteAbteilung"));
                }
                return this._VorgesetzteAbteilung;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<KontakteGesprächsnotizen> Gesprächsnotizen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Gesprächsnotizen == null))
                {
                    this._Gesprächsnotizen = this.Context.CreateQuery<KontakteGesprächsnotizen>(this.GetPath("Gesprächsnotizen"));
                }
                return this._Gesprächsnotizen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Kontingente> Kontingente
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Kontingente == null))
                {
                    this._Kontingente = this.Context.CreateQuery<Kontingente>(this.GetPath("Kontingente"));
                }
                return this._Kontingente;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<PersonenAdressen> Adressen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Adressen == null))
                {
                    this._Adressen = this.Context.CreateQuery<PersonenAdressen>(this.GetPath("Adressen"));
                }
                return this._Adressen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<PersonenFirmenadressenReg> PersonenFirmenadressenReg
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._PersonenFirmenadressenReg == null))
                {
                    this._PersonenFirmenadressenReg = this.Context.CreateQuery<PersonenFirmenadressenReg>(this.GetPath("PersonenFirmenadressenReg"));
                }
                return this._PersonenFirmenadressenReg;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenInfosSingle Infos
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Infos == null))
                {
                    this._Infos = new PersonenInfosSingle(this.Context, this.GetPath("Infos"));
                }
                return this._Infos;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PositionenSingle Position
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Position == null))
                {
                    this._Position = new PositionenSingle(this.Context, this.GetPath("Position"));
                }
                return this._Position;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Referenznummern> Referenznummern
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Referenznummern == null))
                {
                    this._Referenznummern = this.Context.CreateQuery<Referenznummern>(this.GetPath("Referenznummern"));
                }
                return this._Referenznummern;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Reisende> Reisende
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Reisende == null))
                {
                    this._Reisende = this.Context.CreateQuery<Reisende>(this.GetPath("Reisende"));
                }
                return this._Reisende;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Ressourcen> DebitorAnsprechpartnerRessourcen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._DebitorAnsprechpartnerRessourcen == null))
                {
                    this._DebitorAnsprechpartnerRessourcen = this.Context.CreateQuery<Ressourcen>(this.GetPath("DebitorAnsprechpartnerRessourcen"));
                }
                return this._DebitorAnsprechpartnerRessourcen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Ressourcen> DebitorPersonRessourcen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._DebitorPersonRessourcen == null))
                {
                    this._DebitorPersonRessourcen = this.Context.CreateQuery<Ressourcen>(this.GetPath("DebitorPersonRessourcen"));
                }
                return this._DebitorPersonRessourcen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Ressourcen> KreditorAnsprechpartnerRessourcen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._KreditorAnsprechpartnerRessourcen == null))
                {
                    this._KreditorAnsprechpartnerRessourcen = this.Context.CreateQuery<Ressourcen>(this.GetPath("KreditorAnsprechpartnerRessourcen"));
                }
                return this._KreditorAnsprechpartnerRessourcen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Ressourcen> Ressourcen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Ressourcen == null))
                {
                    this._Ressourcen = this.Context.CreateQuery<Ressourcen>(this.GetPath("Ressourcen"));
                }
                return this._Ressourcen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Staatsangehörigkeiten> Staatsangehörigkeiten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Staatsangehörigkeiten == null))
                {
                    this._Staatsangehörigkeiten = this.Context.CreateQuery<Staatsangehörigkeiten>(this.GetPath("Staatsangehörigkeiten"));
                }
                return this._Staatsangehörigkeiten;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<TeamZuordnung> Teamzuordnung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Teamzuordnung == null))
                {
                    this._Teamzuordnung = this.Context.CreateQuery<TeamZuordnung>(this.GetPath("Teamzuordnung"));
                }
                return this._Teamzuordnung;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Teilnahmeverlauf> Registrierungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Registrierungen == null))
                {
                    this._Registrierungen = this.Context.CreateQuery<Teilnahmeverlauf>(this.GetPath("Registrierungen"));
                }
                return this._Registrierungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual TeilnehmerFotosSingle Foto
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Foto == null))
                {
                    this._Foto = new TeilnehmerFotosSingle(this.Context, this.GetPath("Foto"));
                }
                return this._Foto;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Zeiterfassungskonten> Zeiterfassungskonten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Zeiterfassungskonten == null))
                {
                    this._Zeiterfassungskonten = this.Context.CreateQuery<Zeiterfassungskonten>(this.GetPath("Zeiterfassungskonten"));
                }
                return this._Zeiterfassungskonten;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Bankverbindungen> Bankverbindungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Bankverbindungen == null))
                {
                    this._Bankverbindungen = this.Context.CreateQuery<Bankverbindungen>(this.GetPath("Bankverbindungen"));
                }
                return this._Bankverbindungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Buchungen> Buchungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Buchungen == null))
                {
                    this._Buchungen = this.Context.CreateQuery<Buchungen>(this.GetPath("Buchungen"));
                }
                return this._Buchungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<FahrkostenlistenTn> FahrkostenlistenTn
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._FahrkostenlistenTn == null))
                {
                    this._FahrkostenlistenTn = this.Context.CreateQuery<FahrkostenlistenTn>(this.GetPath("FahrkostenlistenTn"));
                }
                return this._FahrkostenlistenTn;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Rechnungen> Rechnungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Rechnungen == null))
                {
                    this._Rechnungen = this.Context.CreateQuery<Rechnungen>(this.GetPath("Rechnungen"));
                }
                return this._Rechnungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Mitgliedsbeiträge> Mitgliedsbeiträge
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mitgliedsbeiträge == null))
                {
                    this._Mitgliedsbeiträge = this.Context.CreateQuery<Mitgliedsbeiträge>(this.GetPath("Mitgliedsbeiträge"));
                }
                return this._Mitgliedsbeiträge;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Mitgliedschaften> MitgliedschaftenKostenträgerPerson
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MitgliedschaftenKostenträgerPerson == null))
                {
                    this._MitgliedschaftenKostenträgerPerson = this.Context.CreateQuery<Mitgliedschaften>(this.GetPath("MitgliedschaftenKostenträgerPerson"));
                }
                return this._MitgliedschaftenKostenträgerPerson;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Mitgliedschaften> Mitgliedschaften
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Mitgliedschaften == null))
                {
                    this._Mitgliedschaften = this.Context.CreateQuery<Mitgliedschaften>(this.GetPath("Mitgliedschaften"));
                }
                return this._Mitgliedschaften;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual BerufsdatenSingle Berufsdaten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Berufsdaten == null))
                {
                    this._Berufsdaten = new BerufsdatenSingle(this.Context, this.GetPath("Berufsdaten"));
                }
                return this._Berufsdaten;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Formulare> Formulare
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Formulare == null))
                {
                    this._Formulare = this.Context.CreateQuery<Formulare>(this.GetPath("Formulare"));
                }
                return this._Formulare;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Leistungen> Leistungen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Leistungen == null))
                {
                    this._Leistungen = this.Context.CreateQuery<Leistungen>(this.GetPath("Leistungen"));
                }
                return this._Leistungen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual MedDatSingle MedizinischeDaten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MedizinischeDaten == null))
                {
                    this._MedizinischeDaten = new MedDatSingle(this.Context, this.GetPath("MedizinischeDaten"));
                }
                return this._MedizinischeDaten;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<MedDatZuständigkeiten> MedDatZuständigkeiten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MedDatZuständigkeiten == null))
                {
                    this._MedDatZuständigkeiten = this.Context.CreateQuery<MedDatZuständigkeiten>(this.GetPath("MedDatZuständigkeiten"));
                }
                return this._MedDatZuständigkeiten;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual SchuldatenSingle Schuldaten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Schuldaten == null))
                {
                    this._Schuldaten = new SchuldatenSingle(this.Context, this.GetPath("Schuldaten"));
                }
                return this._Schuldaten;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Sprachkenntnisse> Sprachkenntnisse
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Sprachkenntnisse == null))
                {
                    this._Sprachkenntnisse = this.Context.CreateQuery<Sprachkenntnisse>(this.GetPath("Sprachkenntnisse"));
                }
                return this._Sprachkenntnisse;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Unterrichte> Unterrichte
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Unterrichte == null))
                {
                    this._Unterrichte = this.Context.CreateQuery<Unterrichte>(this.GetPath("Unterrichte"));
                }
                return this._Unterrichte;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<UnterrichteKlassenbuch> UnterrichteKlassenbuch
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._UnterrichteKlassenbuch == null))
                {
                    this._UnterrichteKlassenbuch = this.Context.CreateQuery<UnterrichteKlassenbuch>(this.GetPath("UnterrichteKlassenbuch"));
                }
                return this._UnterrichteKlassenbuch;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Unterrichtsdurchführung> Unterrichtsdurchführung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Unterrichtsdurchführung == null))
                {
                    this._Unterrichtsdurchführung = this.Context.CreateQuery<Unterrichtsdurchführung>(this.GetPath("Unterrichtsdurchführung"));
                }
                return this._Unterrichtsdurchführung;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Unterrichtsplanung> Unterrichtsplanung
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Unterrichtsplanung == null))
                {
                    this._Unterrichtsplanung = this.Context.CreateQuery<Unterrichtsplanung>(this.GetPath("Unterrichtsplanung"));
                }
                return this._Unterrichtsplanung;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<MietobjekteAufgaben> MietobjekteAufgaben
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MietobjekteAufgaben == null))
                {
                    this._MietobjekteAufgaben = this.Context.CreateQuery<MietobjekteAufgaben>(this.GetPath("MietobjekteAufgaben"));
                }
                return this._MietobjekteAufgaben;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Telefonjournal> Telefonjournal
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Telefonjournal == null))
                {
                    this._Telefonjournal = this.Context.CreateQuery<Telefonjournal>(this.GetPath("Telefonjournal"));
                }
                return this._Telefonjournal;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VerträgePersonen> VerträgePersonen
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VerträgePersonen == null))
                {
                    this._VerträgePersonen = this.Context.CreateQuery<VerträgePersonen>(this.GetPath("VerträgePersonen"));
                }
                return this._VerträgePersonen;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VerträgeZuständigkeiten> VerträgeZuständigkeiten
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VerträgeZuständigkeiten == null))
                {
                    this._VerträgeZuständigkeiten = this.Context.CreateQuery<VerträgeZuständigkeiten>(this.GetPath("VerträgeZuständigkeiten"));
                }
                return this._VerträgeZuständigkeiten;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Vorgänge> Vorgänge
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vorgänge == null))
                {
                    this._Vorgänge = this.Context.CreateQuery<Vorgänge>(this.GetPath("Vorgänge"));
                }
                return this._Vorgänge;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<VorgängeArbeitsschritte> VorgängeArbeitsschritteFeedbackAP
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VorgängeArbeitsschritteFeedbackAP == null))
                {
                    this._VorgängeArbeitsschritteFeedbackAP = this.Context.CreateQuery<VorgängeArbeitsschritte>(this.GetPath("VorgängeArbeitsschritteFeedbackAP"));
                }
                return this._VorgängeArbeitsschritteFeedbackAP;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<AccessRights> AccessRights
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AccessRights == null))
                {
                    this._AccessRights = this.Context.CreateQuery<AccessRights>(this.GetPath("AccessRights"));
                }
                return this._AccessRights;
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual UserSingle User
        {
            get
            {
                if ((this.IsComposable == false))
                {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._User == null))
                {
                    this._User = new UserSingle(this.Context, this.GetPath("User"));
                }
                return this._User;
            }
        }
    }
}

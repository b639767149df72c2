namespace Raldero.connect.core.Clients {
    /// <summary>
    /// There are no comments for Raldero.connect.core.Clients.RechnungenSingle in the schema.
    /// </summary>
    public class RechnungenSingle : Microsoft.OData.Client.DataServiceQuerySingle<Rechnungen> {
        /// <summary>
        /// Initialize a new RechnungenSingle object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public RechnungenSingle(Microsoft.OData.Client.DataServiceContext context, string path) : 
                base(context, path) {
        }

        /// <summary>
        /// Initialize a new RechnungenSingle object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public RechnungenSingle(Microsoft.OData.Client.DataServiceContext context, string path, bool isComposable) : 
                base(context, path, isComposable) {
        }

        /// <summary>
        /// Initialize a new RechnungenSingle object.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public RechnungenSingle(Microsoft.OData.Client.DataServiceQuerySingle<Rechnungen> query) : 
                base(query) {
        }
        
        /// <summary>
        /// There are no comments for DebitorAdresse in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual AdressenBaseSingle DebitorAdresse {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._DebitorAdresse == null)) {
                    this._DebitorAdresse = new AdressenBaseSingle(this.Context, this.GetPath("DebitorAdresse"));
                }
                return this._DebitorAdresse;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private AdressenBaseSingle _DebitorAdresse;
        
        /// <summary>
        /// There are no comments for AufträgeAghRe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Auftraege> AufträgeAghRe {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AufträgeAghRe == null)) {
                    this._AufträgeAghRe = this.Context.CreateQuery<Auftraege>(this.GetPath("AufträgeAghRe"));
                }
                return this._AufträgeAghRe;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Auftraege> _AufträgeAghRe;
        
        /// <summary>
        /// There are no comments for AufträgeAghReTn in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Auftraege> AufträgeAghReTn {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._AufträgeAghReTn == null)) {
                    this._AufträgeAghReTn = this.Context.CreateQuery<Auftraege>(this.GetPath("AufträgeAghReTn"));
                }
                return this._AufträgeAghReTn;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Auftraege> _AufträgeAghReTn;
        
        /// <summary>
        /// There are no comments for KreditorAdresse in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenAdressenSingle KreditorAdresse {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._KreditorAdresse == null)) {
                    this._KreditorAdresse = new FirmenAdressenSingle(this.Context, this.GetPath("KreditorAdresse"));
                }
                return this._KreditorAdresse;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenAdressenSingle _KreditorAdresse;
        
        /// <summary>
        /// There are no comments for Firma in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual FirmenBaseSingle Firma {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Firma == null)) {
                    this._Firma = new FirmenBaseSingle(this.Context, this.GetPath("Firma"));
                }
                return this._Firma;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private FirmenBaseSingle _Firma;
        
        /// <summary>
        /// There are no comments for Mandant in the schema.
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

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private MandantenSingle _Mandant;
        
        /// <summary>
        /// There are no comments for Person in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual PersonenBaseSingle Person {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Person == null)) {
                    this._Person = new PersonenBaseSingle(this.Context, this.GetPath("Person"));
                }
                return this._Person;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private PersonenBaseSingle _Person;
        
        /// <summary>
        /// There are no comments for Referenznummern in the schema.
        /// </summary>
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
        private Microsoft.OData.Client.DataServiceQuery<Referenznummern> _Referenznummern;
        
        /// <summary>
        /// There are no comments for Zahlungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<RechnungenZahlungen> Zahlungen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Zahlungen == null)) {
                    this._Zahlungen = this.Context.CreateQuery<RechnungenZahlungen>(this.GetPath("Zahlungen"));
                }
                return this._Zahlungen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<RechnungenZahlungen> _Zahlungen;
        
        /// <summary>
        /// There are no comments for Zahlungsbedingung in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual RechnungenZahlungsbedingungenSingle Zahlungsbedingung {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Zahlungsbedingung == null)) {
                    this._Zahlungsbedingung = new RechnungenZahlungsbedingungenSingle(this.Context, this.GetPath("Zahlungsbedingung"));
                }
                return this._Zahlungsbedingung;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private RechnungenZahlungsbedingungenSingle _Zahlungsbedingung;
        
        /// <summary>
        /// There are no comments for Positionen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<Rechnungspositionen> Positionen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Positionen == null)) {
                    this._Positionen = this.Context.CreateQuery<Rechnungspositionen>(this.GetPath("Positionen"));
                }
                return this._Positionen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<Rechnungspositionen> _Positionen;
        
        /// <summary>
        /// There are no comments for VorlageGruppe in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual RechnungsvorlageGruppenSingle VorlageGruppe {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._VorlageGruppe == null)) {
                    this._VorlageGruppe = new RechnungsvorlageGruppenSingle(this.Context, this.GetPath("VorlageGruppe"));
                }
                return this._VorlageGruppe;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private RechnungsvorlageGruppenSingle _VorlageGruppe;
        
        /// <summary>
        /// There are no comments for MietobjekteAufwendungen in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual Microsoft.OData.Client.DataServiceQuery<MietobjekteAufwendungen> MietobjekteAufwendungen {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._MietobjekteAufwendungen == null)) {
                    this._MietobjekteAufwendungen = this.Context.CreateQuery<MietobjekteAufwendungen>(this.GetPath("MietobjekteAufwendungen"));
                }
                return this._MietobjekteAufwendungen;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private Microsoft.OData.Client.DataServiceQuery<MietobjekteAufwendungen> _MietobjekteAufwendungen;
        
        /// <summary>
        /// There are no comments for Vertrag in the schema.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        public virtual VerträgeSingle Vertrag {
            get {
                if ((this.IsComposable == false)) {
                    throw new System.NotSupportedException("The previous function is not composable.");
                }
                if ((this._Vertrag == null)) {
                    this._Vertrag = new VerträgeSingle(this.Context, this.GetPath("Vertrag"));
                }
                return this._Vertrag;
            }
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.OData.Client.Design.T4", "#VersionNumber#")]
        private VerträgeSingle _Vertrag;
    }
}
